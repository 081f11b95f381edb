// Jobs 3, 4 and 15: food over time and its rates, the fish's wandering, FoodGenerator.
using System.Linq;
using UnityEngine;
using Xunit;

public class FoodTests : GameTest
{
	static int Rare () => Pref ("Food2Num") + Pref ("Food3Num");

	[Fact]
	public void AFoodAppearsEveryNineSecondsAndIsCounted ()
	{
		// A food appears between 8.9 s and 9.2 s, joins one of the three stocks, and the time it
		// appeared is stored.
		Play ();
		Run (8.9f);
		Assert.Empty (Foods ());
		Run (0.3f);
		Assert.Single (Foods ());
		Assert.Equal (1, Pref ("Food1Num") + Rare ());
		Assert.NotEqual ("", PlayerPrefs.GetString ("LastFoorApperTime"));
	}

	[Fact]
	public void Item1BringsFoodEveryTwoSecondsUntilItRunsOut ()
	{
		// 30 s of item 1 gives a food every 2 s, three by 6.2 s; after it runs out the flag
		// clears, the time reads 0, and at most one food comes in 4.5 s.
		PlayerPrefs.SetFloat ("Item1RemainTime", 30f);
		Play ();
		Run (6.2f);
		Assert.Equal (3, Foods ().Length);
		Run (24f);
		Assert.False (Find ("UI Root").GetComponent<GameManager> ().bItem1Flg);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Item1RemainTime", -1f));
		int count = Foods ().Length;
		Run (4.5f);
		Assert.InRange (Foods ().Length, count, count + 1);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (20)]
	public void RareFoodComesAtTheBaseRatesAndAtRaisedRatesForItem2Spawns (int item2Spawns)
	{
		PlayerPrefs.SetInt ("item2RemainNum", item2Spawns);
		// An appearance an hour back makes the load add 30 foods at once; seed 3 fixes the draws,
		// and all of item 2's spawns are used up.
		PlayerPrefs.SetString ("LastFoorApperTime", System.DateTime.Now.AddHours (-1).Ticks.ToString ());
		Play (3);
		Assert.Equal (30, Pref ("Food1Num") + Rare ());
		// 30 spawns at 2% + 3% give some Food3 or Food2; item 2 makes its 20 all rare.
		Assert.InRange (Rare (), item2Spawns + 1, item2Spawns + 5);
		Assert.Equal (0, Pref ("item2RemainNum"));
		Assert.False (Find ("UI Root").GetComponent<GameManager> ().bItem2Flg);
	}

	[Theory]
	[InlineData (1, -0.45f, 0.4f, -0.65f, 0.3f)]
	[InlineData (4, -0.3f, 0.25f, -0.5f, 0.2f)]
	public void TheFishWandersInsideItsLimitsFacingItsWayWithASpeechBubble (int level, float left, float right, float under, float top)
	{
		// Each row gives a level, then the fish's x limits and y limits; 600 frames check it stays
		// inside them, with 0.001 slack for float error.
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("Food1Num", 2);
		Play ();
		Run (0.2f);
		GameObject fish = Find ("Fish");
		Assert.True (fish.GetComponent<iTween> ());
		Assert.True (Find ("Serif"));
		float facing = fish.transform.FindChild ("Img").rotation.eulerAngles.y;
		// The image faces 180° on the right half of the screen and 0° on the left.
		Assert.Equal (fish.transform.position.x > 0f ? 180f : 0f, facing);
		for (int frame = 0; frame < 600; frame++) {
			Engine.Frame ();
			Vector3 at = fish.transform.position;
			Assert.InRange (at.x, left - 0.001f, right + 0.001f);
			Assert.InRange (at.y, under - 0.001f, top + 0.001f);
		}
		foreach (GameObject food in Foods ()) {
			// Foods lie within x -0.5..0.5 and y -0.6..0.3 at either level.
			Assert.InRange (food.transform.position.x, -0.501f, 0.501f);
			Assert.InRange (food.transform.position.y, -0.601f, 0.301f);
		}
	}

	[Fact]
	public void FoodGeneratorAddsFoodUnderItsPanel ()
	{
		Play ();
		// A bare FoodGenerator with itself as panel puts each food under it as a child.
		GameObject panel = new GameObject ("FoodPanel");
		panel.AddComponent<FoodGenerator> ().UIPanel = panel;
		Run (9.2f);
		GameObject food = panel.transform.Cast<Transform> ().Single ().gameObject;
		Assert.True (food.CompareTag ("Food"));
		Run (9.1f);
		Assert.Equal (2, panel.transform.Cast<Transform> ().Count ());
	}
}
