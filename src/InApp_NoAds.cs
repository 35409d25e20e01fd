using UnityEngine;

/// <summary>
/// 
/// No-ads purchase: asks the store for the no-ads product...
/// 
/// </summary>
public class InApp_NoAds : MonoBehaviour {
	public const string NoAdsProductId = "no_ads";
	public static InApp_NoAds instance;
	void Awake () {
		instance = this;
	}

	public void NoAds () {
		AppStore.Buy (NoAdsProductId, OnPurchase);
	}

	void OnPurchase (bool bought) {
		// GoogleAds and NoAdsScript read this flag, so ads stop once it is 1.
		if (bought) {
			PlayerPrefs.SetInt ("AppleShooterNoAds", 1);
		}
	}
}
