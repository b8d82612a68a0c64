using UnityEngine;

public class ShowAds : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// Meant for a UI event; passes true to the ad manager.
    /// </summary>
    public void ShowAdsInter() {
        NAdManager.Instance.ShowAds(true);
    }
    // Update is called once per frame
    void Update() {

    }
}
