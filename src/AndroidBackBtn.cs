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
		bool back = Input.GetKeyDown(KeyCode.Home);
		
		// GetKeyDown is true only in the frame a key goes down, so a held key requests one
		// interstitial.
		if (back || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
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
