// Stand-in for the EasyGoogleMobileAds plug-in: no network; it prints what the ads would do and
// counts the interstitials shown.
using System;

public static class EasyGoogleMobileAds {
	static InterstitialManager manager = new InterstitialManager();
	
	public static InterstitialManager GetInterstitialManager () { return manager; }
}

public class InterstitialManager {
	public int shown;
	bool testMode, prepared;
	
	public void SetTestDevices (bool testMode, string[] deviceIDs) { this.testMode = testMode; }
	
	public void PrepareInterstitial (string adUnitID) {
		prepared = true;
		Console.WriteLine("ad: interstitial prepared" + (testMode ? " in test mode" : ""));
	}
	
	// shows only once one has been prepared
	public void ShowInterstitial () {
		if (!prepared) return;
		shown++;
		Console.WriteLine("ad: interstitial shown");
	}
}
