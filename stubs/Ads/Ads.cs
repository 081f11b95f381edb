// Stand-ins for the ad SDKs (Adfurikun interstitials, i-mobile icon ads, AppC Cloud rewards). Ad
// services are not rebuilt: each call prints what the service would show. AppC Cloud has no
// pending reward unless a test's own call adds one to AppCCloud.pendingRewards.
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility
{
	public static readonly AdfurikunUtility instance = new AdfurikunUtility ();

	public void showIntersAd (GameObject adfurikun, int index) => Debug.Log ("[ad] interstitial " + index + " shown");
}

public class iMobileIconParams_Android
{
	public int iconNumber;
}

public static class iMobile
{
	// Returns the strip's height, which has no size here.
	public static int createIMobileAdIconView_Android (int publisherId, int mediaId, int spotId, int viewId, int left, int top, iMobileIconParams_Android iconParams)
	{
		Debug.Log ("[ad] icon strip of " + iconParams.iconNumber + " icons at " + left + ", " + top);
		return 0;
	}
}

public class AppCCloud
{
	[System.Flags]
	public enum API { Reward = 1, CrossPromotion = 2 }

	// Test only: the services whose reward is pending.
	public static readonly HashSet<string> pendingRewards = new HashSet<string> ();

	public readonly RewardService Reward = new RewardService ();

	public AppCCloud SetMK_iOS (string mediaKey) => this;

	public AppCCloud On (API api) => this;

	public AppCCloud Start () => this;

	public class RewardService
	{
		public bool IsRewardService (string serviceId) => pendingRewards.Contains (serviceId);

		public void ClearRewardService (string serviceId) => pendingRewards.Remove (serviceId);

		public void OpenRewardServiceView (string serviceId) => Debug.Log ("[ad] reward video list opens");
	}
}
