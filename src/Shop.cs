/*
 * Handles the purchase side of the shop. numButtonTouch keeps the quantity within what HaveCoin
 * can pay. itemBuy charges the coins, adds the items in PlayerPrefs and shows ShopFinish, and
 * changeItemMode leaves the detail view. The quantity goes to the OK button through intArgument,
 * which is -1 when nothing is selected.
 */
using UnityEngine;

//ショップ画面用のスクリプト
public class Shop : GameSetting
{
	private bool shopDetailShowFlg;			//商品詳細表示フラグ
	
	
	public GameObject ShopAndItem;	//ショップの親オブジェクト
	public GameObject ShopDetail;	//ショップ遷移時の商品詳細あり画面
	public GameObject ShopFinish;	//ショップ購入完了


	private int itemBuynum;			//購入予定の商品数
	private string itemType;		//商品名（引数として使用）
	private int itemPrice;			//商品値段
	/// <summary>
	/// Read only once, in Start, then lowered in itemBuy; later changes to the HaveCoin key are not
	/// reread here.
	/// </summary>
	private int HaveCoin;			//持ってるお金の数

	private GameObject goItemTab;	//アイテムボタン
	private GameObject goShopTab;	//ショップボタン

	private GameObject goUIShop;	//ショップの表示内容オブジェクト
	private GameObject goUIItem;	//アイテムの表示内容オブジェクト
	private GameObject goItem1;	//ショップのアイテム１オブジェクト
	private GameObject goItem2;	//ショップのアイテム２オブジェクト

	private GameObject goItem;	//商品詳細時の商品画像
	private UISprite uisItem;
	private GameObject goItemName;//商品詳細時の商品名
	private UISprite uisItemName;
	private GameObject goItemNum;		//購入後の所持数ラベル
	private UILabel uilItemNum;
	
	private GameObject goBuyNumLabel;	//購入数を表示するラベル
	private UILabel uilBuyNumLabel;
	private GameObject goOKButton;		//ショップのOKボタン
	private GameButtonManager gbmOKButton;
	
	//共通変数
	protected GameObject goHeader;	//ショップ購入後の所持金スプライト取得用オブジェクト
	protected GameObject goMoney;	//ショップ購入後の所持金スプライト
	protected UILabel uilMoney;		//ショップ購入後の所持金ラベル
	void Start ()
	{
		//フラグのみを持つ
		shopDetailShowFlg=false;
		
		//所持金の取得
		HaveCoin = PlayerPrefs.GetInt ("HaveCoin", 0);
		
		//前のitemAndShopの商品購入数ラベルのコンポーネントを取得
		goBuyNumLabel = transform.FindChild ("BuyNum").gameObject;
		uilBuyNumLabel = (UILabel)goBuyNumLabel.GetComponent ("UILabel");
		
		//前のitemAndShopのOKボタンのコンポーネントを取得
		goOKButton = transform.FindChild ("OKButton").gameObject;
		gbmOKButton = (GameButtonManager)goOKButton.GetComponent ("GameButtonManager");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//＋−ボタンが押されたときの処理
	void numButtonTouch (int itemCalcNum)
	{
		
		//０以下だったら０にする
		if (itemBuynum < 0) {
			itemBuynum = 0;
		}
		//商品個数を比較分ずつ増やす、減らす
		itemBuynum += itemCalcNum;
		
		//購入アイテムの名前を取得（変数宣言していない変数なのはOKボタンからの参照の際、別変数が必要なため
		itemType = gbmOKButton.strArgument;
		
		//アイテムの値段をスプライト差し替えに使う変数にコピー
		if (itemType == "Item1") {
			itemPrice = nomalItemPrice;
		} else if (itemType == "Item2") {
			itemPrice = highItemPrice;
		} else {
			return;
		}
		
		//所持金が商品価格×個数に満たない場合は個数をひとつ戻す
		if (HaveCoin < (itemPrice * itemBuynum)) {
			itemBuynum--;
		}
		
		//最後に０以下だったら０にする
		if (itemBuynum < 0) {
			itemBuynum = 0;
		}
		
		//表示して０以下の場合は初期化（OKボタンを押せないようにするのに使ってる）
		uilBuyNumLabel.text = itemBuynum.ToString ();
		// The label shows 0, but the stored count and the OK button's intArgument become -1.
		if (itemBuynum <= 0) {
			itemBuynum = -1;
		}

		//引数もここ参照なので同じく初期化
		gbmOKButton.intArgument = itemBuynum;
	}

	//終了画面表示処理
	void itemBuy (string[] argumentArr)
	{
		//１個以下のときは動作させない
		int buyNum = int.Parse (argumentArr [0]);
		// argumentArr holds the count at index 0 and the type at index 1; counts below 1, the -1
		// included, are ignored.
		if (buyNum < 1) {
			return;
		}
		//商品ごとのアイテム種類番号と購入後の所持数、購入後の所持金を計算
		itemType = argumentArr [1];
		int itemNo;//購入後のスプライト差し替え用の変数
		if (itemType == "Item1") {
			itemPrice = nomalItemPrice;
			itemNo = 1;
		} else if (itemType == "Item2") {
			itemPrice = highItemPrice;
			itemNo = 2;
		} else {
			return;
		}
		
		int payMoney = itemPrice * buyNum;
		//支払い分に満たない場合は何もしない
		if (HaveCoin < payMoney) {
			return;
		}

		//購入後の所持数を計算して保存
		int HaveItemNum = PlayerPrefs.GetInt (itemType + "HaveNum", 0);
		HaveItemNum += buyNum;
		PlayerPrefs.SetInt (itemType + "HaveNum", HaveItemNum);
		
		//支払い後の所有金を計算して保存
		HaveCoin -= payMoney;
		PlayerPrefs.SetInt ("HaveCoin", HaveCoin);
		
		//ヘッダーの所持金ラベルを書き換え
		goHeader = GameObject.Find ("Header");
		goMoney = goHeader.transform.FindChild ("Money").gameObject;
		uilMoney = (UILabel)goMoney.GetComponent ("UILabel");
		// Writes the new balance to the Header's Money label with a G suffix, e.g. 1250G.
		uilMoney.text = HaveCoin + "G";
		
		//shopの初期表示UIを消して、終了画面を表示
		gameObject.SetActive (false);
		goItemTab = ShopAndItem.transform.FindChild ("BgItem").gameObject;
		goShopTab = ShopAndItem.transform.FindChild ("BgShop").gameObject;
		goItemTab.SetActive (false);
		goShopTab.SetActive (false);
		ShopFinish.SetActive (true);
		
		//終了画面の商品の画像とラベルを設定
		goItem = ShopFinish.transform.FindChild ("Item").gameObject;
		uisItem = (UISprite)goItem.GetComponent ("UISprite");
		uisItem.spriteName = "item0" + itemNo;
		goItemName = ShopFinish.transform.FindChild ("ItemName").gameObject;
		uisItemName = (UISprite)goItemName.GetComponent ("UISprite");
		uisItemName.spriteName = "itemname0" + itemNo;
		goItemNum = ShopFinish.transform.FindChild ("BuyNum").gameObject;
		uilItemNum = (UILabel)goItemNum.GetComponent ("UILabel");
		uilItemNum.text = buyNum.ToString ();
	}
	
	//ショップとアイテムを切り替える処理を呼び出し
	public void changeItemMode (string itemMode)
	{
		
		//購入数をリセットして表示するラベルを変更
		itemBuynum = 0;
		// The reset to 0 and -1 makes a later detail view start with nothing selected.
		uilBuyNumLabel.text = itemBuynum.ToString ();
		gbmOKButton.intArgument = -1;
		
		goItem1 = ShopAndItem.transform.FindChild ("Item1").gameObject;
		goItem2 = ShopAndItem.transform.FindChild ("Item2").gameObject;
		goItem1.SetActive (true);
		goItem2.SetActive (true);
		// The parent's flag is cleared first, since its changeItemMode ignores calls while the
		// flag is set.
		GameObject goParent = this.gameObject.transform.parent.gameObject;
		goParent.GetComponent<ItemAndShop> ().shopDetailShowFlg = false;
		goParent.GetComponent<ItemAndShop> ().changeItemMode (itemMode);
		gameObject.SetActive (false);
	}
}
