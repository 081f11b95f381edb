/*
 * Builds an icon ad view in Awake, then Start waits one second and asks AdfurikunUtility.instance
 * for an interstitial with the Adfurikun object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour
{
	public GameObject Adfurikun;

	private const int IMobilePublisherId = 0;
	private const int IMobileMediaId = 0;
	private const int IMobileSpotId = 0;

	void  Awake()
	{
		int x = 320;
		iMobileIconParams_Android param = new iMobileIconParams_Android();
		param.iconNumber = 5;
		int height = iMobile.createIMobileAdIconView_Android(IMobilePublisherId, IMobileMediaId, IMobileSpotId, 0, x, 50, param);
	}
	
	IEnumerator  Start()
	{
		// Start runs as a coroutine, so this wait delays only the interstitial request and not
		// other startup.
		yield return new WaitForSeconds(1.0f);
		AdfurikunUtility.instance.showIntersAd(Adfurikun, 0);
	}
}
