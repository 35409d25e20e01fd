/*
 * Shows either the main menu or live play when the scene loads, and handles the Play and game-over
 * buttons. The button's object name picks which action runs. Start reads the GameOverPlay pref,
 * which the restart buttons write before reloading the scene. When that pref is 1, Start skips the
 * menu and starts play at once. Otherwise, if the menu is showing, it hides the score, lives and
 * pause button and turns off the projectile's colliders. Update keeps the pause button hidden
 * while the game-over panel is up.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GameObject MenuScreen;			//Play Menu..
	public GameObject GameOver;				//GameOver Menu..
	public GameObject BlackBackground;		//Black Background..
	public GameObject Projectile;			//Projectile..
	public GameObject Score;				//Score..
	public GameObject FirstLife;			//FirstLife..
	public GameObject SecondLife;			//SecondLife..
	public GameObject ThirdLife;			//ThirdLife..
	public GameObject PauseButton;			//Pause Button..
	public static bool isPauseGame;
	public static bool isMuteGame;
	// Use this for initialization
	void Start () {
		// GameOverPlay is kept in PlayerPrefs across the reload, so it stays 1 until a Home button
		// writes 0.
		if (PlayerPrefs.GetInt ("GameOverPlay") == 1) {
			MenuScreen.SetActive (false);
			Score.SetActive (true);
			FirstLife.SetActive (true);
			SecondLife.SetActive (true);
			ThirdLife.SetActive (true);
			// Setting these through the DataManager properties also redraws the score text and the
			// three life sprites.
			DataManager.CurrentScore = 0;
			DataManager.NumberOfLifes = 3;
			Projectile.GetComponent<CircleCollider2D>().enabled = true;
			Projectile.GetComponent<BoxCollider2D>().enabled = true;
			Projectile.SetActive (true);
			PlayerPrefs.SetInt("NewLifeGenerationCount",0);
			PauseButton.SetActive (true);
		}
		else if (MenuScreen.activeInHierarchy) {
			Score.SetActive (false);
			FirstLife.SetActive (false);
			SecondLife.SetActive (false);
			ThirdLife.SetActive (false);
			Projectile.GetComponent<CircleCollider2D>().enabled = false;
			Projectile.GetComponent<BoxCollider2D>().enabled = false;
			PauseButton.SetActive (false);
		}
		
		if (GameOver.activeInHierarchy) {
			Score.SetActive (false);
		}
	}
	// Update is called once per frame
	void Update () {
		if (GameOver.activeInHierarchy && PauseButton.activeInHierarchy == true) {
			PauseButton.SetActive (false);
		}
	}
	
	/// <summary>
	/// Play starts a game in place. The two game-over buttons only store the flag and reload the
	/// scene, which leaves the choice to Start.
	/// </summary>
	void OnMouseUpAsButton(){
		if (this.gameObject.name == "Play") {
			MenuScreen.SetActive (false);
			Score.SetActive (true);
			FirstLife.SetActive (true);
			SecondLife.SetActive (true);
			ThirdLife.SetActive (true);
			DataManager.CurrentScore = 0;
			DataManager.NumberOfLifes = 3;
			Projectile.GetComponent<CircleCollider2D>().enabled = true;
			Projectile.GetComponent<BoxCollider2D>().enabled = true;
			Projectile.SetActive (true);
			PlayerPrefs.SetInt("NewLifeGenerationCount",0);
			PauseButton.SetActive (true);
		}
		else if (this.gameObject.name == "GameOverPlay") {
			PlayerPrefs.SetInt ("GameOverPlay",1);
			Application.LoadLevel (Application.loadedLevel);
		}
		else if (this.gameObject.name == "GameOverHome") {
			PlayerPrefs.SetInt ("GameOverPlay",0);
			Application.LoadLevel (Application.loadedLevel);
		}
	}
}
