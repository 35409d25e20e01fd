using UnityEngine;

public class NoAdsScript : MonoBehaviour {
	public GameObject NoAds;
	// Use this for initialization
	void Start () {
		// The no-ads button is hidden once the purchase flag is 1.
		if (PlayerPrefs.GetInt ("AppleShooterNoAds") == 1) {
            NoAds.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}	private void OnMouseUpAsButton()
	{
		// The GameObject name picks the action, so the button names must match these strings.
		if (this.gameObject.name == "NoAds") {
			InApp_NoAds.instance.NoAds();
		}
		if (this.gameObject.name == "GameOverMoreGames") {
			GoogleAds.instance.MoreGames ();
		}
	}
}
