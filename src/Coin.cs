/*
 * Animates a spawned coin. After one second it tweens sideways at a fixed Y of -425 toward a
 * random X on the other side of the screen centre. It stops its sprite animation and tween after
 * 4.5 to 7.5 seconds and destroys itself at 12 seconds.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour
{
	private UISpriteAnimation UisaCoin;

	private TweenPosition TPCoin;
	private float moveRangeFrom;
	private float moveRangeTo;
	private float YPos = -425f;
	
	// Use this for initialization
	void Awake()
	{

	}
	
	// Use this for initialization
	IEnumerator Start()
	{
		UisaCoin = (UISpriteAnimation)gameObject.GetComponent("UISpriteAnimation");
		TPCoin = (TweenPosition)gameObject.GetComponent("TweenPosition");
		
		yield return new WaitForSeconds (1.0f);
		// 右側に出現したコインか、左側に出現したコインか調べる。
		if (transform.position.x < 0)
		{
			// 左にあるコインなら右の方に動く
			moveRangeFrom = Random.Range(100, 130);
			// Float Random.Range returns values between the two bounds even when the first is
			// larger, as in the -150 to -210 call below.
			moveRangeTo = Random.Range (150, 230);
		}
		else
		{
			// 右にあるコインなら左の方に動く
			moveRangeFrom = Random.Range(-100, -130);
			moveRangeTo = Random.Range(-150f, -210f);
		}
		// The tween starts from localPosition while the side test above uses world position.
		TPCoin.from = new Vector3(transform.localPosition.x, YPos, 0);
		TPCoin.to = new Vector3(moveRangeTo, YPos, 0);
		TPCoin.enabled = true;
		
		// Both Invokes share one endTime so the animation and movement stop together, well before
		// the 12-second Destroy.
		float endTime = Random.Range(4.5f, 7.5f);

		Invoke ("offCoinAnimation", endTime);
		Invoke ("offCoinTween", endTime);
		Destroy(gameObject, 12.0f);
		Resources.UnloadUnusedAssets ();
	}
	
	void setCoinAnimation()
	{
		// OnSpriteAnimation を有効にする
		UisaCoin.enabled = true;
	}
	
	void offCoinAnimation()
	{
		// OnSpriteAnimation を無効にする
		UisaCoin.enabled = false;
	}
	
	void setCoinween()
	{
		// TweenPosition を有効にする
		TPCoin.enabled = true;
	}
	
	void offCoinTween()
	{
		// TweenPosition を無効にする
		TPCoin.enabled = false;
	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
}
