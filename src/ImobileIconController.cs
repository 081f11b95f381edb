/*
 * Static wrappers that call an Android Java plugin class through Unity's AndroidJavaClass bridge,
 * passing the current Unity activity with each call. createAdIcon lays out an icon ad view, and
 * setIconViewEnabled shows or hides one by its view id.
 */
using UnityEngine;

public class ImobileIconController : MonoBehaviour {

	//広告サービスのID
	private const int PublisherId = 0; //YOUR_PUBLISHER_ID
	private const int MediaId = 0; //YOUR_MEDIA_ID

	//インライン広告表示メソッド
	public static void createAdIcon(int adIconViewId,int iconNumber,int adLayoutWidth,int marginTop,int marginLeft,int marginRight,int iconSize,int iconSpace,bool titleEnable) {
		AndroidJavaClass jc = new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass jcp = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jcp.GetStatic<AndroidJavaObject> ("currentActivity");
		// The publisher and media ids are placed ahead of the caller's layout arguments, in the
		// order the Java method takes them.
		jc.CallStatic("createAdIcon", activity,PublisherId,MediaId,adIconViewId,iconNumber,adLayoutWidth,marginTop,marginLeft,marginRight,iconSize,iconSpace,titleEnable,false);
	}
	
	//インライン広告制御メソッド
	public static void setIconViewEnabled(int viewId,bool enable) {
		AndroidJavaClass jc = new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass jcp = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jcp.GetStatic<AndroidJavaObject> ("currentActivity");
		jc.CallStatic("enableAdIcon",activity,viewId,enable);
	}
}
