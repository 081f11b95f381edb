/*
 * Runs the main feeding screen. Awake restores level, experience, coins, item timers and saved
 * food counts from PlayerPrefs, and Update spawns food prefabs under UIPanel on a timer and
 * wanders the fish between random points with iTween. A tap on food runs foodTap, which moves the
 * fish to the food, starts addExp, plays the chewing sprites and drops a Coin prefab; coinTap
 * turns landed coins into money. addExp carries leftover experience into the next level, swaps the
 * Img, Mosha and Serif prefabs, and fills the LvUp popup that callPopUp created, so it relies on
 * callObj pointing at that popup. The flags bMoguMoguFlg, bExpFlg and bLevelUpFlg are shared
 * between these coroutines and are cleared together at the end of foodTap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : GameSetting
{
		/// <summary>
		/// True while the fish is chewing. It blocks a new wander move in Update and a second chew
		/// in foodTap.
		/// </summary>
		private bool bMoguMoguFlg;
		/// <summary>
		/// Set by addExp once a food has been claimed. While it is true, foodTap skips lowering the
		/// food counts and starting another addExp.
		/// </summary>
		private bool bExpFlg;
		/// <summary>
		/// True between callPopUp and closePopUp or reset.
		/// </summary>
		private bool bPopUpFlg;
		/// <summary>
		/// Set by addExp when the level rises. It keeps the speech bubble visible and makes foodTap
		/// switch to the new level's standing sprite.
		/// </summary>
		private bool bLevelUpFlg;
		/// <summary>
		/// True from the start of a wander move until unableMoveFlg runs.
		/// </summary>
		private bool bMovingFlg;
		/// <summary>
		/// 1 means sound on and 0 means off. It is saved as "BGMFlg" and also gates every sound
		/// effect.
		/// </summary>
		private int BGMFlg;
		/// <summary>
		/// Read from PlayerPrefs only in Awake. While it is 0, Start and Update return early for
		/// the whole scene.
		/// </summary>
		private int OpeningShowFlg;
		public bool bItem1Flg;
		public bool bItem2Flg;
		public bool bRewardAdFlg;
		/// <summary>
		/// Copy of the "HaveCoin" pref. It is re-read from PlayerPrefs before each change.
		/// </summary>
		private int HaveCoin;
		/// <summary>
		/// Experience toward the next level, not a lifetime total, because addExp subtracts the
		/// threshold on each level up.
		/// </summary>
		private int HaveEXP;
		/// <summary>
		/// Level captured at tap time. The chewing sprites keep the old level's art even if addExp
		/// raises level partway through the animation.
		/// </summary>
		private int nowLevel;
		/// <summary>
		/// Number of spawns left that use the boosted rare rates.
		/// </summary>
		public int item2RemainNum;
		public GameObject UIPanel;
		public GameObject goBg;
		private UISprite uisBg;
		public GameObject goResetButton;
		public GameObject goFloor;
		public GameObject Adfurikun;
		private GameObject FoodPrefab;
		private GameObject loadObj;
		private string loadObjName;
		private GameObject CoinPrefab;
		private GameObject CoinObj;
		public GameObject goFish;
		private GameObject goFishImg;
		private UISprite uisFish;
		private GameObject goMosha;
		public GameObject goFishAnimator;
		private Animator fishAnimator;
		private UISpriteAnimation uisaFishImg;
		private GameObject goSerifObject;
		private UISprite uisSerif;
		private GameObject overlayPrefab;
		private GameObject overlayObj;
		/// <summary>
		/// Seconds since the last spawn. createFoodObj resets it.
		/// </summary>
		private float time;
		/// <summary>
		/// Number of foods on screen, checked against iFoodApperMax. It is also the suffix of each
		/// new food's name.
		/// </summary>
		private int apperFoodNum;
		public GameObject goMoney;
		private UILabel uilMoney;
		public GameObject goExp;
		private UILabel uilExp;
		public GameObject goExpGage;
		public GameObject goLv;
		private UISprite uisLv;
		private GameObject goLvUpFishImg;
		private UISprite uisoLvUpFishImg;
		private GameObject goEvolution;
		private UISprite uisEvolution;
		private GameObject FishPrefab;
		private string loadFishName;
		private GameObject goFishLvAfter;
		private GameObject SerifPrefab;
		private string loadSerifName;
		private GameObject goSerif;
		private GameObject MoguMoguPrefab;
		private string loadMoguMoguName;
		private int nowHour;
		public AudioClip acBGM1;
		public AudioClip acBGM2;
		public AudioClip acEatSE;
		public AudioClip acCoin;
		public AudioClip acLvUp;
		private GameObject goSoundButton;
		private UISprite uisSoundButton;
		/// <summary>
		/// Percent thresholds compared with a 0–100 roll in releaseFood.
		/// </summary>
		private float fRareRate;
		private float fSRareRate;
		/// <summary>
		/// Seconds between spawns. Item1 shortens it to fFoodApperTimeItem.
		/// </summary>
		private float fFoodInterval;
		private int bubbleTime;
		/// <summary>
		/// HaveEXP divided by needExp, used as the gauge's x scale.
		/// </summary>
		private float expPersentage;
		private int needExp;
		/// <summary>
		/// Accumulates frame time so the item1 countdown is saved at most every 1.5 s.
		/// </summary>
		private float setTimer;
		private GameObject eatObj;
		private FoodManager fmEatObj;
		/// <summary>
		/// Popups opened since the last interstitial ad.
		/// </summary>
		private int callNum;
		private GameObject callPrefab;
		private GameObject callObj;
		private AppCCloud appCCloud;

		private float fLv10Keisu = 15f; // Lv.10のときの動きの遅さ係数
		private float fLvKeisu = 2f; //Lv10以外のときの動きの遅さ係数

		public float item1RemainTime = 30f; // アイテム効果の残り時間
		private float LimitLeftX = -0.45f; //餌桶ひばりが登れる左端
		private float LimitRightX = 0.4f; //餌桶ひばりが登れる右端
		private float LimitTopY = 0.3f; //餌桶ひばりが登れる上端
		private float LimitUnderY = -0.65f; //餌桶ひばりが登れる下端
	
		private ArrayList foodArray = new ArrayList();
		private RaycastHit hit = new RaycastHit();
		private Ray ray = new Ray();
	
		//  touch
		private float mogumoguWaitTime = 0.15f;
	
		/// <summary>
		/// Reads HaveEXP from PlayerPrefs and draws it against the next level's threshold. For
		/// example, with levelExpArray[level + 1] = 40 and HaveEXP = 10, the label reads "10/40"
		/// and the gauge scale is 0.25.
		/// </summary>
		private void changeExpGage ()
		{
				uilExp = (UILabel)goExp.GetComponent ("UILabel");
				HaveEXP = PlayerPrefs.GetInt ("HaveEXP", 0);
		
				// At max level there is no next threshold, so the else branch shows the current
				// threshold on both sides and a full bar.
				if (level + 1 <= maxLevel) {
						needExp = levelExpArray [level + 1];
						uilExp.text = HaveEXP + "/" + levelExpArray [level + 1].ToString ();
						expPersentage = (float)HaveEXP / (float)needExp;
						goExpGage.transform.localScale = new Vector3 (expPersentage, 1, 1);
				} else {
						needExp = levelExpArray [level];
						uilExp.text = levelExpArray [level] + "/" + levelExpArray [level].ToString ();
						expPersentage = (float)1;
						goExpGage.transform.localScale = new Vector3 (expPersentage, 1, 1);
				}
		}
	
		/// <summary>
		/// The order matters here: level is read before setLevelExpArray and changeExpGage use it,
		/// and setFoodSpec runs before any food is spawned.
		/// </summary>
		private void Awake ()
		{
			fFoodInterval = fFoodApperTime;
			// Food3 and Food2 come at the base rates until item2 raises them.
			fSRareRate = fSRareFoodApperRate;
			fRareRate = fRareFoodApperRate;
				// オープニング表示フラグ
				OpeningShowFlg = PlayerPrefs.GetInt ("OpeningShowFlg", 0);
				// Shows the opening popup on first launch. Nothing in this class writes
				// OpeningShowFlg back.
				if (OpeningShowFlg == 0) {
						callPopUp ("Opening");
				}
		
				// background
				uisBg = (UISprite)goBg.GetComponent ("UISprite");
				nowHour = System.DateTime.Now.Hour;

				// Hours 4–11 use bg01 and 12–19 use bg02. Any other hour keeps the sprite already
				// set on the background.
				if (nowHour >= 4 && nowHour < 12) {
						uisBg.spriteName = "bg01";
				} else if (nowHour >= 12 && nowHour < 20) {
						uisBg.spriteName = "bg02";
				}

				// 餌の種類に応じたScore等・ランダムで降ってくる確率、降ってくる間隔をセット
				setFoodSpec ();
						
				// Level
				level = PlayerPrefs.GetInt ("Level", 1);

				// 次レベルアップするのに必要な経験値をセット
				setLevelExpArray ();
		
				// 経験値ゲージを現状に合わせてセット
				changeExpGage ();
		
				//魚画像
				goFishImg = goFish.transform.FindChild ("Img").gameObject;
				goMosha = goFish.transform.FindChild ("Mosha").gameObject;
				goSerifObject = goFish.transform.FindChild ("Serif").gameObject;
				
				//所持金額
				uilMoney = (UILabel)goMoney.GetComponent ("UILabel");
				
				//Level 
				uisLv = (UISprite)goLv.GetComponent ("UISprite");
				
				//所持金額表示
				HaveCoin = PlayerPrefs.GetInt ("HaveCoin", 0);
				uilMoney.text = HaveCoin + "G";
		
				// Level 1 uses the Img and Mosha children built into the fish. From level 2 these
				// are replaced by level-specific prefabs, and at max level no Mosha is made, which
				// is why later code checks level < maxLevel before touching goMosha.
				if (level >= 2) {
						uisLv.spriteName = "levelnumber" + level.ToString ("00");
						Destroy (goFishImg);
						Destroy (goMosha);
						goFishImg = null;
						goMosha = null;
						setFishPrefab ();
			
						if (level < maxLevel) {
								setMoguMoguPrefab ();
								// From level 4 the wander box narrows to x −0.3..0.25 and y
								// −0.5..0.2.
								if (level >= 4) {
										LimitLeftX = -0.3f;
										LimitRightX = 0.25f;
										LimitTopY = 0.2f;
										LimitUnderY = -0.5f;
										// From level 5 the built-in Serif child is replaced by a
										// prefab. setSerifPrefab only has prefabs for levels 5 to
										// 10.
										if (level >= 5) {
												Destroy (goSerifObject);
												goSerifObject = null;
												setSerifPrefab ();
										}
								}
						}
				}
		
				// Components are fetched after the swaps so that they belong to the current Img
				// and Serif objects.
				uisFish = (UISprite)goFishImg.GetComponent ("UISprite");
				uisFish.spriteName = "oyaji" + level.ToString ("00") + "_0";
				uisSerif = (UISprite)goSerifObject.GetComponent ("UISprite");
				fishAnimator = (Animator)goFishAnimator.GetComponent ("Animator");
				uisaFishImg = (UISpriteAnimation)goFishImg.GetComponent ("UISpriteAnimation");
		
				// アイテム残り個数を取得
				item2RemainNum = PlayerPrefs.GetInt ("item2RemainNum", 0);
				// Item2 takes priority. The saved item1 time is loaded only when no item2 spawns
				// are left.
				if (item2RemainNum > 0) {
						bItem2Flg = true;
				} else {
						item1RemainTime = PlayerPrefs.GetFloat ("Item1RemainTime", 0f);
						if (item1RemainTime > 0) {
								bItem1Flg = true;
						}
				}
		
				// 餌の種類毎に個数を取得
				food3Num = PlayerPrefs.GetInt ("Food3Num", food3Num);
				// Rebuilds the foods left on screen last session. createFoodObj raises
				// apperFoodNum but does not touch the saved counts, so restored foods count toward
				// the spawn cap without being counted twice.
				if (food3Num > 0) {
						loadObjName = "Food3";
						for (int i = 0; i < food3Num; i++) {
								createFoodObj ();
						}
				}
		
				food2Num = PlayerPrefs.GetInt ("Food2Num", food2Num);
				if (food2Num > 0) {
						loadObjName = "Food2";
						for (int i = 0; i < food2Num; i++) {
								createFoodObj ();
						}
				}
		
				food1Num = PlayerPrefs.GetInt ("Food1Num", food1Num);
				if (food1Num > 0) {
						loadObjName = "Food1";
						for (int i = 0; i < food1Num; i++) {
								createFoodObj ();
						}
				}
		
				// 前回ゲームで登場させた餌の数を取得
				string LastFoorApperTime = PlayerPrefs.GetString ("LastFoorApperTime", null);
				// Catch-up spawning for the time the app was closed. It is skipped at max level or
				// when no time is stored.
				if (LastFoorApperTime != null && LastFoorApperTime != string.Empty && level < maxLevel) {
						long lastTimeLong = System.Convert.ToInt64 (LastFoorApperTime);
						long nowTimeLong = System.DateTime.Now.Ticks;
			
						long diff = nowTimeLong - lastTimeLong;
						// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole
						// seconds.
						long span = diff / 10000000;
			
						//経過時間に応じて餌の登場数を決める
						int fApperNum = (int)(span / fFoodApperTime);
			
						//最大数に応じて登場数を調整する
						if (fApperNum + apperFoodNum > iFoodApperMax) {
								// Trims the batch to the cap. With 7 foods already out and a cap
								// of 10, 9 + 7 exceeds 10, so 9 − 6 = 3 are spawned.
								fApperNum -= (apperFoodNum + fApperNum) - iFoodApperMax;
						} else if (fApperNum < 0) {
								fApperNum = 0;
						}
			
						// Each releaseFood also updates the saved counts and stamps the current
						// time.
						for (int x = 0; x < fApperNum; x++) {
								releaseFood ();
						}
				}
		}
	
		/// <summary>
		/// Skipped while the opening is showing. At max level the reset button moves to x −7 and
		/// the second track plays.
		/// </summary>
		private void Start ()
		{
				if (OpeningShowFlg == 0) {
						return;
				}
		
				BGMFlg = PlayerPrefs.GetInt ("BGMFlg", 1);
				if (BGMFlg == 1) {
						if (level == maxLevel) {
								goResetButton.transform.localPosition = new Vector3 (-7f, goResetButton.transform.localPosition.y, 0f);
								audio.clip = acBGM2;
						} else {
								audio.clip = acBGM1;
						}
						audio.Play ();
				}
	
		}
	
		/// <summary>
		/// Each item2 spawn uses one charge. The first spawn after the charges run out restores the
		/// base rates and clears the flag.
		/// </summary>
		private void releaseFood ()
		{
				// ランダム登場(10秒)
				//アイテムの実装
						if (bItem2Flg && item2RemainNum > 0) {
						//レア率が上がる
						fSRareRate = fItemSRareFoodApperRate;
						fRareRate = fItemRareFoodApperRate;
						item2RemainNum--;
						PlayerPrefs.SetInt ("item2RemainNum", item2RemainNum);
				} else if (bItem2Flg && item2RemainNum <= 0) {
						//効果が切れたのでレア率を元に戻す
						fSRareRate = fSRareFoodApperRate;
						fRareRate = fRareFoodApperRate;
						PlayerPrefs.SetInt ("item2RemainNum", 0);
						bItem2Flg = false;
				}

				float fRandNum = Random.Range (0.0f, 100.0f);
		
		// The thresholds are cumulative. With fSRareRate 5 and fRareRate 20, a roll of 3.2 gives
		// Food3, 12 gives Food2 and 50 gives Food1.
		if (fRandNum <= fSRareRate) {
						loadObjName = "Food3";
						// The count is re-read from PlayerPrefs before it is incremented, so the
						// field and the saved value stay equal.
						food3Num = PlayerPrefs.GetInt ("Food3Num", 0);
						food3Num++;
						PlayerPrefs.SetInt ("Food3Num", food3Num);
				} else if (fRandNum <= fRareRate) {
						loadObjName = "Food2";
						food2Num = PlayerPrefs.GetInt ("Food2Num", 0);
						food2Num++;
						PlayerPrefs.SetInt ("Food2Num", food2Num);
				} else {
						loadObjName = "Food1";
						food1Num = PlayerPrefs.GetInt ("Food1Num", 0);
						food1Num++;
						PlayerPrefs.SetInt ("Food1Num", food1Num);
				}
				createFoodObj ();

				// 現在時刻をまとめてここで記録する(統一性をもたせたほうが管理しやすい)

				long lastTime = System.DateTime.Now.Ticks;
				// Awake uses this timestamp to measure time spent away.
				PlayerPrefs.SetString ("LastFoorApperTime", lastTime.ToString ());
				PlayerPrefs.Save ();
		}

		/// <summary>
		/// loadObjName must be set before this is called. The food is placed at a random spot, x
		/// −250..250 and y −350..200, in UIPanel's local space.
		/// </summary>
		private void createFoodObj ()
		{
				apperFoodNum++;
				FoodPrefab = Resources.Load ("Prefab/Game/" + loadObjName) as GameObject;
				loadObj = Instantiate (FoodPrefab, 
		                      new Vector3 (0, 0, 0), 
		                      Quaternion.Euler (0, 0, 0)) as GameObject;

		
				loadObj.name = "Food_" + apperFoodNum.ToString ();

				// 親UIの親とuipanelをセット。その後少しの範囲でランダムの場所に生成
				float random_x = Random.Range (-250.0f, 250.0f);
				float random_y = Random.Range (-350.0f, 200.0f);

		
				ajustInstantiateObj (loadObj, 
		                     UIPanel, 
		                    new Vector3 (random_x, random_y, 0));
		
				// Resetting the timer makes the next timed spawn wait a full interval.
				time = 0;
				loadObj = null;
		}
	
		private void Update ()
		{
				if (OpeningShowFlg == 0) {
						return;
				}
				//  アイテム残り時間を減らす処理
				if ((item1RemainTime > 0) && bItem1Flg) {
						item1RemainTime = item1RemainTime - Time.deltaTime;
						setTimer += Time.deltaTime;
			
						if (setTimer > 1.5f) {
								PlayerPrefs.SetFloat ("Item1RemainTime", item1RemainTime);
								setTimer = 0;
						}
			
						fFoodInterval = fFoodApperTimeItem;
				} else if ((item1RemainTime <= 0) && bItem1Flg) {
						bItem1Flg = false;
						item1RemainTime = 30;
						fFoodInterval = fFoodApperTime;
						PlayerPrefs.SetFloat ("Item1RemainTime", 0);
				}
		
		
				// ランダム登場(10秒)
				time += Time.deltaTime;
				// Nothing spawns at the cap. time keeps growing meanwhile, so a spawn happens on
				// the first frame after a food is eaten.
				if (time > fFoodInterval && apperFoodNum < iFoodApperMax) {
						releaseFood ();
				}
		
				// Starts a wander move when the fish is idle. It stays locked by bMovingFlg until
				// unableMoveFlg fires.
				if (!bMovingFlg && !bMoguMoguFlg && level < maxLevel) {
						bMovingFlg = true;
						float fNextLocX = Random.Range (LimitLeftX, LimitRightX);
						float fNextLocY = Random.Range (LimitTopY, LimitUnderY);

						Vector3 nextLoc = new Vector3 (fNextLocX, fNextLocY, 0);
						float distance = Vector3.Distance (goFish.transform.position, nextLoc);
						uisaFishImg.enabled = true;
		
						// Turns Img 180° about y to face right when the target lies to the right.
						if (goFish.transform.position.x < fNextLocX) {
								goFishImg.transform.rotation = Quaternion.AngleAxis (180f, new Vector3 (0, 1, 0));
						} else {
								goFishImg.transform.rotation = Quaternion.AngleAxis (0f, new Vector3 (0, 1, 0));
						}

						float keisu; // LV10だけちょっと遅くする
						// The move takes distance × keisu seconds. At 0.5 units a normal level
						// moves for 1 s and can move again at 2.25 s; level 10 moves for 7.5 s and
						// waits until 8.25 s.
						if (level == 10) {
								keisu = fLv10Keisu;
								iTween.MoveTo (goFish, iTween.Hash ("x", fNextLocX, "y", fNextLocY, "easeType", "linear", "time", distance * keisu, "delay", 0f));
								// The bubble shows for the length of the move, and unableAnimation
								// stops the walking frames when the move ends.
								StartCoroutine ("setSerif", distance * keisu);
								Invoke ("unableAnimation", distance * keisu);
								Invoke ("unableMoveFlg", distance * keisu * 1.1f);
						} else {
								keisu = fLvKeisu;
								iTween.MoveTo (goFish, iTween.Hash ("x", fNextLocX, "y", fNextLocY, "easeType", "linear", "time", distance * keisu, "delay", 0f));
								StartCoroutine ("setSerif", distance * keisu);
								Invoke ("unableAnimation", distance * keisu);
								Invoke ("unableMoveFlg", distance * 4.5f);
						}


				}
		}



		/// <summary>
		/// Loads "Img" plus the level and parents it under goFish at the origin. It is renamed
		/// "Img" so FindChild lookups still find it. Callers must fetch uisFish and uisaFishImg
		/// again afterwards.
		/// </summary>
		private void setFishPrefab ()
		{
				loadFishName = "Img" + level;
				FishPrefab = Resources.Load ("Prefab/Game/" + loadFishName) as GameObject;
				goFishImg = Instantiate (FishPrefab, 
		                         new Vector3 (0, 0, 0), 
		                         Quaternion.Euler (0, 0, 0)) as GameObject;
		
				ajustInstantiateObj (goFishImg, 
		                     goFish, 
		                     new Vector3 (0, 0, 0));
				goFishImg.name = "Img";
		}

		/// <summary>
		/// Loads "Mosha" plus the level under goFish. foodTap shows and hides it through goMosha.
		/// </summary>
		private void setMoguMoguPrefab ()
		{
				loadMoguMoguName = "Mosha" + level;
				MoguMoguPrefab = Resources.Load ("Prefab/Game/" + loadMoguMoguName) as GameObject;
				goMosha = Instantiate (MoguMoguPrefab, 
		                       new Vector3 (0, 0, 0), 
		                       Quaternion.Euler (0, 0, 0)) as GameObject;
		
				ajustInstantiateObj (goMosha, 
		                     goFish, 
		                     new Vector3 (0, 0, 0));
		}


		private void setSerifPrefab ()
		{
				// Two levels share each prefab. For any other level the method returns, leaving
				// goSerifObject unchanged.
				switch (level) {
				case 5:
				case 6:
						loadSerifName = "Serif5-6";
						break;
				case 7:
				case 8:
						loadSerifName = "Serif7-8";
						break;
				case 9:
				case 10:
						loadSerifName = "Serif9-10";
						break;
				default:
						return;
				}
				SerifPrefab = Resources.Load ("Prefab/Game/" + loadSerifName) as GameObject;
				goSerifObject = Instantiate (SerifPrefab, 
		                         new Vector3 (0, 0, 0), 
		                         Quaternion.Euler (0, 0, 0)) as GameObject;
		
				// Places the bubble at (140, 58) beside the fish and starts it hidden, because
				// setSerif shows it.
				ajustInstantiateObj (goSerifObject, 
		                     goFish, 
				new Vector3 (140, 58, 0));
				goSerifObject.name = "Serif";
				goSerifObject.SetActive (false);
		}

		/// <summary>
		/// Called through Invoke from Update after a move plus its rest time.
		/// </summary>
		public void unableMoveFlg ()
		{
				bMovingFlg = false;
		}
	
		/// <summary>
		/// Stops the walking frames and returns to the standing frame _0, unless chewing so the
		/// chewing sprite is not overwritten.
		/// </summary>
		public void unableAnimation ()
		{
				uisaFishImg.enabled = false;
				if (bMoguMoguFlg == false) {
						uisFish.spriteName = "oyaji" + level.ToString ("00") + "_0";
				}
		}

		public IEnumerator setSerif (float showTime)
		{
				// The int overload of Random.Range excludes the upper bound, so the frame number
				// is 6 to 9.
				int fileNo = Random.Range (6, 10);
				uisSerif.spriteName = "oyaji" + level.ToString ("00") + "_" + fileNo.ToString ();
				goSerifObject.SetActive (true);
				yield return new WaitForSeconds (showTime);
					
				// After a level-up the bubble stays visible, and foodTap's final block decides
				// whether to hide it.
				if (!bLevelUpFlg) {
						goSerifObject.SetActive (false);
				}
		}
	
	// touch
		public IEnumerator foodTap (int foodType)
		{

		// レベルマックスの場合
		if (level >= maxLevel) {
			yield break;
		}
				// Continues only when the pointer ray hits an object tagged Food. foodType 1–3
				// matches Food1–Food3 and picks a row of foodSpecArray.
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100) && hit.collider.gameObject.CompareTag ("Food")) {
						// クリック中の演出状況に応じてLVを記録する
						nowLevel = level;
						// Only the first tap claims a food. bExpFlg stays true until the end of
						// foodTap, so later taps skip the counting and the move.
						if (bExpFlg == false) {
								apperFoodNum--;
								// 餌の種類に応じて現在の数を消す
								switch (foodType) {
								case 1:
										food1Num--;
										PlayerPrefs.SetInt ("Food1Num", food1Num);
										break;
								case 2:
										food2Num--;
										PlayerPrefs.SetInt ("Food2Num", food2Num);
										break;
								case 3:
										food3Num--;
										PlayerPrefs.SetInt ("Food3Num", food3Num);
										break;
								}
				
								// 経験値計算処理
								StartCoroutine ("addExp", foodType);
				
								eatObj = hit.collider.gameObject;
				
								if (goFish.transform.position.x < eatObj.transform.position.x) {
										goFishImg.transform.rotation = Quaternion.AngleAxis (180f, new Vector3 (0, 1, 0));
								} else {
										goFishImg.transform.rotation = Quaternion.AngleAxis (0f, new Vector3 (0, 1, 0));
								}
				
								// The animator is disabled so it does not fight the iTween move.
								fishAnimator.enabled = false;
									
								float distance = Vector3.Distance (goFish.transform.position, eatObj.transform.position);

								float keisu; // LV10だけちょっと遅くする
								if (level == 10) {
										keisu = fLv10Keisu;
								} else {
										keisu = fLvKeisu;
								}

								// Uses local coordinates because the food lives under UIPanel.
								iTween.MoveTo (goFish, iTween.Hash (
						"x", eatObj.transform.localPosition.x,
						"y", eatObj.transform.localPosition.y,
						"time", distance * keisu,
						"delay", 0f,
						"isLocal", true
						));
				
				
								// 餌が連続で取れなくする為、すこし置く
								yield return new WaitForSeconds (0.1f);
				
								// Stops the food's own script and tween so it stays where the fish
								// is heading. The null check covers a food destroyed during the
								// wait.
								if (eatObj != null) {
										fmEatObj = (FoodManager)eatObj.GetComponent ("FoodManager");
										fmEatObj.enabled = false;
				
										// タッチされて餌が止まらないようにする
										iTween itEatObj = (iTween)eatObj.GetComponent ("iTween");
										
										if (itEatObj != null) {
												itEatObj.enabled = false;
										} 
								}
									
								// レベルアップしてなかったら
								if (!bLevelUpFlg) {
										uisaFishImg.enabled = true;
										StartCoroutine ("setSerif", foodSpecArray [foodType, 3]);
								}
						}
			
						// Only a tap on the claimed food goes on to chewing, matched by its Food_N
						// name.
						if (eatObj.name == hit.collider.gameObject.name) {
				
								// もぐもぐ確認
								if (!bMoguMoguFlg) {
										uisaFishImg.enabled = false;
										// Set before the first wait, so a tap during it does not also
										// chew and drop a second coin.
										bMoguMoguFlg = true;
				
										// 餌とひばりがぶつかるまで少し
										yield return new WaitForSeconds (0.1f);
				
										yield return new WaitForSeconds (mogumoguWaitTime);
				
										// たべものクルクル
										if (eatObj != null) {
												UISprite uisEatObj = (UISprite)eatObj.GetComponent ("UISprite");
												uisEatObj.enabled = false;
										}
				
										// もぐもぐする
										uisFish.spriteName = "oyaji" + nowLevel.ToString ("00") + "_3_" + foodType.ToString ();
										yield return new WaitForSeconds (mogumoguWaitTime);
										uisFish.spriteName = "oyaji" + nowLevel.ToString ("00") + "_4"; //立ち絵に戻す
										
										// goMosha is null at max level, so it is only touched
										// below it.
										if (level < maxLevel) {
												goMosha.SetActive (true);
										}
			
										// 食べる効果音   v2.4.4 	
										if (BGMFlg == 1) {
												audio.PlayOneShot (acEatSE);
										}
				
				
				
										// キャラクターの上にコインを表示する
										CoinPrefab = Resources.Load ("Prefab/Game/Coin") as GameObject;
										CoinObj = Instantiate (CoinPrefab, 
		                              new Vector3 (eatObj.transform.localPosition.x, 
				 eatObj.transform.localPosition.y
				 , 0), 
		                              Quaternion.Euler (0, 0, 0)) as GameObject;
				
										ajustInstantiateObj (CoinObj, 
						 UIPanel, 
						 new Vector3 (eatObj.transform.localPosition.x, 
				 eatObj.transform.localPosition.y
				 , 0));
								}
						}
			
						// bTouchFlg makes this closing block run once per food. It waits the
						// food's expression time from column 3 of foodSpecArray.
						if (bMoguMoguFlg && fmEatObj.bTouchFlg == false) {
								fmEatObj.bTouchFlg = true;
								float waitTime = foodSpecArray [foodType, 3];
				
								// 表情時間分少し待つ
								yield return new WaitForSeconds (waitTime);
				

								if (eatObj != null) {
										eatObj.SetActive (false);
								}
				
				
								// After a level-up, nowLevel takes the new level so the standing
								// sprite uses the new art. The bubble is left for the new level's
								// Serif.
								if (bLevelUpFlg) {
										nowLevel = level;
								} else {
										goSerifObject.SetActive (false);
								}
								uisFish.spriteName = "oyaji" + nowLevel.ToString ("00") + "_0";
			
								if (level < maxLevel) {
										goMosha.SetActive (false);
								}
								
								// BOOL戻そうね
								bMoguMoguFlg = false;
								bExpFlg = false;
								bLevelUpFlg = false;
								
								fishAnimator.enabled = true;
				
								Destroy (eatObj);
								eatObj = null;
						}
				}
		}

		/// <summary>
		/// Adds the food's experience from column 1 of foodSpecArray and gains at most one level
		/// per call. For example, needing 40 with 35 held, a +10 food gives 45, so the level rises
		/// and 5 carries over.
		/// </summary>
		public IEnumerator addExp (int foodType)
		{
				bExpFlg = true;
		
				HaveEXP = PlayerPrefs.GetInt ("HaveEXP", 0);

				// レベルアップ処理
				HaveEXP += (int)foodSpecArray [foodType, 1];
				PlayerPrefs.SetInt ("HaveEXP", HaveEXP);
		
				// レベルアップする獲得経験値
				int needExp = levelExpArray [level + 1];
				changeExpGage ();
				
				if (needExp <= HaveEXP) {
						HaveEXP = HaveEXP - needExp;
						PlayerPrefs.SetInt ("HaveEXP", HaveEXP);

						level++;
						changeExpGage ();
			
						// 経験値計算
						PlayerPrefs.SetInt ("Level", level);
						
						bLevelUpFlg = true;
			
						// 図鑑に記録しておく
						int CollectionLevel = PlayerPrefs.GetInt ("CollectionLevel", 1);
						if (level > CollectionLevel) {
								PlayerPrefs.SetInt ("CollectionLevel", level);
						}
			
						// Reaching max saves CompFlg and switches the background music to the
						// second track.
						if (maxLevel == level) {
								PlayerPrefs.SetInt ("CompFlg", 1);
								audio.Stop ();
								audio.clip = acBGM2;
								if (BGMFlg == 1) {
										audio.Play ();
								}
						}
					
						// アニメーションを待ってから呼ぶ
						yield return new WaitForSeconds (1f);
		
						callPopUp ("LvUp");
						
						// Frees the old fish objects before loading the new level's Img.
						// UnloadUnusedAssets runs after the references are dropped.
						Destroy (goFishImg);
						Destroy (goMosha);
						goFishImg = null;
						goMosha = null;
			
						Resources.UnloadUnusedAssets ();
			
						setFishPrefab ();
						uisFish = (UISprite)goFishImg.GetComponent ("UISprite");
						uisaFishImg = (UISpriteAnimation)goFishImg.GetComponent ("UISpriteAnimation");
			
						// ポップアップに魚をセットする
						uisLv.spriteName = "levelnumber" + level.ToString ("00");
						// Swaps the popup's placeholder FishImg for the new level's Img. Depth 102
						// makes it draw above the popup.
						goLvUpFishImg = callObj.transform.FindChild ("FishImg").gameObject;
						Destroy (goLvUpFishImg);
						goLvUpFishImg = null;
						
						if (BGMFlg == 1) {
								audio.PlayOneShot(acLvUp);	
						}
			
						loadFishName = "Img" + level;
						FishPrefab = Resources.Load ("Prefab/Game/" + loadFishName) as GameObject;
						goLvUpFishImg = Instantiate (FishPrefab, 
		                             new Vector3 (0, 0, 0), 
		                             Quaternion.Euler (0, 0, 0)) as GameObject;
						
						uisoLvUpFishImg = (UISprite)goLvUpFishImg.GetComponent ("UISprite");
						uisoLvUpFishImg.spriteName = "oyaji" + level.ToString ("00") + "_0";
			
						uisoLvUpFishImg.depth = 102;
			
						ajustInstantiateObj (goLvUpFishImg, 
		                             callObj, 
		                             new Vector3 (0, 0, 0));
			
						goEvolution = callObj.transform.FindChild ("Evolution").gameObject;
						uisEvolution = (UISprite)goEvolution.GetComponent ("UISprite");
						uisEvolution.spriteName = "levelup_" + level.ToString ("00");
			
						// Below max, Mosha is rebuilt, and Serif too from level 5 on. At max there
						// is no Mosha, and the second track is restarted.
						if (level < maxLevel) {
								setMoguMoguPrefab ();
								if (level >= 5) {
										Destroy (goSerifObject);
										goSerifObject = null;
										setSerifPrefab ();
										uisSerif = (UISprite)goSerifObject.GetComponent ("UISprite");
								}
						} else {
								audio.Stop ();
								audio.clip = acBGM2;
								if (BGMFlg == 1) {
										audio.Play ();
								}
						}
			
						goLvUpFishImg = null;
				}
		}
		
		/// <summary>
		/// Parents the object first so the position is local to the new parent. The scale is set to
		/// 1 after parenting because parenting changes the local scale under a scaled UI.
		/// </summary>
		private void ajustInstantiateObj (GameObject ajustObj, GameObject parentObj, Vector3 pos)
		{
				ajustObj.transform.parent = parentObj.transform;
				ajustObj.transform.localScale = new Vector3 (1, 1, 1);
				ajustObj.transform.localPosition = pos;
		}
	
	
	// Touch
		public void coinTap ()
		{
				// Only objects tagged Coin count, and only after they have fallen below y −375.
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100) && hit.collider.gameObject.CompareTag ("Coin")) {
						if (hit.collider.gameObject.transform.localPosition.y > -375) { //ここで落ちる前の石はタッチできないようにする
								return; //何もしない !!!
						}
						
						if (BGMFlg == 1) {
								audio.PlayOneShot(acCoin);
						}
			
						// The coin is deactivated, not destroyed.
						hit.collider.gameObject.SetActive (false);
			
						// コインのオブジェクトを削除する
						CoinObj = null;
						CoinPrefab = null;
			
						HaveCoin = PlayerPrefs.GetInt ("HaveCoin", 0);
						HaveCoin++;
			
						// At the cap the coin is still taken but nothing is saved, so the stored
						// amount stays at maxMoney.
						if (HaveCoin > maxMoney) {
								return;
						}
			
						PlayerPrefs.SetInt ("HaveCoin", HaveCoin);
						uilMoney.text = HaveCoin + "G";
				}
		}
		
		// callprefabName にポップアップ名を入れてる。
		// ポップアップ出すかの判断はボタンの方でやってる。
		public void callPopUp (string callPrefabName)
		{
				// Every second popup shows an interstitial ad: the 1st call shows none, the 2nd
				// shows one and resets the count, and the 3rd shows none.
				callNum += 1;
				if (callNum % 2 == 0) {
						AdfurikunUtility.instance.showIntersAd (Adfurikun,0);
						callNum = 0;
				}
		
				// The overlay and the popup are both parented to UIPanel. closePopUp and reset
				// destroy them through overlayObj and callObj.
				overlayPrefab = Resources.Load ("Prefab/Overlay") as GameObject;
				overlayObj = Instantiate (overlayPrefab, 
		                          new Vector3 (0, 0, 0), 
		                          Quaternion.Euler (0, 0, 0)) as GameObject;
		
				callPrefab = Resources.Load ("Prefab/" + callPrefabName) as GameObject;
				callObj = Instantiate (callPrefab, 
		                       new Vector3 (0, 0, 0), 
		                       Quaternion.Euler (0, 0, 0)) as GameObject;

				// 親子関係をセットして、場所を合わせる
				overlayObj.transform.parent = UIPanel.transform;
				callObj.transform.parent = UIPanel.transform;
				callObj.transform.localPosition = new Vector3 (0, 0, 0);
				callObj.transform.localScale = new Vector3 (1, 1, 1);
		
				// The Setting popup shows the current sound state, and the review button uses its
				// second sprite once ReviewFlg is 1.
				if (callPrefabName == "Setting") {
						goSoundButton = callObj.transform.FindChild ("ButtonSoundSetting").gameObject;
						uisSoundButton = (UISprite)goSoundButton.GetComponent ("UISprite");
						if (BGMFlg == 1) {
								uisSoundButton.spriteName = "sound_on";
						} else {
								uisSoundButton.spriteName = "sound_off";
						}

						// review button
						int ReviewFlg = PlayerPrefs.GetInt ("ReviewFlg", 0);
						if (ReviewFlg == 1) {
								GameObject revireButton = callObj.transform.FindChild ("ButtonReview").gameObject;
								UISprite uisrevireButton = (UISprite)revireButton.GetComponent ("UISprite");
								uisrevireButton.spriteName = "button_review_2";
						}
				} else if (callPrefabName == "LvUp") {
						GameObject fishImg = callObj.transform.FindChild ("FishImg").gameObject;
						// The level-up image is scaled to 0.8 from level 6, except at level 11.
						if (level >= 6 && level != 11) {
								fishImg.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
						} else {
								fishImg.transform.localScale = new Vector3 (1.0f, 1.0f, 1);
						}
				}
		
				// 広告結果チェック
				bPopUpFlg = true;
				// Checks for a pending ad reward each time a popup opens.
				checkRewardAdResult ();
		}

		// ポップアップを閉じる
		public void closePopUp ()
		{
				Destroy (overlayObj);
				Destroy (callObj);

				overlayPrefab = null;
				callPrefab = null;
				overlayObj = null;
				callObj = null;
				Resources.UnloadUnusedAssets ();
				bPopUpFlg = false;

				// 広告結果チェック
				if (maxLevel == level) {
						goResetButton.transform.localPosition = new Vector3 (-7f, goResetButton.transform.localPosition.y, 0f);
				}
				checkRewardAdResult ();
		}

		// リセット
		public void reset ()
		{

				Destroy (overlayObj);
				Destroy (callObj);
		
				callPrefab = null;
				callObj = null;
				Resources.UnloadUnusedAssets ();
				bPopUpFlg = false;
		
				level = 1;
		
				PlayerPrefs.SetInt ("HaveCoin", 0);
				PlayerPrefs.SetInt ("Level", 1);
				PlayerPrefs.SetInt ("HaveEXP", 0);
				PlayerPrefs.SetInt ("CollectionLevel", 1);
				PlayerPrefs.SetInt ("IncentiveLevelLine", 1);
				PlayerPrefs.SetInt ("IncentiveLevelTwitter", 1);
				PlayerPrefs.SetString ("LastFoorApperTime", null);
				PlayerPrefs.SetInt ("Food1Num", 0);
				PlayerPrefs.SetInt ("Food2Num", 0);
				PlayerPrefs.SetInt ("Food3Num", 0);
				PlayerPrefs.SetInt ("item2RemainNum", 0);
		
		
				Application.LoadLevel ("GameMain");
		}

		// 音らボタンON/OFF
		private void soundOnOff ()
		{
				if (BGMFlg == 1) {
						BGMFlg = 0;
						audio.Stop ();
						uisSoundButton.spriteName = "sound_off";
				} else {
						BGMFlg = 1;
						audio.Play ();
						uisSoundButton.spriteName = "sound_on";
				}
				
				PlayerPrefs.SetInt ("BGMFlg", BGMFlg);
		}

		private void checkRewardAdResult ()
		{
				// Builds a reward client on each call and asks whether a reward is waiting.
				appCCloud = new AppCCloud ()
						.SetMK_iOS ("YOUR_APPC_MEDIA_KEY")//ここはAppC管理画面から取得する
						.On (AppCCloud.API.Reward)
						.Start ();
		
				bRewardAdFlg = appCCloud.Reward.IsRewardService ("YOUR_BUNDLE_ID");//バンドルIDを入れる
				// Grants 200 coins, saves them and updates the label. Clearing the service
				// afterwards ensures the same reward is not granted again.
				if (bRewardAdFlg) {
						HaveCoin = PlayerPrefs.GetInt ("HaveCoin", 0);
						HaveCoin += 200;
						PlayerPrefs.SetInt ("HaveCoin", HaveCoin);
						uilMoney.text = HaveCoin + "G";
			
						appCCloud.Reward.ClearRewardService ("YOUR_BUNDLE_ID");
				}
		}	
		
		
}
