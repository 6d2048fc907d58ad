using UnityEngine;

/// <summary>
/// Keeps one ad object alive across scene loads; the banner is created, and a first interstitial
/// requested, once per app run.
/// </summary>
public class AdsGameObject : MonoBehaviour
{
	static AdsGameObject instance;

	bool interstitalRequested;
	bool adMobTurn;
	bool chartBoostInterstitialsEnabled = true;

	string adUnitIDBanner = "ca-app-pub-0000000000000000/0000000000";
	string adUnitIDInterstitial = "ca-app-pub-0000000000000000/1111111111";

	void Awake()
	{
		// A second copy arriving with a later scene destroys itself, so the banner is never
		// created twice.
		if (instance)
			Destroy(gameObject);
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	// Called when an interstitial ad is failed to load
	void didFailToLoadInterstitialEvent(string location)
	{
		chartBoostInterstitialsEnabled = false;
	}

	void Start()
	{
		CreateAdMobAd();
		RequestInterstital();
	}

	public void BannerVisible(bool visible)
	{
		if (visible)
			AdMobAndroid.hideBanner(false);
		else
			AdMobAndroid.hideBanner(true);
	}

	public void ShowInterstital()
	{
		// Shows only an ad this object asked for and the plugin reports ready; clearing the flag
		// lets the next request through.
		if(interstitalRequested && AdMobAndroid.isInterstitalReady())
		{
			AdMobAndroid.displayInterstital();
			interstitalRequested = false;
		}
	}

	private void CreateAdMobAd()
	{
		AdMobAndroid.createBanner(adUnitIDBanner, AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
	}

	public void RequestInterstital()
	{
		// Guards against requesting again while an earlier request is still pending.
		if (interstitalRequested)
			return;
		interstitalRequested = true;
		AdMobAndroid.requestInterstital(adUnitIDInterstitial);
	}


}
