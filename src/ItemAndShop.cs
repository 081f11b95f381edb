/*
 * Drives the item and shop popup. On the Item tab the two item buttons spend an owned item; on the
 * Shop tab they open a purchase detail screen. Start loads the owned counts from the PlayerPrefs
 * keys Item1HaveNum and Item2HaveNum. changeItemMode rebinds the buttons, useItem spends an item
 * and starts its effect on the root GameManager, and itemTouch fills ShopDetail with price, count
 * and affordability. itemTouch sets shopDetailShowFlg, and while it is set tab switching is
 * blocked.
 */
using UnityEngine;

//アイテムとショップ用のスクリプト
public class ItemAndShop : GameSetting
{

	/// <summary>
	/// Public because Shop resets it to false before calling changeItemMode to leave the detail
	/// screen.
	/// </summary>
	public bool shopDetailShowFlg;			//商品詳細表示フラグ
	public GameObject ShopAndItem;			//アイテムとショップのポップアップ
	public GameObject ShopDetail;			//ショップ遷移時の商品詳細あり画面
	public GameObject goHoveMoney;			//所持金の表示ラベル
	private UILabel uilHoveMoney;			//所持金の表示ラベルコンポーネント

	private GameObject goShopTab;			//Shopタブ
	private UISprite uisShopTab;			//Shopタブのスプライトコンポーネント
	private GameButtonManager gbmShopTab;	//Shopタブのボタンコンポーネント

	private GameObject goItemTab;			//Itemタブ
	private UISprite uisItemTab;			//Itemタブのスプライトコンポーネント
	private GameButtonManager gbmItemTab;	//Itemタブのボタンコンポーネント

	private GameObject goItem1;				//アイテム１ボタン
	private GameButtonManager gbmItem1;		//アイテム１ボタンのボタンコンポーネント
	private GameObject goItem2;				//アイテム２ボタン
	private GameButtonManager gbmItem2;		//アイテム２ボタンのボタンコンポーネント

	private GameObject goItem1Num;			//アイテム１の持ってる個数ラベル
	private UILabel uilItem1Num;			//アイテム１の持ってる個数ラベルコンポーネント
	private GameObject goItem2Num;			//アイテム２の持ってる個数ラベル
	private UILabel uilItem2Num;			//アイテム２の持ってる個数ラベルコンポーネント

	private GameObject goUIShop;			//ショップ時のタブ内ラベル管理オブジェクト
	private GameObject goUIItem;			//アイテム時のタブ内ラベル管理オブジェクト
	
	private GameObject goItem;				//詳細画面のアイテム
	private UISprite uisItem;				//詳細画面のアイテムスプライト
	private GameObject goItemName;			//詳細画面のアイテム名
	private UISprite uisItemName;			//詳細画面のアイテム名スプライト
	private GameObject goItemNum;			//詳細画面の所持数ラベル
	private UILabel uilItemNum;				//詳細画面の所持数ラベルコンポーネント
	private GameObject goItemPrice;			//詳細画面のアイテム値段ラベル
	private UILabel uilItemPrice;			//詳細画面のアイテム値段ラベルコンポーネント
	private GameObject goBuyNumLabel;		//詳細画面の購入数ラベル
	private UILabel uilBuyNumLabel;			//詳細画面の購入数ラベルコンポーネント
	private GameObject goOKButton;			//詳細画面のOKボタン
	private GameButtonManager gbmOKButton;	//詳細画面のOKボタンのボタンコンポーネント
	private UISprite uisOKButton;			//詳細画面のOKボタンボタンのスプライトコンポーネント

	protected int HaveCoin;					//持ってるお金の数
	protected int HaveItem1Num; 			//アイテム１の持ってる個数
	protected int HaveItem2Num; 			//アイテム２の持ってる個数
	
	private GameObject masterObj;
	private bool bItem1Flg;
	private bool bItem2Flg;

	void Start ()
	{
		//フラグのみを持つ
		shopDetailShowFlg=false;

		//--持ち数ラベルの初期設定
		goUIItem = ShopAndItem.transform.FindChild ("UIItem").gameObject;

		goItem1Num = goUIItem.transform.FindChild ("Item1Num").gameObject;
		uilItem1Num = (UILabel)goItem1Num.GetComponent ("UILabel");
		HaveItem1Num = PlayerPrefs.GetInt ("Item1HaveNum", 0);
		uilItem1Num.text = HaveItem1Num.ToString ();

		goItem2Num = goUIItem.transform.FindChild ("Item2Num").gameObject;
		uilItem2Num = (UILabel)goItem2Num.GetComponent ("UILabel");
		HaveItem2Num = PlayerPrefs.GetInt ("Item2HaveNum", 0);
		uilItem2Num.text = HaveItem2Num.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//遷移モードの初期設定
	void loadItemShopTab(){
		//オブジェクトごとにボタンコンポーネントを取得
		goItem1 = ShopAndItem.transform.FindChild ("Item1").gameObject;
		gbmItem1 = (GameButtonManager)goItem1.GetComponent ("GameButtonManager");
		goItem2 = ShopAndItem.transform.FindChild ("Item2").gameObject;
		gbmItem2 = (GameButtonManager)goItem2.GetComponent ("GameButtonManager");
		goShopTab = ShopAndItem.transform.FindChild ("BgShop").gameObject;
		uisShopTab = (UISprite)goShopTab.GetComponent ("UISprite");
		goItemTab = ShopAndItem.transform.FindChild ("BgItem").gameObject;
		uisItemTab = (UISprite)goItemTab.GetComponent ("UISprite");
		goUIShop = ShopAndItem.transform.FindChild ("UIShop").gameObject;
	}

	//遷移モードの切り替え
	public void changeItemMode (string itemMode)
	{
		//商品詳細表示中は切り替えを行わない
		if(shopDetailShowFlg){
			return;
		}

		// Looks up the tab and button objects on every call; itemTouch later uses goItem1, goItem2
		// and goUIShop, so changeItemMode must run before it.
		loadItemShopTab();

		// An unknown mode string falls through and changes nothing. The two tab backgrounds
		// overlap, so the active one is raised to depth 102 over 101.
		switch (itemMode) {
		case "Item":
			//タブの深度切り替え
			uisItemTab.depth = 102;
			uisShopTab.depth = 101;
			goUIItem.SetActive (true);
			goUIShop.SetActive (false);

			// The same two buttons serve both tabs; only the method name in functionName changes,
			// useItem here and itemTouch for Shop.
			gbmItem1.functionName = "useItem";
			gbmItem2.functionName = "useItem";
			break;
		case "Shop":
			uisItemTab.depth = 101;
			uisShopTab.depth = 102;
			goUIItem.SetActive (false);
			goUIShop.SetActive (true);

			gbmItem1.functionName = "itemTouch";
			gbmItem2.functionName = "itemTouch";
			break;
		}

	}
	
	//アイテム使用処理
	void useItem (int itemNo)
	{
		// Item state lives on the GameManager of the root object, so the flags are read and
		// written there.
		masterObj = gameObject.transform.root.gameObject;
				
		//アイテム使用中は二個目のアイテムを使用できないようにする。
		bItem1Flg = masterObj.GetComponent<GameManager> ().bItem1Flg;
		bItem2Flg = masterObj.GetComponent<GameManager> ().bItem2Flg;
		//どちらかがＯＮだったらポップアップを閉じるだけ
		if (bItem1Flg || bItem2Flg) {
			masterObj.GetComponent<GameManager> ().closePopUp ();
			return;
		}
		
		if (itemNo == 1) {
			// The count is reread from PlayerPrefs so saved purchases are seen; with none owned
			// the method returns and the popup stays open.
			HaveItem1Num = PlayerPrefs.GetInt ("Item1HaveNum", 0);
			if (HaveItem1Num <= 0) {
				return;
			}
			masterObj.GetComponent<GameManager> ().bItem1Flg = true;
			// Item 1 runs on a remaining time of 30, saved as Item1RemainTime together with the
			// reduced count.
			masterObj.GetComponent<GameManager> ().item1RemainTime = 30;
			HaveItem1Num--;
			PlayerPrefs.SetInt ("Item1HaveNum", HaveItem1Num);
			PlayerPrefs.SetFloat ("Item1RemainTime", 30);
		} else if (itemNo == 2) {
			HaveItem2Num = PlayerPrefs.GetInt ("Item2HaveNum", 0);
			if (HaveItem2Num <= 0) {
				return;
			}
			masterObj.GetComponent<GameManager> ().bItem2Flg = true;
			// Item 2 is limited by a remaining count of 20 instead, saved under item2RemainNum.
			masterObj.GetComponent<GameManager> ().item2RemainNum = 20;
			HaveItem2Num--;
			PlayerPrefs.SetInt ("Item2HaveNum", HaveItem2Num);
			PlayerPrefs.SetInt ("item2RemainNum", 20);
		}
		masterObj.GetComponent<GameManager>().closePopUp ();
	}
	
	//ショップの商品詳細表示
	void itemTouch (int itemNo)
	{
		//表示状態を表すフラグを立てる
		shopDetailShowFlg = true;

		//不要な画面コンポーネントを事前に非表示
		goUIShop.SetActive (false);
		goUIItem.SetActive (false);
		goItem1.SetActive (false);
		goItem2.SetActive (false);


		//ショップ商品詳細の表示
		ShopDetail.SetActive (true);

		//ショップ用OKボタンのスプライトを取得
		goOKButton = ShopDetail.transform.FindChild ("OKButton").gameObject;
		gbmOKButton = (GameButtonManager)goOKButton.GetComponent ("GameButtonManager");
		uisOKButton = (UISprite)goOKButton.GetComponent ("UISprite");

		//商品詳細後の商品数ラベル
		goItemNum = ShopDetail.transform.FindChild ("ItemNum").gameObject;
		uilItemNum = (UILabel)goItemNum.GetComponent ("UILabel");

		//所持金の取得
		HaveCoin = PlayerPrefs.GetInt ("HaveCoin", 0);
		// Money is reread from the HaveCoin key on each touch, so the label reflects purchases
		// that were already saved.
		uilHoveMoney = (UILabel)goHoveMoney.GetComponent ("UILabel");
		uilHoveMoney.text = HaveCoin.ToString ();

		//商品詳細の商品画像
		goItem = ShopDetail.transform.FindChild ("Item").gameObject;
		uisItem = (UISprite)goItem.GetComponent ("UISprite");
		// Sprite names are built from the item number, so item 2 gives item02 and itemname02.
		uisItem.spriteName = "item0" + itemNo;
		//商品詳細の商品名
		goItemName = ShopDetail.transform.FindChild ("ItemName").gameObject;
		uisItemName = (UISprite)goItemName.GetComponent ("UISprite");
		uisItemName.spriteName = "itemname0" + itemNo;

		//商品別に個数と金額スプライト名を設定
		int ItemPrice;
		// Any number other than 1 is treated as item 2; strArgument records the item on show as
		// Item1 or Item2.
		if (itemNo != 1) {
			uilItemNum.text = HaveItem2Num.ToString ();
			ItemPrice = highItemPrice;
			gbmOKButton.strArgument = "Item2";
		} else {
			uilItemNum.text = HaveItem1Num.ToString ();
			gbmOKButton.strArgument = "Item1";
			ItemPrice = nomalItemPrice;
		}
		
		//商品値段
		goItemPrice = ShopDetail.transform.FindChild ("ItemPrice").gameObject;
		uilItemPrice = (UILabel)goItemPrice.GetComponent ("UILabel");
		uilItemPrice.text = ItemPrice.ToString ();
		
		//金額が足りない場合はOKボタンを押せなくする
		if (HaveCoin < ItemPrice) {
			uisOKButton.spriteName = "button_ok_3";
		} else {
			uisOKButton.spriteName = "button_ok_2";
		}
	}
}
