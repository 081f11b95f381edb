/*
 * Shows a paged fish collection, four slots per page across three pages, plus a zoomed detail view
 * for one chosen fish. Awake caches the four slot sprites and reads CollectionLevel from
 * PlayerPrefs. changeSprite and changePageNoLabel then redraw for nowPage, which nextPage and
 * backPage keep within 1..maxPage. collectionZoom builds the overlay and the detail image.
 * closeCollectionZoom destroys the image and hides the zoom view and overlay. closeCollection
 * destroys the overlay and asks the root object to close the popup.
 */
using UnityEngine;

public class Collection : MonoBehaviour
{
	//変数宣言****************************************************************************************
	//public変数 （インスペクタのObjectタブから代入）
	public GameObject goFish1,goFish2,goFish3,goFish4;
	private UISprite uisFish1,uisFish2,uisFish3,uisFish4;
	
	
	public GameObject goPageNo;
	private UILabel uilPageNo;

	/// <summary>
	/// Fish numbers up to this value count as unlocked; it defaults to 1 when nothing is saved.
	/// </summary>
	private int collectionLevel;

	private GameObject UIPanel;//ボタンを貼るパネル
	private GameObject overlayPrefab;
	private GameObject overlayObj;
	private GameObject goZoomObj;
	private GameObject FishPrefab;
	private GameObject goFishImg;
	private UISprite uisFishImg;
	
	private GameObject goFishDetail;
	private UISprite uisFishDetail;
	private UISprite uisOverlay;

	
	//定数的変数
	private int maxPage = 3;
	private int nowPage = 1;
	private int pagePerNo = 4;
	
	//*********************************************************************************************
	//初めに呼ばれる関数
	
	void Awake ()
	{
		uisFish1 = (UISprite)goFish1.GetComponent ("UISprite");
		uisFish2 = (UISprite)goFish2.GetComponent ("UISprite");
		uisFish3 = (UISprite)goFish3.GetComponent ("UISprite");
		uisFish4 = (UISprite)goFish4.GetComponent ("UISprite");

		uilPageNo = (UILabel)goPageNo.GetComponent ("UILabel");
		
		
		collectionLevel = PlayerPrefs.GetInt ("CollectionLevel", 1);
		
		changePageNoLabel ();
		changeSprite ();
		
		goZoomObj = transform.FindChild ("CollectionZoom").gameObject;
	}
	
	//ページ番号変更
	private void changePageNoLabel(){
		uilPageNo.text = nowPage.ToString ("00") + " / " + maxPage.ToString ("00");
	}
	
	//スプライト差し替え
	private void changeSprite(){

		for (int i=1; i <= 4; i ++) {
			//スプライト名生成
			int fishNo = i+((nowPage-1)*pagePerNo);
			string imgName;
			// Unlocked fish get the _1 sprite and locked ones the _2 sprite, so with level 5 page
			// 2 shows diary05_1, then diary06_2 to diary08_2.
			if(fishNo <= collectionLevel){
				imgName = "diary" + fishNo.ToString ("00") + "_1";
			}else{
				imgName = "diary" + fishNo.ToString ("00") + "_2";
			}
			
			//スプライト差し替え
			switch (i) {
			case 1:
				uisFish1.spriteName = imgName;
				break;
			case 2:
				uisFish2.spriteName = imgName;
				break;
			case 3:
				uisFish3.spriteName = imgName;
				break;
			case 4:
				uisFish4.spriteName = imgName;
				break;
			}
		}
	}
	
	//ページング送り処理
	private void nextPage(){
		if (nowPage >= maxPage) {
			return;
		}
		nowPage++;
		changeSprite ();
		changePageNoLabel ();
	}
	
	private void backPage(){
		if (nowPage <= 1) {
			return;
		}
		nowPage--;
		changeSprite ();
		changePageNoLabel ();
	}
	
	//ボタンタッチ時
	
	private void collectionZoom (int fishPos)
	{
		int fishNo = fishPos + ((nowPage - 1) * pagePerNo);
		
		// A locked fish cannot be zoomed, so touching it does nothing.
		if (fishNo > collectionLevel) {
			return;
		}
		
		//フェードアウトエフェクトを生成・表示
		if (!overlayObj) {
			overlayPrefab = Resources.Load ("Prefab/Overlay")as GameObject;
			overlayObj = Instantiate (overlayPrefab, new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.Euler (0.0f, 0.0f, 0.0f))as GameObject;
			uisOverlay = (UISprite)overlayObj.GetComponent ("UISprite");
			uisOverlay.depth = 201;
		} else {
			overlayObj.SetActive (true);
		}
		
		//UIPanelを探してオーバーレイオブジェクトをページの子に保存
		
		if (!UIPanel) {
			UIPanel = GameObject.Find ("Panel");
		}
		
		
		overlayObj.transform.parent = gameObject.transform;
		
		//ズーム元画像を表示
		goZoomObj.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		goZoomObj.SetActive (true);
		iTween.ScaleTo (goZoomObj, iTween.Hash ("x", 1, "y", 1, "z", 1, "time", 1.0f));
		
		//魚画像を生成して子に保存
		FishPrefab = Resources.Load ("Prefab/Game/Img" + fishNo)as GameObject;
		goFishImg = Instantiate (FishPrefab, new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.Euler (0.0f, 0.0f, 0.0f))as GameObject;
		UISpriteAnimation uisa = (UISpriteAnimation)goFishImg.GetComponent ("UISpriteAnimation");
		uisa.enabled = true;
		
		goFishImg.transform.parent = goZoomObj.transform;
		// Fish 6 through 12, except 11, are drawn at 0.8 scale; the rest are drawn at full size.
		if(fishNo >= 6 && fishNo != 11 ){
			goFishImg.transform.localScale=new Vector3(0.8f,0.8f,1.0f);
		}else{
			goFishImg.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
		}
		goFishImg.transform.localPosition =new Vector3(0.0f,-75.0f,0.0f) ;
		goFishImg.name="DetailImg";
		uisFishImg =(UISprite)goFishImg.GetComponent ("UISprite");
		uisFishImg.depth = 201;
		
		
		goFishDetail = goZoomObj.transform.FindChild ("Detail").gameObject;
		
		uisFishDetail = (UISprite)goFishDetail.GetComponent ("UISprite");
		uisFishDetail.spriteName = "diaryzoom_" + fishNo.ToString ("00");
	}
	
	private void closeCollectionZoom ()
	{
		// The instance is destroyed and both references are cleared before UnloadUnusedAssets is
		// asked to free unreferenced assets.
		Destroy (goFishImg);
		FishPrefab = null;
		goFishImg = null;
		Resources.UnloadUnusedAssets ();
		goZoomObj.SetActive (false);
		overlayObj.SetActive(false);
	}
	
	private void closeCollection ()
	{
		Destroy (overlayObj);
		overlayObj = null;
		overlayPrefab = null;
		
		GameObject goParent = gameObject.transform.root.gameObject;
		
		// Closing is passed by message to whichever component on the root object handles
		// closePopUp.
		goParent.SendMessage ("closePopUp");

	}
}
