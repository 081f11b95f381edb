// Jobs 1 and 2: the opening for a new player, and saved progress restored on start.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the game's start-up path in the GameMain scene through the GameTest helpers, which load
/// the scene, advance simulated time, and read sprites, labels, saved preferences and printed log
/// lines. Each test sets PlayerPrefs before loading, so the scene reads that saved state as it
/// starts. The checks cover the first-run opening, restored progress, food owed for the time away,
/// and level 11.
/// </summary>
public class StartTests : GameTest
{
	[Fact]
	public void OpeningShowsFourPagesThenReloadsTheMainScreen ()
	{
		// Fixing the seed makes any random choice during the opening repeat on every run.
		Random.seed = 1;
		Engine.LoadLevel ("GameMain");
		Assert.Equal ("opening01", Sprite ("Img1"));
		Run (3.2f);
		// At 3.2 s the first page is partway through its fade, so alpha must lie strictly between
		// fully shown and hidden.
		Assert.InRange (Find ("Img1").GetComponent<UISprite> ().alpha, 0.01f, 0.99f);
		Run (0.5f);
		Assert.False (Find ("Img1"));
		Run (0.5f);
		Assert.Equal (1f, Find ("Img2").GetComponent<UISprite> ().alpha);
		Run (2.5f);
		Assert.True (Find ("Img3"));
		Run (3f);
		Assert.True (Find ("Img4"));
		Assert.Empty (Foods ());
		Assert.False (Printed ("[sound] play"));
		// The shown flag stays 0 while the opening runs.
		Assert.Equal (0, Pref ("OpeningShowFlg"));

		Run (2.6f);
		Assert.Equal (1, Pref ("OpeningShowFlg"));
		Assert.False (Find ("Opening(Clone)"));
		// Two loads are the test's own load plus the reload when the opening finishes.
		Assert.Equal (2, Count ("[scene] GameMain"));
		Assert.True (Printed ("[sound] play BGM1"));
	}

	[Fact]
	public void SavedProgressComesBackWithFoodOwedForTheTimeAway ()
	{
		PlayerPrefs.SetInt ("Level", 5);
		PlayerPrefs.SetInt ("HaveCoin", 120);
		PlayerPrefs.SetInt ("HaveEXP", 30);
		PlayerPrefs.SetInt ("Food1Num", 2);
		PlayerPrefs.SetInt ("Food2Num", 1);
		PlayerPrefs.SetFloat ("Item1RemainTime", 10f);
		PlayerPrefs.SetString ("LastFoorApperTime", System.DateTime.Now.AddSeconds (-95).Ticks.ToString ());
		Play ();

		Assert.Equal ("levelnumber05", Sprite ("Lv"));
		Transform fish = Find ("Fish").transform;
		Assert.Equal ("oyaji05_0", Sprite (fish.FindChild ("Img").gameObject));
		Assert.Equal ("mosha5", Sprite (fish.FindChild ("Mosha(Clone)").gameObject));
		Assert.Equal ("serif5-6", Sprite (fish.FindChild ("Serif").gameObject));
		Assert.Equal ("120G", Label ("Money"));
		// At level 5 the label's second figure is 1100, and the gauge below scales to the same
		// fraction, about 0.027.
		Assert.Equal ("30/1100", Label ("Exp"));
		Assert.Equal (30f / 1100f, Find ("ExpGage").transform.localScale.x);
		// Three saved, and one for each 9 s of the 95 s away.
		Assert.Equal (13, Foods ().Length);
		Assert.True (Find ("UI Root").GetComponent<GameManager> ().bItem1Flg);
		int hour = System.DateTime.Now.Hour;
		// The three ranges cover the whole day, so at 3 o'clock the expected sprite is bg03.
		Assert.Equal (hour >= 4 && hour < 12 ? "bg01" : hour >= 12 && hour < 20 ? "bg02" : "bg03", Sprite ("Bg"));
		Run (0.1f);
		Assert.True (Printed ("[sound] play BGM1"));
	}

	[Fact]
	public void ProgressSurvivesARestart ()
	{
		PlayerPrefs.path = System.IO.Path.GetTempFileName ();
		PlayerPrefs.SetInt ("Level", 3);
		Play ();
		Tap ("callLineIncentive");
		Engine.Quit ();
		PlayerPrefs.path = PlayerPrefs.path;
		Engine.LoadLevel ("GameMain");
		System.IO.File.Delete (PlayerPrefs.path);
		// The temp file is already deleted, so these values come from the scene loaded before the
		// deletion.
		Assert.Equal ("100G", Label ("Money"));
		Assert.Equal ("levelnumber03", Sprite ("Lv"));
		Assert.False (Find ("Opening(Clone)"));
	}

	[Fact]
	public void FoodOwedIsCappedAtThirtyOnScreen ()
	{
		PlayerPrefs.SetInt ("Food1Num", 5);
		// An hour at one food per 9 s gives 400, plus 5 saved, far past the limit.
		PlayerPrefs.SetString ("LastFoorApperTime", System.DateTime.Now.AddHours (-1).Ticks.ToString ());
		Play ();
		Assert.Equal (30, Foods ().Length);
	}

	[Fact]
	public void TheLastLevelPlaysBgm2MovesTheResetButtonAndKeepsTheFishStill ()
	{
		PlayerPrefs.SetInt ("Level", 11);
		Play ();
		Run (5f);
		Assert.True (Printed ("[sound] play BGM2"));
		Assert.Equal (-7f, Find ("ResetButton").transform.localPosition.x);
		// At level 11 the fish is expected at the origin, even after 5 s.
		Assert.Equal (new Vector3 (0f, 0f, 0f), Find ("Fish").transform.localPosition);
		Assert.Equal ("oyaji11_0", Sprite (Find ("Fish").transform.FindChild ("Img").gameObject));
	}
}
