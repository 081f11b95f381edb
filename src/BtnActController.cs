/*
 * Handlers for UI buttons: scene changes through Application.LoadLevel, native Android screens
 * reached through the current Unity activity, external links, and coin or item rewards kept in
 * PlayerPrefs. Coin rewards add to the shared HaveCoin key and then rewrite the label on the
 * object named Money with the new total and a G suffix, so that object must exist in the scene.
 * Each share reward is given at most once per new furthest level, tracked under its own key.
 */
using UnityEngine;

public class BtnActController : MonoBehaviour
{
	GameObject goMoney;
	UILabel uilMoney;

	private AppCCloud appCCloud;
	private string serviceID = "com.ralverex.jinmengyo";

	private string lineURL 		= "http://share.example/line";
	private string twitterURL 	= "http://share.example/twitter";

	void Start()
	{

	}

	// ルーム選択シーンに移動
	public void roomSelectMove()
	{
		Application.LoadLevel("RoomSelectScene");
	}

	public void hintMove()
	{
		Application.LoadLevel("HintScene");
	}

	// トップシーンに移動
	public void homeMove()
	{
		Application.LoadLevel("TopScene");
	}

	// アプリ紹介に移動
	public void moreAppMove()
	{
		// Calls a static Java method with UnityPlayer.currentActivity; this only works in an
		// Android player that has the named Java class linked in.
		AndroidJavaClass controllerClass = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass players = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = players.GetStatic<AndroidJavaObject>("currentActivity");
		controllerClass.CallStatic("show",obj_Activity);

	}

	// アプリプロモーションに移動
	public void callAppliPromotion()
	{
		AndroidJavaClass controllerClass = new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
		AndroidJavaClass players = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = players.GetStatic<AndroidJavaObject>("currentActivity");
		controllerClass.CallStatic("showWall",obj_Activity);
	}

	// 攻略チャットに移動
	public void callChat()
	{

	}

	// リワードビデオの起動
	public void callRewardAd()
	{
		// A new client is built on every press, and the reward check runs before the offer view
		// opens.
		appCCloud = new AppCCloud().SetMK_iOS ("YOUR_APPC_MEDIA_KEY")
			.On (AppCCloud.API.CrossPromotion) .Start();

		// 広告が受けられるかチェック
		bool isAvailable = appCCloud.Reward.IsRewardService(serviceID);
		
		// When a reward is available, 200 coins are credited and the service is cleared so the
		// same grant is not counted twice; the offer view opens either way.
		if (isAvailable) {
			int haveCoin = PlayerPrefs.GetInt("HaveCoin",0);
			haveCoin += 200;
			PlayerPrefs.SetInt("HaveCoin",haveCoin);
			goMoney = GameObject.Find("Money");
			uilMoney = (UILabel)goMoney.GetComponent("UILabel");
			uilMoney.text = haveCoin.ToString() + "G";
			appCCloud.Reward.ClearRewardService (serviceID);
		}
		
		// 動画広告おすすめのシーンが表示される
		appCCloud.Reward.OpenRewardServiceView (serviceID);
	}

	// LINEにジャンプ
	public void callLine()
	{
		Application.OpenURL(lineURL);
	}

	public void callLineIncentive()
	{
		int currentFurthestLevel = PlayerPrefs.GetInt("Level", 1);
		int furthestLvIncentive = PlayerPrefs.GetInt("IncentiveLevelLine", 1);
		// Example: with Level 5 and IncentiveLevelLine 3, the player gets 100 coins and 5 is
		// stored, so a second tap at level 5 gives nothing. Both keys default to 1, so there is no
		// reward until Level passes 1.
		if (furthestLvIncentive < currentFurthestLevel)
		{
			int haveCoin = PlayerPrefs.GetInt("HaveCoin",0);
			haveCoin += 100;
			PlayerPrefs.SetInt("HaveCoin",haveCoin);
			PlayerPrefs.SetInt("IncentiveLevelLine", currentFurthestLevel);
			goMoney = GameObject.Find("Money");
			uilMoney = (UILabel)goMoney.GetComponent("UILabel");
			uilMoney.text = haveCoin.ToString() + "G";
		}
		Application.OpenURL(lineURL);
	}
	

	// Twitterを開く
	public void callTwitter()
	{
		Application.OpenURL(twitterURL);
	}

	public void callTwitterIncentive()
	{
		int currentFurthestLevel = PlayerPrefs.GetInt("Level", 1);
		int furthestLvIncentive = PlayerPrefs.GetInt("IncentiveLevelTwitter", 1);
		// Same rule as the line above, kept under a separate key so each share channel rewards on
		// its own.
		if (furthestLvIncentive < currentFurthestLevel)
		{
			int haveCoin = PlayerPrefs.GetInt("HaveCoin",0);
			haveCoin += 100;
			PlayerPrefs.SetInt("HaveCoin",haveCoin);
			PlayerPrefs.SetInt("IncentiveLevelTwitter", currentFurthestLevel);
			goMoney = GameObject.Find("Money");
			uilMoney = (UILabel)goMoney.GetComponent("UILabel");
			uilMoney.text = haveCoin.ToString() + "G";
		}
		Application.OpenURL(twitterURL);
	}

	// レビューに誘導する
	public void callReview()
	{
		int ReviewFlg = PlayerPrefs.GetInt("ReviewFlg",0);
		// ReviewFlg makes this a one-time grant of one Item2HaveNum; after the first call the
		// store page is no longer opened either.
		if (ReviewFlg == 0)
		{
			int haveItem = PlayerPrefs.GetInt("Item2HaveNum",0);
			haveItem++;
			PlayerPrefs.SetInt("Item2HaveNum",haveItem);
			PlayerPrefs.SetInt("ReviewFlg",1);
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralverex.jinmengyo&hl=ja");
		}
	}

	public void callRanking()
	{
		AndroidJavaClass controllerClass = new AndroidJavaClass("com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin");
		AndroidJavaClass players = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = players.GetStatic<AndroidJavaObject>("currentActivity");
		controllerClass.CallStatic("showScoreBoard",obj_Activity, "com.ralverex.exit2");
	}
}
