using UnityEngine;

public class ImobileIconFalse : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
		// Hides ad icon view 1 whenever an object carrying this starts.
		ImobileIconController.setIconViewEnabled(1,false);
	
	}
}
