/*
 * Swaps between the main menu and a more-games panel when Escape is released, and handles that
 * panel's two buttons.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	public GameObject moreGames;
	public GameObject BlackBackground;
	public GameObject MenuScreen;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (MenuScreen.activeInHierarchy == true) {
				moreGames.SetActive (true);
				MenuScreen.SetActive (false);
				BlackBackground.SetActive (true);
			} else if (moreGames.activeInHierarchy == true) {
				moreGames.SetActive (false);
				MenuScreen.SetActive (true);
				BlackBackground.SetActive (false);
			}
		}
	}
	
	void OnMouseUpAsButton()
	{
		if (this.gameObject.name == "MoreGamesClose") {
			// Close ends the app at once by killing the running process.
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		} else if (this.gameObject.name == "MoreGamesOk") {
			// Ok hands off to the GoogleAds singleton, which shows the Chartboost more-apps view.
			GoogleAds.instance.MoreGames ();
		}
	}
}
