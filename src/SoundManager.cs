/*
 * Keeps sound on or off across sessions through the AppleShooterGameSound pref, and swaps the
 * Sound and Mute button objects. Start turns sound on for a fresh install, where both prefs are 0,
 * and otherwise follows the stored value.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public GameObject Sound;
	public GameObject Mute;
	public static SoundManager instance;
	// Use this for initialization
	void Start () {
		if (instance == null) {
			instance=this;
		}
		if (PlayerPrefs.GetInt ("AppleShooterGameSound") == 0) {
			// Only GameSoundEnable writes the install flag as 1. So a sound pref of 0 with that
			// flag set means the player muted sound.
			if(PlayerPrefs.GetInt("AppleShooterFirstTimeInstall")==0){
				GameSoundEnable ();
			}
			else{
				GameSoundDisable ();
			}
		} else if (PlayerPrefs.GetInt ("AppleShooterGameSound") == 1) {
			GameSoundEnable ();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	private void OnMouseUpAsButton()
	{
		if (this.gameObject.name == "Sound") {
			GameSoundDisable();
		} else if (this.gameObject.name == "Mute") {
			GameSoundEnable();
		}
	}
	
	public void GameSoundEnable()
	{
		// Outside the scene named Main, both toggles do nothing, leaving the prefs and
		// AudioListener unchanged.
		if (Application.loadedLevelName.Equals("Main")) {
			PlayerPrefs.SetInt ("AppleShooterFirstTimeInstall",1);
			PlayerPrefs.SetInt ("AppleShooterGameSound", 1);
			AudioListener.pause = false;
			Sound.SetActive (true);
			Mute.SetActive (false);
		}
	}
	public void GameSoundDisable()
	{
		if (Application.loadedLevelName.Equals("Main")) {
			PlayerPrefs.SetInt ("AppleShooterGameSound", 0);
			AudioListener.pause = true;
			Sound.SetActive (false);
			Mute.SetActive (true);
		}
	}
}
