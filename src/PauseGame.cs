/*
 * Runs the pause popup. The same script sits on several buttons, and each object's name chooses
 * the action. Pausing sets timeScale to 0 and hides the catapult, projectile and life display
 * behind a dark background, and Resume reverses that. Restart and Home save the high score and
 * restore timeScale. They also store the GameOverPlay flag that GameManager reads, then reload the
 * scene.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {
	public GameObject BlackBackground;
	public GameObject PauseGamePopup;
	public GameObject Catapult;
	public GameObject Projectile;
	public GameObject LifeManagement;
	public static PauseGame instance;
	// Use this for initialization
	void Start () {
		if (instance == null) {
			instance=this;
		}
	}	// Update is called once per frame
	void Update () {
	
	}
	private void OnMouseUpAsButton()
	{
		if (this.gameObject.name == "PauseButton") {
			Time.timeScale = 0f;
			BlackBackground.SetActive (true);
			PauseGamePopup.SetActive (true);
			Catapult.SetActive (false);
			Projectile.SetActive (false);
			LifeManagement.SetActive (false);
		} 
		else if (this.gameObject.name == "PauseGameResume") {
			BlackBackground.SetActive (false);
			PauseGamePopup.SetActive (false);
			Time.timeScale = 1f;
			Catapult.SetActive (true);
			Projectile.SetActive (true);
			LifeManagement.SetActive (true);
		} 
		else if (this.gameObject.name == "PauseGameRestart") {
			DataManager.SaveNewScore();
			// timeScale is global and outlives the scene load, so without this reset the reloaded
			// scene would start frozen.
			Time.timeScale = 1f;
			PlayerPrefs.SetInt ("GameOverPlay",1);
			Application.LoadLevel (Application.loadedLevel);
		} 
		else if (this.gameObject.name == "PauseGameHome") {
			DataManager.SaveNewScore();
			Time.timeScale = 1f;
			PlayerPrefs.SetInt ("GameOverPlay",0);
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	/// <summary>
	/// Does the same as the PauseButton branch and can be called from other scripts through
	/// instance.
	/// </summary>
	public void pauseGameOnDeviceBackButton()
	{
		Time.timeScale = 0f;
		BlackBackground.SetActive (true);
		PauseGamePopup.SetActive (true);
		Catapult.SetActive (false);
		Projectile.SetActive (false);
		LifeManagement.SetActive (false);
	}
}
