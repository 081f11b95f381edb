// Jobs 7, 8, 12, 13 and 14: pop-ups, settings and reset, the main screen's buttons, ads, bubbles.
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void PopUpsOpenOverAnOverlayAndEverySecondShowsAnInterstitial ()
	{
		// Pop-ups and their overlay go under "Panel"; the first opening shows no interstitial, the
		// second shows one.
		Play ();
		Tap ("ButtonSetting");
		Transform panel = Find ("Panel").transform;
		Assert.Equal (panel, Find ("Setting(Clone)").transform.parent);
		Assert.Equal (panel, Find ("Overlay(Clone)").transform.parent);
		Assert.False (Printed ("[ad] interstitial"));
		Tap ("ButtonClose");
		Assert.False (Find ("Setting(Clone)"));
		Assert.False (Find ("Overlay(Clone)"));
		Tap ("ButtonShop");
		Assert.True (Find ("ItemAndShop(Clone)"));
		Assert.Equal (1, Count ("[ad] interstitial"));
	}

	[Fact]
	public void APendingRewardAdds200GoldOnOpenOrClose ()
	{
		// A reward queued while the book is open pays 200 gold when it closes, and reopening does
		// not pay it again.
		Play ();
		Tap ("ButtonCollection");
		AppCCloud.pendingRewards.Add ("YOUR_BUNDLE_ID");
		Tap ("ButtonClose");
		Assert.Equal ("200G", Label ("Money"));
		Tap ("ButtonCollection");
		Assert.Equal (200, Pref ("HaveCoin"));
	}

	[Fact]
	public void TheSoundButtonTogglesTheMusicEvenAfterARestartWithItOffAndTheReviewButtonShowsAReview ()
	{
		// Each sound tap toggles BGMFlg, the sprite and the music, and calls the icon plug-in. The
		// last steps restart with the music off and check that the button still turns it on: three
		// plays in all.
		PlayerPrefs.SetInt ("ReviewFlg", 1);
		Play ();
		Tap ("ButtonSetting");
		Assert.Equal ("button_review_2", Sprite ("ButtonReview"));
		Assert.Equal ("sound_on", Sprite ("ButtonSoundSetting"));
		Tap ("ButtonSoundSetting");
		Assert.True (Printed ("[java] com.garvolio.imoblieiconplugin.IconController.enableAdIcon(com.unity3d.player.UnityPlayer.currentActivity, 1, False)"));
		Assert.Equal ("sound_off", Sprite ("ButtonSoundSetting"));
		Assert.Equal (0, Pref ("BGMFlg"));
		Assert.True (Printed ("[sound] stop BGM1"));
		Tap ("ButtonSoundSetting");
		Assert.Equal ("sound_on", Sprite ("ButtonSoundSetting"));
		Assert.Equal (1, Pref ("BGMFlg"));
		Assert.Equal (2, Count ("[sound] play BGM1"));
		Tap ("ButtonSoundSetting");
		Play ();
		Tap ("ButtonSetting");
		Tap ("ButtonSoundSetting");
		Assert.Equal (3, Count ("[sound] play BGM1"));
	}

	[Fact]
	public void ResetClearsProgressAndReloadsAtLevelOne ()
	{
		// Reset reloads the scene and returns to level 1 with no coins, food or item 2 spawns, but
		// keeps the item 2 stock.
		PlayerPrefs.SetInt ("Level", 5);
		PlayerPrefs.SetInt ("HaveCoin", 300);
		PlayerPrefs.SetInt ("Food1Num", 2);
		PlayerPrefs.SetInt ("item2RemainNum", 5);
		PlayerPrefs.SetInt ("Item2HaveNum", 3);
		Play ();
		Tap ("ResetButton");
		Assert.Equal (2, Count ("[scene] GameMain"));
		Assert.Equal (1, Pref ("Level"));
		Assert.Equal (0, Pref ("item2RemainNum"));
		Assert.Equal (3, Pref ("Item2HaveNum"));
		Assert.Equal ("0G", Label ("Money"));
		Assert.Equal ("levelnumber01", Sprite ("Lv"));
		Assert.Empty (Foods ());
	}

	[Fact]
	public void ShareButtonsPayOncePerNewLevelThenOpenTheirPage ()
	{
		// Each share button pays 100 gold once per level and stores that level; a repeat tap only
		// opens the page.
		PlayerPrefs.SetInt ("Level", 3);
		Play ();
		Tap ("callLineIncentive");
		Tap ("callLineIncentive");
		Assert.Equal ("100G", Label ("Money"));
		Assert.Equal (2, Count ("[url] http://share.example/line"));
		Tap ("callTwitterIncentive");
		Assert.Equal ("200G", Label ("Money"));
		Assert.Equal (3, Pref ("IncentiveLevelTwitter"));
		Assert.True (Printed ("[url] http://share.example/twitter"));
	}

	[Fact]
	public void ReviewGivesOneItem2Once ()
	{
		// Only the first tap gives the item and opens the page.
		Play ();
		Tap ("callReview");
		Tap ("callReview");
		Assert.Equal (1, Pref ("Item2HaveNum"));
		Assert.Equal (1, Count ("[url] https://play.google.com/store/apps/details?id=com.ralverex.jinmengyo"));
	}

	[Fact]
	public void RewardVideoOpensTheListAndPaysAPendingReward ()
	{
		// With nothing pending the button only opens the list; a pending reward pays 200 gold and
		// empties the queue.
		Play ();
		Tap ("callRewardAd");
		Assert.True (Printed ("[ad] reward video list opens"));
		Assert.Equal ("0G", Label ("Money"));
		AppCCloud.pendingRewards.Add ("com.ralverex.jinmengyo");
		Tap ("callRewardAd");
		Assert.Equal ("200G", Label ("Money"));
		Assert.Empty (AppCCloud.pendingRewards);
	}

	[Fact]
	public void PlugInButtonsCallJavaAndSceneButtonsLoadTheirScenes ()
	{
		Play ();
		Tap ("callRanking");
		Tap ("moreAppMove");
		Tap ("callAppliPromotion");
		// Every Java call gets the current activity as its first argument.
		const string activity = "(com.unity3d.player.UnityPlayer.currentActivity";
		Assert.True (Printed ("[java] com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin.showScoreBoard" + activity + ", com.ralverex.exit2)"));
		Assert.True (Printed ("[java] jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show" + activity + ")"));
		Assert.True (Printed ("[java] com.amoad.amoadsdk.unity.WallPlugin.showWall" + activity + ")"));
		// Each scene button needs a fresh Play, as loading another scene removes Panel and its
		// buttons.
		foreach (string[] button in new[] { new[] { "homeMove", "TopScene" }, new[] { "hintMove", "HintScene" }, new[] { "roomSelectMove", "RoomSelectScene" } }) {
			Play ();
			Tap (button [0]);
			Assert.Equal (button [1], Application.loadedLevelName);
			Assert.False (Find ("Panel"));
		}
	}

	[Fact]
	public void AdsShowTheIconStripAnInterstitialAfterASecondAndOnKeys ()
	{
		// The icon strip shows at load; the interstitial waits about a second, and each of the
		// three held keys adds one more, four in all.
		Play ();
		Assert.True (Printed ("[ad] icon strip of 5 icons at 320, 50"));
		Run (0.9f);
		Assert.False (Printed ("[ad] interstitial"));
		Run (0.2f);
		Assert.Equal (1, Count ("[ad] interstitial"));
		Engine.HoldKey (KeyCode.Escape, 0.5f);
		Engine.HoldKey (KeyCode.Home);
		Engine.HoldKey (KeyCode.Menu);
		Assert.Equal (4, Count ("[ad] interstitial"));
		// The printed call shows two zeros put before the given arguments and False after them.
		ImobileIconController.createAdIcon (2, 4, 640, 10, 0, 0, 100, 10, true);
		Assert.True (Printed ("[java] com.garvolio.imoblieiconplugin.IconController.createAdIcon(com.unity3d.player.UnityPlayer.currentActivity, 0, 0, 2, 4, 640, 10, 0, 0, 100, 10, True, False)"));
	}

	[Fact]
	public void BubblesRiseToTheTopThenStartAgainFromTheBottom ()
	{
		// Bubble1 starts at local y -582 with x inside -255..254.
		Play ();
		Transform bubble = Find ("Bubble1").transform;
		Assert.Equal (-582f, bubble.localPosition.y);
		Assert.InRange (bubble.localPosition.x, -255f, 254f);
		bool rose = false;
		// Runs at most 240 frames, stopping once the bubble has passed 624 and is back at -582.
		for (int frame = 0; frame < 240 && !(rose && bubble.localPosition.y == -582f); frame++) {
			Engine.Frame ();
			rose |= bubble.localPosition.y > 624f;
		}
		Assert.True (rose);
		Assert.Equal (-582f, bubble.localPosition.y);
		// Within 2.6 s it starts rising again.
		Run (2.6f);
		Assert.True (bubble.localPosition.y > -582f);
	}
}
