// Jobs 9, 10 and 11: items, the shop and the collection book.
using UnityEngine;
using Xunit;

public class ItemShopTests : GameTest
{
	static GameManager Game () => Find ("UI Root").GetComponent<GameManager> ();

	/// <summary>
	/// Opens the shop pop-up and picks its tab: BgItem to use items, BgShop to buy them.
	/// </summary>
	static void OpenTab (string tab)
	{
		Tap ("ButtonShop");
		Tap (tab == "Item" ? "BgItem" : "BgShop");
	}

	[Fact]
	public void UsingItem1StartsFoodEveryTwoSecondsAndTakesOneAway ()
	{
		PlayerPrefs.SetInt ("Item1HaveNum", 1);
		PlayerPrefs.SetInt ("Item2HaveNum", 2);
		Play ();
		OpenTab ("Item");
		Assert.Equal ("1", Label ("Item1Num"));
		Assert.Equal ("2", Label ("Item2Num"));
		// Using item 1 closes the pop-up, takes one from stock and stores 30 s of run time.
		Tap ("Item1");
		Assert.False (Find ("ItemAndShop(Clone)"));
		Assert.Equal (0, Pref ("Item1HaveNum"));
		Assert.Equal (30f, PlayerPrefs.GetFloat ("Item1RemainTime"));
		Run (6.1f);
		Assert.Equal (3, Foods ().Length);
	}

	[Fact]
	public void UsingItem2GivesTwentyRareSpawns ()
	{
		PlayerPrefs.SetInt ("Item2HaveNum", 1);
		Play ();
		OpenTab ("Item");
		// Item 2 stores 20 rare spawns; the first spawn is rare and leaves 19.
		Tap ("Item2");
		Assert.True (Game ().bItem2Flg);
		Assert.Equal (20, Pref ("item2RemainNum"));
		Assert.Equal (0, Pref ("Item2HaveNum"));
		Run (9.2f);
		Assert.Equal (1, Pref ("Food2Num") + Pref ("Food3Num"));
		Assert.Equal (19, Pref ("item2RemainNum"));
	}

	[Fact]
	public void ItemsGuardAgainstNoStockAndAnItemAlreadyRunning ()
	{
		PlayerPrefs.SetInt ("Item2HaveNum", 1);
		Play ();
		OpenTab ("Item");
		// With none in stock, tapping item 1 changes nothing. With item 1 running, item 2 is
		// refused: the pop-up closes but its stock and flag stay.
		Tap ("Item1");
		Assert.True (Find ("ItemAndShop(Clone)"));
		Assert.False (Game ().bItem1Flg);

		Game ().bItem1Flg = true;
		Tap ("Item2");
		Assert.False (Find ("ItemAndShop(Clone)"));
		Assert.Equal (1, Pref ("Item2HaveNum"));
		Assert.False (Game ().bItem2Flg);
	}

	[Fact]
	public void BuyingItemsPaysAndShowsTheFinishView ()
	{
		// 450 gold buys at most two at 200 each, so a third Plus keeps the count at 2; paying
		// leaves 450 - 400 = 50.
		PlayerPrefs.SetInt ("HaveCoin", 450);
		Play ();
		OpenTab ("Shop");
		Tap ("Item1");
		Assert.Equal ("item01", Sprite ("Item"));
		Assert.Equal ("itemname01", Sprite ("ItemName"));
		Assert.Equal ("200", Label ("ItemPrice"));
		Assert.Equal ("0", Label ("ItemNum"));
		Assert.Equal ("450", Label ("HaveMoney"));
		// This is the OK sprite when the price is affordable; with 100 gold against 500 it is
		// button_ok_3.
		Assert.Equal ("button_ok_2", Sprite ("OKButton"));
		Tap ("Plus");
		Tap ("Plus");
		Tap ("Plus");
		Assert.Equal ("2", Label ("BuyNum"));
		Tap ("OKButton");
		Assert.Equal (2, Pref ("Item1HaveNum"));
		Assert.Equal (50, Pref ("HaveCoin"));
		Assert.Equal ("50G", Label ("Money"));
		Assert.True (Find ("ShopFinish"));
		Assert.Equal ("2", Label ("BuyNum"));
		Assert.False (Find ("BgShop"));
	}

	[Fact]
	public void TheBuyCountStaysWithinTheMoneyAndNoneBuysNothing ()
	{
		// 600 gold covers one at 500: Plus stops at 1, Minus stops at 0, and OK at 0 buys nothing.
		PlayerPrefs.SetInt ("HaveCoin", 600);
		Play ();
		OpenTab ("Shop");
		Tap ("Item2");
		Assert.Equal ("500", Label ("ItemPrice"));
		Tap ("Minus");
		Assert.Equal ("0", Label ("BuyNum"));
		Tap ("OKButton");
		Assert.False (Find ("ShopFinish"));
		Tap ("Plus");
		Tap ("Plus");
		Assert.Equal ("1", Label ("BuyNum"));
		Tap ("Minus");
		Tap ("Minus");
		Assert.Equal ("0", Label ("BuyNum"));
		Tap ("OKButton");
		Assert.Equal (600, Pref ("HaveCoin"));
		Assert.Equal (0, Pref ("Item2HaveNum"));

		// BackButton returns to the shop list, and a new pick reads the coins as they are now.
		Tap ("BackButton");
		Assert.False (Find ("ShopDetail"));
		Assert.True (Find ("UIShop"));
		Assert.True (Find ("Item1"));
		PlayerPrefs.SetInt ("HaveCoin", 100);
		Tap ("Item2");
		Assert.Equal ("button_ok_3", Sprite ("OKButton"));
	}

	[Fact]
	public void TheCollectionPagesUnlockedEntriesAndZoomsThem ()
	{
		// At collection level 5 there are four entries per page over three pages: unlocked ones
		// end in _1, locked ones in _2, and only unlocked ones zoom; Back on page 1 stays put.
		PlayerPrefs.SetInt ("CollectionLevel", 5);
		Play ();
		Tap ("ButtonCollection");
		Assert.Equal ("01 / 03", Label ("PageNo"));
		Assert.Equal ("diary04_1", Sprite ("Fish4"));
		Tap ("Back");
		Assert.Equal ("01 / 03", Label ("PageNo"));
		Tap ("Next");
		Assert.Equal ("diary05_1", Sprite ("Fish1"));
		Assert.Equal ("diary06_2", Sprite ("Fish2"));
		Tap ("Fish2");
		Assert.False (Find ("CollectionZoom"));
		Tap ("Fish1");
		Assert.Equal ("diaryzoom_05", Sprite ("Detail"));
		Assert.Equal ("oyaji05_0", Sprite ("DetailImg"));
		// The zoom grows to full scale within a second; tapping it closes it and hides the
		// overlay.
		Run (1f);
		Assert.Equal (Vector3.one, Find ("CollectionZoom").transform.localScale);
		Tap ("CollectionZoom");
		Assert.False (Find ("CollectionZoom"));
		Assert.False (Find ("Collection(Clone)").transform.FindChild ("Overlay(Clone)").gameObject.activeSelf);
		Tap ("Next");
		Tap ("Next");
		Assert.Equal ("03 / 03", Label ("PageNo"));
		Assert.Equal ("diary12_2", Sprite ("Fish4"));
		Tap ("ButtonClose");
		Assert.False (Find ("Collection(Clone)"));
		Assert.False (Find ("Overlay(Clone)"));
	}
}
