// Stand-in for the game's ad wrapper (ads are not rebuilt): it prints what it is asked to do.
using System;

public class GoogleMobileAdsScript {
	public static GoogleMobileAdsScript Instance = new GoogleMobileAdsScript ();

	public void RequestInterstitial () {
		Console.WriteLine ("ad: interstitial requested");
	}
	public void ShowInterstitial () {
		Console.WriteLine ("ad: interstitial shown");
	}
}
