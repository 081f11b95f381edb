/*
 * Plays an opening slideshow. Every three seconds Update advances pageNo and starts setImg, which
 * fades the current image out over 0.5 s, swaps in the next one and fades it in. After the fourth
 * image it saves OpeningShowFlg as 1, destroys itself and loads GameMain.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour {
	private float time;
	private int pageNo = 1;
	public GameObject Img1,Img2,Img3,Img4;
	
	//---------------------------------------
	private void Start (){
		
	}
	private void Update (){
		time += Time.deltaTime;
		if(time>3.0f){
			time = 0.0f;
			pageNo++;
			StartCoroutine("setImg");
		}
	}
	
	//---------------------------------------
	private IEnumerator setImg(){
		if(pageNo == 2){
			TweenAlpha.Begin(Img1,0.5f,0.0f);
			yield return new WaitForSeconds(0.5f);
			Img1.SetActive(false);
			Img2.SetActive(true);
			TweenAlpha.Begin(Img2,0.5f,1.0f);
		}else if(pageNo == 3){
			TweenAlpha.Begin(Img2,0.5f,0.0f);
			yield return new WaitForSeconds(0.5f);
			Img2.SetActive(false);
			Img3.SetActive(true);
			TweenAlpha.Begin(Img3,0.5f,1.0f);
		}else if(pageNo == 4){
			TweenAlpha.Begin(Img3,0.5f,0.0f);
			yield return new WaitForSeconds(0.5f);
			Img3.SetActive(false);
			Img4.SetActive(true);
			TweenAlpha.Begin(Img4,0.5f,1.0f);
		}else if(pageNo > 4){
			PlayerPrefs.SetInt("OpeningShowFlg",1);
			Img1=Img2=Img3=Img4 = null;
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("GameMain");
		}
	}
}
