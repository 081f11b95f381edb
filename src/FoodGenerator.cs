/*
 * Spawns food prefabs under UIPanel using settings inherited from GameSetting. A spawn happens
 * once more than fFoodApperTime seconds have built up, up to iFoodApperMax in total. Each spawn
 * uses one roll from 0 to 100 to pick a rarity, loads the prefab from Resources, names it Food_
 * plus a running count and places it at a random local position.
 */
using UnityEngine;

public class FoodGenerator : GameSetting
{
	public GameObject UIPanel;		// 食べ物の親になるゲームオブジェクト
	private GameObject FoodPrefab;	// プレハブの食べ物のゲームオブジェクト
	private GameObject loadObj;
	private string loadObjName;
	private float time = 0;			// 食べ物が出現するまでの時間管理
	private int apperFoodNum = 0;	// 出現した食べ物の数をカウント（食べ物の作ったゲームオブジェクトの名前用）
	private bool bItem1Flg;
	private bool bItem2Flg;

	private float item1RemainTime = 30f;	// 自動効果のReminainTimeの格納用
	private int item2RemainNum = 20;		// 自動効果のReminainNumの格納用
	
	// Use this for initialization
	void  Start()
	{
	}
	
	// Update is called once per frame
	void  Update()
	{
		time += Time.deltaTime;		// 食べ物出現時間の加算
		
		if (time > fFoodApperTime && apperFoodNum < iFoodApperMax)		// 出現時間と食べ物の出現最大数を超えたら
		{
			float foodType = Random.Range(0f, 100f);
			// The thresholds are cumulative. For example, with rates of 5 and 20 a roll of 12
			// gives Food2, so the middle tier's chance is the difference, 15 percent.
			if (foodType <= fSRareFoodApperRate)
			{
				loadObjName = "Food3";
			}
			else if (foodType <= fRareFoodApperRate)
			{
				loadObjName = "Food2";
			}
			else
			{
				loadObjName = "Food1";
			}
			FoodPrefab = Resources.Load("Prefab/Game/" + loadObjName) as GameObject;		// プレハブから作成する食べ物を指定
			loadObj = Instantiate(FoodPrefab, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;	// 食べ物を作成
			loadObj.name = "Food_" + apperFoodNum;		// 作成した食べ物の名称を「Food_」＋（apperFoodNum）と設定
			
			
			
			float xPos = Random.Range(-250f, 250f);	// 作成した食べ物の X 座標を決める
			float yPos = Random.Range(-350f, 200);	
			// The parent is set before scale and position, so both are applied in UIPanel's local
			// space.
			loadObj.transform.parent = UIPanel.transform;
			loadObj.transform.localScale = new Vector3(1f, 1f, 1f);
			loadObj.transform.localPosition = new Vector3(xPos, yPos, 0);	// 作成した食べ物を上で決めた座標に移動
			time = 0;			// 食べ物生成時間をリセット
			apperFoodNum++;		// 食べ物の出現数をカウントアップ
			loadObj = null;
		}
	}
}
