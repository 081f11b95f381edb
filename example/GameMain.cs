// The host's part of the game: Unity would load the GameMain scene and the prefabs in Resources.
// Engine scenes are not written here, so both are built from the scripts' own look-ups, with the
// field values the scripts read. Sprites and sounds are blank placeholders: a sprite is only its
// name, a clip only a name. Positions are in panel pixels (the screen is 640 x 1136).
using UnityEngine;

public static class GameMain
{
	static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
	{
		GameObject go = new GameObject (name);
		// With false the given x and y stay local offsets in the parent's pixels instead of being
		// read as a world position; the bool test also treats a destroyed parent as none, so the
		// object becomes a root.
		go.transform.SetParent (parent ? parent.transform : null, false);
		go.transform.localPosition = new Vector3 (x, y, 0f);
		go.SetActive (active);
		return go;
	}

	static GameObject Sprite (string name, GameObject parent, string spriteName, float x = 0f, float y = 0f, bool active = true)
	{
		GameObject go = Make (name, parent, x, y, active);
		go.AddComponent<UISprite> ().spriteName = spriteName;
		return go;
	}

	static GameObject Label (string name, GameObject parent, string text, float x = 0f, float y = 0f)
	{
		GameObject go = Make (name, parent, x, y);
		go.AddComponent<UILabel> ().text = text;
		return go;
	}

	// A tappable object: its box, then a GameButtonManager that sends function to the root, or to
	// the parent with toParent.
	static GameButtonManager Button (GameObject go, string function, int number = 0, string text = "", bool toParent = false, float size = 60f)
	{
		// A square box of side size pixels, 60 by default, 100 for food and 600 for the collection
		// zoom.
		go.AddComponent<BoxCollider> ().size = new Vector3 (size, size, 1f);
		GameButtonManager button = go.AddComponent<GameButtonManager> ();
		button.functionName = function;
		button.intArgument = number;
		button.strArgument = text;
		button.parentFlg = toParent;
		return button;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, string function, int number = 0, string text = "", bool toParent = false)
	{
		GameObject go = Make (name, parent, x, y);
		Button (go, function, number, text, toParent);
		return go;
	}

	/// <summary>
	/// Has to run before Engine.LoadLevel ("GameMain"): each AddPrefab builds its template at once
	/// and keeps it out of the scene as an asset, so only clones made from it are awoken and
	/// updated.
	/// </summary>
	public static void Register ()
	{
		Engine.AddScene ("GameMain", BuildScene);

		Engine.AddPrefab ("Prefab/Overlay", () => Sprite ("Overlay", null, "overlay"));
		Engine.AddPrefab ("Prefab/Opening", () => {
			GameObject root = Make ("Opening");
			Opening opening = root.AddComponent<Opening> ();
			// Only the first page starts active and opaque; the other three start inactive at
			// alpha 0, with sprites opening01 to opening04.
			GameObject[] pages = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				pages [i] = Sprite ("Img" + (i + 1), root, "opening0" + (i + 1), active: i == 0);
				pages [i].GetComponent<UISprite> ().alpha = i == 0 ? 1f : 0f;
			}
			opening.Img1 = pages [0];
			opening.Img2 = pages [1];
			opening.Img3 = pages [2];
			opening.Img4 = pages [3];
			return root;
		});
		Engine.AddPrefab ("Prefab/LvUp", () => {
			GameObject root = Make ("LvUp");
			Sprite ("FishImg", root, "oyaji01_0");
			Sprite ("Evolution", root, "levelup_01", 0f, 250f);
			Button ("ButtonClose", root, 0f, -300f, "closePopUp");
			return root;
		});
		Engine.AddPrefab ("Prefab/Setting", () => {
			GameObject root = Make ("Setting");
			root.AddComponent<ImobileIconFalse> ();
			Button (Sprite ("ButtonSoundSetting", root, "sound_on", 0f, 100f), "soundOnOff");
			Button (Sprite ("ButtonReview", root, "button_review_1", 0f, 0f), "callReview");
			Button ("ButtonClose", root, 0f, -300f, "closePopUp");
			return root;
		});
		Engine.AddPrefab ("Prefab/ItemAndShop", BuildItemAndShop);
		Engine.AddPrefab ("Prefab/Collection", BuildCollection);

		for (int type = 1; type <= 3; type++) {
			int foodType = type;
			// Food1 to Food3 use sprites food01 to food03, carry the Food tag and send foodTap
			// with their type, 1 to 3, as the number.
			Engine.AddPrefab ("Prefab/Game/Food" + foodType, () => {
				GameObject food = Sprite ("Food" + foodType, null, "food0" + foodType);
				food.tag = "Food";
				food.AddComponent<FoodManager> ();
				Button (food, "foodTap", foodType, size: 100f);
				return food;
			});
		}
		Engine.AddPrefab ("Prefab/Game/Coin", () => {
			GameObject coin = Sprite ("Coin", null, "coin");
			coin.tag = "Coin";
			coin.AddComponent<UISpriteAnimation> ();
			// Left enabled, the tween would run from the coin's first frame and pull it toward its
			// zero to position; disabled, Engine.Frame skips its Update until a script turns it
			// on.
			coin.AddComponent<TweenPosition> ().enabled = false;
			coin.AddComponent<Coin> ();
			Button (coin, "coinTap");
			return coin;
		});
		for (int i = 1; i <= 12; i++) {
			// The "00" format pads to two digits: i = 3 gives oyaji03_0 and i = 12 gives
			// oyaji12_0.
			string sprite = "oyaji" + i.ToString ("00") + "_0";
			Engine.AddPrefab ("Prefab/Game/Img" + i, () => {
				GameObject fish = Sprite ("Img", null, sprite);
				fish.AddComponent<UISpriteAnimation> ();
				return fish;
			});
		}
		for (int i = 2; i <= 10; i++) {
			// The sprite is the lowercased name without padding, so Mosha7 shows mosha7; each
			// starts inactive.
			string name = "Mosha" + i;
			Engine.AddPrefab ("Prefab/Game/" + name, () => Sprite ("Mosha", null, name.ToLower (), active: false));
		}
		foreach (string name in new[] { "Serif5-6", "Serif7-8", "Serif9-10" }) {
			Engine.AddPrefab ("Prefab/Game/" + name, () => Sprite ("Serif", null, name.ToLower ()));
		}
	}

	/// <summary>
	/// Run by Engine.LoadLevel while building is set, so no Awake runs until this returns; that is
	/// why the scripts' fields can be filled at the end, after every AddComponent.
	/// </summary>
	static void BuildScene ()
	{
		GameObject root = Make ("UI Root");
		// Maps the 1136-pixel screen height to 2 world units: the header's y of 520 sits at about
		// 0.92 in the world.
		root.transform.localScale = Vector3.one * (2f / 1136f);
		GameManager game = root.AddComponent<GameManager> ();
		root.AddComponent<BtnActController> ();
		AdsManager ads = root.AddComponent<AdsManager> ();
		AndroidBackBtn back = root.AddComponent<AndroidBackBtn> ();
		root.AddComponent<AudioManager> ();
		root.AddComponent<AudioSource> ().clip = new AudioClip ("BGM1");

		GameObject camera = Make ("Camera", root);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		// Set as a world position, so under the root's scale of 2/1136 the local z becomes -10
		// divided by that scale, -5680.
		camera.transform.position = new Vector3 (0f, 0f, -10f);

		GameObject panel = Make ("Panel", root);
		GameObject bg = Sprite ("Bg", panel, "bg03");
		for (int i = 1; i <= 3; i++) {
			// All three bubbles start at one point; y -582 is just below the screen's bottom edge
			// at -568.
			Sprite ("Bubble" + i, bg, "bubble", 0f, -582f).AddComponent<Bubble> ();
		}
		GameObject floor = Sprite ("Floor", panel, "floor", 0f, -450f);
		GameObject fish = Make ("Fish", panel);
		fish.AddComponent<Animator> ();
		Sprite ("Img", fish, "oyaji01_0").AddComponent<UISpriteAnimation> ();
		Sprite ("Mosha", fish, "mosha01", active: false);
		Sprite ("Serif", fish, "serif", 140f, 58f, false);

		GameObject header = Make ("Header", panel, 0f, 520f);
		GameObject money = Label ("Money", header, "0G", -200f);
		GameObject exp = Label ("Exp", header, "0/100", 100f);
		GameObject gage = Sprite ("ExpGage", header, "expgage", 100f, -30f);
		GameObject lv = Sprite ("Lv", header, "levelnumber01", -50f);

		// x 1000 lies past the screen's right edge at 320, yet a tap by name still reaches it,
		// since Engine.Tap sends OnClick to the object itself.
		GameObject reset = Button ("ResetButton", panel, 1000f, 430f, "reset");
		// Each callPopUp text matches the name of a prefab registered under Prefab/.
		Button ("ButtonSetting", panel, -270f, 430f, "callPopUp", text: "Setting");
		Button ("ButtonShop", panel, -180f, 430f, "callPopUp", text: "ItemAndShop");
		Button ("ButtonCollection", panel, -90f, 430f, "callPopUp", text: "Collection");
		string[] calls = { "callLineIncentive", "callTwitterIncentive", "callRewardAd", "callReview", "callRanking",
			"moreAppMove", "callAppliPromotion", "homeMove", "hintMove", "roomSelectMove" };
		for (int i = 0; i < calls.Length; i++) {
			// The first three take the top row at x 90, 180 and 270; the other seven fill the
			// bottom row at y -520 from x -270 to 270 in steps of 90.
			Button (calls [i], panel, i < 3 ? 90f * (i + 1) : -270f + 90f * (i - 3), i < 3 ? 430f : -520f, calls [i]);
		}
		// One Adfurikun object, shared by GameManager, AdsManager and AndroidBackBtn.
		GameObject adfurikun = Make ("Adfurikun", root);

		game.UIPanel = panel;
		game.goBg = bg;
		game.goFloor = floor;
		game.goFish = fish;
		// The same object serves as goFish and goFishAnimator, since it carries the Animator.
		game.goFishAnimator = fish;
		game.goMoney = money;
		game.goExp = exp;
		game.goExpGage = gage;
		game.goLv = lv;
		game.goResetButton = reset;
		game.Adfurikun = adfurikun;
		game.acBGM1 = new AudioClip ("BGM1");
		game.acBGM2 = new AudioClip ("BGM2");
		game.acEatSE = new AudioClip ("EatSE");
		game.acCoin = new AudioClip ("Coin");
		game.acLvUp = new AudioClip ("LvUp");
		ads.Adfurikun = adfurikun;
		back.Adfurikun = adfurikun;
	}

	/// <summary>
	/// With toParent a button reaches its own parent: tabs and items talk to ItemAndShop on the
	/// root, while Plus, Minus, OKButton and BackButton talk to Shop on ShopDetail.
	/// </summary>
	static GameObject BuildItemAndShop ()
	{
		GameObject root = Make ("ItemAndShop");
		ItemAndShop itemAndShop = root.AddComponent<ItemAndShop> ();
		Button (Sprite ("BgItem", root, "tab_item", -100f, 300f), "changeItemMode", text: "Item", toParent: true);
		Button (Sprite ("BgShop", root, "tab_shop", 100f, 300f), "changeItemMode", text: "Shop", toParent: true);
		Button (Sprite ("Item1", root, "item01", -100f, 100f), "useItem", 1, toParent: true);
		Button (Sprite ("Item2", root, "item02", 100f, 100f), "useItem", 2, toParent: true);
		GameObject uiItem = Make ("UIItem", root);
		Label ("Item1Num", uiItem, "0", -100f, 0f);
		Label ("Item2Num", uiItem, "0", 100f, 0f);
		Make ("UIShop", root, active: false);

		GameObject detail = Make ("ShopDetail", root, active: false);
		Shop shop = detail.AddComponent<Shop> ();
		Sprite ("Item", detail, "item01", 0f, 150f);
		Sprite ("ItemName", detail, "itemname01", 0f, 80f);
		Label ("ItemNum", detail, "0", 150f, 80f);
		Label ("ItemPrice", detail, "0", 0f, 20f);
		Label ("BuyNum", detail, "0", 0f, -50f);
		GameObject haveMoney = Label ("HaveMoney", detail, "0", 0f, -120f);
		Button ("Plus", detail, 100f, -50f, "numButtonTouch", 1, toParent: true);
		Button ("Minus", detail, -100f, -50f, "numButtonTouch", -1, toParent: true);
		Button (Sprite ("OKButton", detail, "button_ok_2", 100f, -200f), "itemBuy", -1, toParent: true);
		Button ("BackButton", detail, -100f, -200f, "changeItemMode", text: "Shop", toParent: true);

		GameObject finish = Make ("ShopFinish", root, active: false);
		Sprite ("Item", finish, "item01", 0f, 150f);
		Sprite ("ItemName", finish, "itemname01", 0f, 80f);
		Label ("BuyNum", finish, "0", 0f, 0f);
		Button ("ButtonClose", finish, 0f, -200f, "closePopUp");
		// Two objects are named ButtonClose; a look-up by name gets the first active one in the
		// order they were made, which is the one in ShopFinish while that part is shown.
		Button ("ButtonClose", root, 0f, -300f, "closePopUp");

		// Engine.Instantiate repoints fields that refer inside the prefab to their copies, so each
		// clone's scripts hold that clone's own root, detail, label and finish panel.
		itemAndShop.ShopAndItem = root;
		itemAndShop.ShopDetail = detail;
		itemAndShop.goHoveMoney = haveMoney;
		shop.ShopAndItem = root;
		shop.ShopFinish = finish;
		return root;
	}

	static GameObject BuildCollection ()
	{
		GameObject root = Make ("Collection");
		Collection collection = root.AddComponent<Collection> ();
		GameObject[] fish = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// A two-by-two grid: i = 0 to 3 give (-120, 150), (120, 150), (-120, -100) and (120,
			// -100), sending collectionZoom with 1 to 4.
			fish [i] = Sprite ("Fish" + (i + 1), root, "diary01_2", i % 2 == 0 ? -120f : 120f, i < 2 ? 150f : -100f);
			Button (fish [i], "collectionZoom", i + 1, toParent: true);
		}
		GameObject pageNo = Label ("PageNo", root, "01 / 03", 0f, -250f);
		Button ("Next", root, 150f, -250f, "nextPage", toParent: true);
		Button ("Back", root, -150f, -250f, "backPage", toParent: true);
		GameObject zoom = Make ("CollectionZoom", root, active: false);
		// The zoom view is itself a 600-pixel tappable box sending closeCollectionZoom to the
		// root's Collection.
		Button (zoom, "closeCollectionZoom", toParent: true, size: 600f);
		Sprite ("Detail", zoom, "diaryzoom_01", 0f, 150f);
		Button ("ButtonClose", root, 0f, -350f, "closeCollection", toParent: true);

		collection.goFish1 = fish [0];
		collection.goFish2 = fish [1];
		collection.goFish3 = fish [2];
		collection.goFish4 = fish [3];
		collection.goPageNo = pageNo;
		return root;
	}
}
