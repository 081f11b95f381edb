/*
 * Makes its object wander. Whenever no move is running, it picks a random world point inside the
 * Limit bounds, turns left or right toward it, and starts a linear iTween move whose time grows
 * with distance. The busy flag is cleared by an Invoke after distance × 5 seconds, which is longer
 * than the distance × 4.5 move, so each leg ends before the next one starts.
 */
using UnityEngine;

public class FoodManager : MonoBehaviour
{
	private bool bMovingFlg;		// 今移動しているかどうかのフラグ

	public bool bTouchFlg;			// 食べ物が使われたかどうかのフラグ
	
	// 画面の X 座標の最大値と最小値
	public float LimitLeftX = -0.5f;
	public float LimitRightX = 0.5f;
	// 画面の Y 座標の最大値と最小値
	public float LimitTopY = 0.3f;
	public float LimitUnderY = -0.6f;
	
	void Awake()
	{

	}

	// Use this for initialization
	void  Start()
	{

	}
	
	// 移動フラグを折る
	public void unableMoveFlg()
	{
		bMovingFlg = false;
	}
	
	// Update is called once per frame
	void  Update()
	{
		if (!bMovingFlg)		// 移動中でないなら
		{
			bMovingFlg = true;	// 移動中フラグの設定
			
			// 移動先の座標を指定
			float thisLimitLeftX = LimitLeftX ;
			float thisLimitRightX = LimitRightX ;
			float thisLimitTopY = LimitTopY ;
			float thisLimitUnderY = LimitUnderY ;
			
			float GoToX = Random.Range(thisLimitLeftX, thisLimitRightX);
			float GoToY = Random.Range(thisLimitTopY, thisLimitUnderY);
			Vector3 pos = new Vector3(GoToX, GoToY, 0);
			
			// これから移動する場所までの距離を計算
			float distance = Vector3.Distance(transform.position, pos);
			
			// 目的の地点の方に回転させる
			if (transform.position.x < GoToX)
			{
				transform.rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));
			}
			else
			{
				transform.rotation = Quaternion.AngleAxis(0, new Vector3(0, 1, 0));
			}
			
			// 目的地になめらかに移動させる。「time」は値が高いほどゆっくりになる。
			iTween.MoveTo(gameObject, iTween.Hash("x", GoToX, "y", GoToY, "easeType", "linear", "time", distance * 4.5f, "delay", 0.0f));
			// Example: a distance of 0.2 moves for 0.9 seconds, and the next leg may start after
			// 1.0 second.
			Invoke("unableMoveFlg", distance * 5f);
		}
	}
}
