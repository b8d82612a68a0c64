using UnityEngine;

public class BrowserController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowAds(){
		// Always passes true to the ad manager.
		NAdManager.Instance.ShowAds(true);
	}
}
