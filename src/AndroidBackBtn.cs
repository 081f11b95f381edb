using UnityEngine;

public class AndroidBackBtn : MonoBehaviour
{
	public GameObject Adfurikun;

	// Use this for initialization
	void  Awake()
	{
	}
	
	// Update is called once per frame
	void  Update()
	{
		bool back = Input.GetKey(KeyCode.Home);
		
		// GetKey is true on every frame the key is held, so holding a key requests an interstitial
		// each frame.
		if (back || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
		{
			AdfurikunUtility.instance.showIntersAd(Adfurikun, 0);
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		}
	}

	void OnApplicationQuit()
	{
	}
}
