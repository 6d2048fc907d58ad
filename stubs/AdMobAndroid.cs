// Stand-in for the AdMob Android ad plugin, not the ad service: there are no ads here. It prints
// what the plugin would do. A requested interstitial is ready at once; one that was shown is not.
using System;

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	TopCenter
}

public static class AdMobAndroid
{
	static bool interstitialReady;

	public static void createBanner(string adUnitID, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Console.WriteLine("ad: banner created");
	}

	public static void hideBanner(bool hide)
	{
		Console.WriteLine(hide ? "ad: banner hidden" : "ad: banner shown");
	}

	public static void requestInterstital(string adUnitID)
	{
		interstitialReady = true;
		Console.WriteLine("ad: interstitial requested");
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		interstitialReady = false;
		Console.WriteLine("ad: interstitial shown");
	}
}
