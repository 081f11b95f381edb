// Jobs 5 and 6: feeding the fish, levelling up, and the coins it drops.
using UnityEngine;
using Xunit;

public class FeedingTests : GameTest
{
	static string FishSprite () => Sprite (Find ("Fish").transform.FindChild ("Img").gameObject);

	/// <summary>
	/// Sets the stock before Play so the scene opens with that many foods, then taps the first one
	/// and returns it for the later checks.
	/// </summary>
	static GameObject FeedOne (int foodNum = 1)
	{
		PlayerPrefs.SetInt ("Food1Num", foodNum);
		Play ();
		GameObject food = Foods () [0];
		Engine.Tap (food);
		return food;
	}

	[Fact]
	public void TappedFoodIsEatenForExpAndLeavesACoin ()
	{
		GameObject food = FeedOne ();
		Transform fish = Find ("Fish").transform;
		float away = Vector3.Distance (fish.position, food.transform.position);
		Assert.Equal (0, Pref ("Food1Num"));
		// The tap alone, before any frame runs, takes the food from stock and gives 3 of the 100
		// experience that level 1 needs.
		Assert.Equal ("3/100", Label ("Exp"));
		// By 0.3 s the food's script is off and it no longer moves; the sprites at 0.4 s and 0.6 s
		// follow the eating frames.
		Run (0.3f);
		Assert.False (food.GetComponent<FoodManager> ().enabled);
		Vector3 stopped = food.transform.position;
		Run (0.1f);
		Assert.Equal (stopped, food.transform.position);
		Assert.Equal ("oyaji01_3_1", FishSprite ());
		Run (0.2f);
		Assert.Equal ("oyaji01_4", FishSprite ());
		Assert.True (Find ("Mosha"));
		Assert.True (Printed ("[sound] EatSE"));
		Assert.True (Vector3.Distance (fish.position, food.transform.position) < away);
		GameObject coin = Assert.Single (Coins ());
		// The one coin appears at the eaten food's x, compared to three decimals.
		Assert.Equal (food.transform.position.x, coin.transform.position.x, 3);
		Run (1f);
		Assert.False (food);
		Assert.Equal ("oyaji01_0", FishSprite ());
		Assert.False (Find ("Mosha"));
	}

	[Fact]
	public void MoreTapsDuringAMealEatOnceAndLeaveOneCoin ()
	{
		// Three taps on one food during one meal count once: one food stays in stock, with 3
		// experience and one coin.
		GameObject food = FeedOne (2);
		Engine.Tap (food);
		Run (0.3f);
		Engine.Tap (food);
		Run (3f);
		Assert.Equal (1, Pref ("Food1Num"));
		Assert.Equal (3, Pref ("HaveEXP"));
		Assert.Single (Foods ());
		Assert.Single (Coins ());
	}

	[Fact]
	public void ReachingTheThresholdLevelsUpWithTheRestCarriedOver ()
	{
		// 98 + 3 = 101 passes 100, so level 2 starts with 1 of its 300; the pop-up appears only
		// after a delay.
		PlayerPrefs.SetInt ("HaveEXP", 98);
		FeedOne ();
		Assert.Equal (2, Pref ("Level"));
		Assert.Equal (1, Pref ("HaveEXP"));
		Assert.Equal (2, Pref ("CollectionLevel"));
		Assert.Equal ("1/300", Label ("Exp"));
		Assert.False (Find ("LvUp(Clone)"));
		Run (1.1f);
		GameObject popUp = Find ("LvUp(Clone)");
		Assert.Equal ("levelup_02", Sprite ("Evolution"));
		Assert.Equal ("oyaji02_0", Sprite (popUp.transform.FindChild ("Img(Clone)").gameObject));
		Assert.Null (popUp.transform.FindChild ("FishImg"));
		Assert.Equal ("levelnumber02", Sprite ("Lv"));
		Assert.True (Printed ("[sound] LvUp"));
		Run (1f);
		Assert.Equal ("oyaji02_0", FishSprite ());
		Assert.True (Find ("Fish").transform.FindChild ("Mosha(Clone)"));
	}

	[Fact]
	public void TheLastLevelCompletesTheGameAndThenIgnoresFood ()
	{
		// 3499 + 3 passes the last threshold and leaves 2, which completes the game; a later tap
		// on the other food changes neither stock nor experience.
		PlayerPrefs.SetInt ("Level", 10);
		PlayerPrefs.SetInt ("HaveEXP", 3499);
		FeedOne (2);
		Run (4f);
		Assert.Equal (11, Pref ("Level"));
		Assert.Equal (1, Pref ("CompFlg"));
		Assert.True (Printed ("[sound] play BGM2"));
		Engine.Tap (Foods () [0]);
		Run (2f);
		Assert.Equal (1, Pref ("Food1Num"));
		Assert.Equal (2, Pref ("HaveEXP"));
	}

	[Fact]
	public void ALandedCoinIsCollectedForOneGold ()
	{
		FeedOne ();
		// At 0.7 s the coin has not landed and a tap pays nothing; once it rests at local y -425,
		// a tap pays 1 gold.
		Run (0.7f);
		GameObject coin = Coins () [0];
		Engine.Tap (coin);
		Assert.Equal (0, Pref ("HaveCoin"));
		Run (1.2f);
		Assert.Equal (-425f, coin.transform.localPosition.y);
		Engine.Tap (coin);
		Assert.Equal (1, Pref ("HaveCoin"));
		Assert.Equal ("1G", Label ("Money"));
		Assert.True (Printed ("[sound] Coin"));
		Assert.Empty (Coins ());
	}

	[Fact]
	public void PastTheMaximumACoinAddsNothing ()
	{
		// 99999 is the cap: a coin at it leaves the count and the label unchanged.
		PlayerPrefs.SetInt ("HaveCoin", 99999);
		FeedOne ();
		Run (2f);
		Engine.Tap (Coins () [0]);
		Assert.Equal (99999, Pref ("HaveCoin"));
		Assert.Equal ("99999G", Label ("Money"));
	}

	[Fact]
	public void AnUntakenCoinSlidesStopsAndIsGone ()
	{
		// Left alone, the coin slides, stops animating and is destroyed.
		FeedOne ();
		Run (1.6f);
		GameObject coin = Coins () [0];
		float x = coin.transform.localPosition.x;
		Run (0.3f);
		Assert.NotEqual (x, coin.transform.localPosition.x);
		Run (7f);
		Assert.False (coin.GetComponent<UISpriteAnimation> ().enabled);
		Run (5f);
		Assert.False (coin);
	}
}
