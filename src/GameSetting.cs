/*
 * Base class holding shared game constants and tables; Shop and ItemAndShop inherit it and read
 * the item prices defined here. setFoodSpec and setLevelExpArray fill their arrays only when
 * called, so both arrays stay null until a subclass calls them.
 */
using UnityEngine;

//ゲームの設定を初期化したり、ゲーム内で使われる変数を保持したりするスクリプト
public class GameSetting : MonoBehaviour {
	//ゲーム内アイテムの個数
	protected int NomalItemNum;
	protected int HighItemNum;
	
	//Shopの商品の値段と魚が落としてくれるお金の額
	protected int level;
	protected float[,] foodSpecArray;
	 
	//レベルアップに必要な経験値
	protected int[] levelExpArray;
	
	//魚の数
	protected int food1Num;
	protected int food2Num;
	protected int food3Num;
	
	//魚が出現する最大数
	protected int iFoodApperMax=30;
	//餌の持続時間
	protected float fFoodLiveTime=3.0f;
	
	//通常魚が出現する時間間隔
	protected float fFoodApperTime=9.0f;
	//餌のアイテムが使われた時の魚出現間隔
	protected float fFoodApperTimeItem=2.0f;
	//レアな魚の出現率
	protected float fRareFoodApperRate=5.0f;
	//超レアな魚の出現率
	protected float fSRareFoodApperRate=2.0f;
	//入れ食いの時のレアな魚の出現率
	protected float fItemRareFoodApperRate=100.0f;
	//入れ食いの時の超レアな魚の出現率
	protected float fItemSRareFoodApperRate=40.0f;
	
	//レベルの最大値
	protected int maxLevel=11;
	//お金の所持最大数
	protected int maxMoney=99999;
	
	protected float nomalItemTime=10.0f;
	protected float nomalItemEffect=3.0f;
	protected int nomalItemPrice=200;
	protected int highItemEffect=20;
	protected int highItemPrice=500;
	
	//----初期化----------------------------------------------
	private void Awake(){
	}
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	//魚が落としてくれるえさのお金と落とすお金の設定
	protected void setFoodSpec(){
		// Only rows 1 to 3 are filled, so row 0 stays all zero. Column 1 is the money dropped (3,
		// 4 or 6) and column 3 is the appearance count.
		foodSpecArray=new float[4,4];
		//価値1の餌は落とすお金が3
		foodSpecArray[1,0]=1;
		foodSpecArray[1,1]=3;
		foodSpecArray[1,2]=180;
		foodSpecArray[1,3]=1;//出現数
		//価値2の餌は落とすお金が４
		foodSpecArray[2,0]=2;
		foodSpecArray[2,1]=4;
		foodSpecArray[2,2]=180;
		foodSpecArray[2,3]=2;//出現数
		//価値3の餌は落とすお金が6
		foodSpecArray[3,0]=3;
		foodSpecArray[3,1]=6;
		foodSpecArray[3,2]=180;
		foodSpecArray[3,3]=3;//出現数
	}
	
	//レベルアップに必要な経験値の値段
	protected void setLevelExpArray(){
		// Twelve entries, so a level from 1 to maxLevel 11 indexes the array directly; index 0 is
		// unused and level 1 needs 0 experience.
		levelExpArray=new int[12];
		levelExpArray[1]=0;
		levelExpArray[2]=100;
		levelExpArray[3]=300;
		levelExpArray[4]=500;
		levelExpArray[5]=800;
		levelExpArray[6]=1100;
		levelExpArray[7]=1500;
		levelExpArray[8]=1900;
		levelExpArray[9]=2400;
		levelExpArray[10]=2900;
		levelExpArray[11]=3500;
	}
}
