using UnityEngine;

/// <summary>
/// Sets test devices before preparing, then caches the interstitial that ballMechanics.showResset
/// shows every few rounds.
/// </summary>
public class interstitialAdMob : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		//Set a list of test Device IDs with the following method call
        string[] deviceIDs = new string[] {"YOUR_TEST_DEVICE_ID"};
        
        //call the method below with "true" before any interstitials are prepared to enable test mode
        EasyGoogleMobileAds.GetInterstitialManager().SetTestDevices(true, deviceIDs);
		
		//Call this method to cache an Interstitial ad before showing one - pass in your interstitial ad unit ID
		EasyGoogleMobileAds.GetInterstitialManager().PrepareInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
