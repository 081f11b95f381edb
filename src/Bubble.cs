/*
 * Drifts a background bubble upward forever: an iTween move to local y 625 that is linear and
 * lasts speed seconds, started after a random delay of up to 2.5 s from a random x between -255
 * and 254.
 */
using UnityEngine;

//背景の気泡を作るスクリプト
public class Bubble : MonoBehaviour {
	private float startPos;
	private float delayTime;
	private float speed=5.0f;
	//初期化
	private void Awake (){
		startPos= Random.Range(-255,255);
		transform.localPosition = new Vector3(startPos, transform.localPosition.y, 0);
		delayTime = Random.Range(0.0f,2.5f);
		iTween.MoveTo(gameObject, iTween.Hash("y", 625, "time", speed, "isLocal", true, "easeType", "linear","delay",delayTime));
	}
	
	//----------------------------------
	//端まで行ったら位置を初期化
	private void Update (){
		// The tween stops at 625, so being past 624 means the rise is over; the bubble jumps back
		// to y -582 and rises again.
		if(transform.localPosition.y>624){
			startPos= Random.Range(-255,255);
			transform.localPosition = new Vector3(startPos, -582, 0);
			delayTime = Random.Range(0.0f,2.5f);
			//もう一度気泡を上昇
			iTween.MoveTo(gameObject, iTween.Hash("y", 625, "time", speed, "isLocal", true, "easeType", "linear","delay",delayTime));
		}
	}
}
