using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class GoogleAds : MonoBehaviour {

    private const string AD_UNIT_ID = ""; 
	private const string INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	
	public static GoogleAds instance;
	
	bool heyzapInterstitialHandled;

	InterstitialAd interstitial;
	void Awake(){
		instance = this;
		// No ad network is started once the no-ads flag is 1.
		if (PlayerPrefs.GetInt ("AppleShooterNoAds") != 1) {
			RequestInterstitial (); 
			ChartboostSDK.Chartboost.cacheMoreApps (ChartboostSDK.CBLocation.Startup);
			Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", 0);
			Heyzap.HZInterstitialAd.Fetch ();
		}
	}

	void Update() {
		// The flag lets the Heyzap interstitial fire at most once per component. It is set even when
		// the ad is skipped, so a restart with GameOverPlay 1 shows no ad for this scene load.
		if (Heyzap.HZInterstitialAd.IsAvailable () && heyzapInterstitialHandled == false &&  PlayerPrefs.GetInt ("AppleShooterNoAds") != 1) {
			heyzapInterstitialHandled = true;			
			if (PlayerPrefs.GetInt ("GameOverPlay") == 0)
			{
				Heyzap.HZInterstitialAd.Show();
			}
		}
	}

	public void MoreGames()
	{
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Startup);
	}
	
	public void admobInterstitial(){
		// The ad shows only when it is loaded. Otherwise nothing happens and no new request is
		// made.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
	
	//*../To Show Google Interstitial..*//
	public void RequestInterstitial()
	{
		// Create an interstitial.
		interstitial = new InterstitialAd (INTERSTITIAL_ID);
		
		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		
		// Load an interstitial ad.
		interstitial.LoadAd (createAdRequest ());
	}
	
	public AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
	}
	
	public  void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}
	
	public  void HandleInterstitialOpened(object sender, EventArgs args)
	{
	}
	public  void HandleInterstitialClosed(object sender, EventArgs args)
	{
		// A shown interstitial cannot be shown again, so a fresh one is requested and loaded for
		// the next time. The shown one is released first.
		interstitial.Destroy ();
		RequestInterstitial ();
	}
	public  void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
	}
	
}
