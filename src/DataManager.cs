using UnityEngine;

[DisallowMultipleComponent]
public class DataManager : MonoBehaviour
{
	public static TextMesh scoreText; // Store Score Text On GameScene
	private static int currentScore; // Store Current score(Points) in game
	private static int numberOfLifes;// No. of Player's Life Remaining On game try..

	private static string path;
	public static DataManager Instance;
	public GameObject firstLife;
	public GameObject secondLife;
	public GameObject thirdLife;
	public Sprite lifeInActiveImg;
	public Sprite lifeActiveImg;

	//Create a class to store our scores
	[System.Serializable]
	public class PlayerData
	{
		public int bestScore;			//The Best score ever achieved by the player
		public int previousScore;		//The player's latest score
	}
	void Awake(){
		Instance = this;
		// The field is static, so it outlives a scene reload. Unity's == null is true for a
		// destroyed object, so the lookup runs again. An object named "Score" with a TextMesh must
		// exist.
		if (scoreText == null) {
			scoreText = GameObject.Find ("Score").GetComponent<TextMesh> ();
		}
		// The score is zeroed before the UI and the "currentScore" pref are written.
		ResetCurrentScore (); 	// Reset Current Score in game..
		ApplyCurrentScoreOnUI (); 	// Set Current Score in game..
	}
	private static void ApplyCurrentScoreOnUI()
	{
		if (scoreText == null) {
			return;
		}
		scoreText.text = "Score: " + currentScore;
		// Every score change is also saved under "currentScore".
		PlayerPrefs.SetInt("currentScore",currentScore);
	}

	/// <summary>
	/// Reset Current Score To 0
	/// </summary>
	public static void ResetCurrentScore()
	{
		// Lives are set back to 3 here too, but the life sprites change only through
		// NumberOfLifes.
		currentScore = 0;
		numberOfLifes = 3;
	}

	/// <summary>
	/// Save new Score in PlayerPrefs..
	/// </summary>
	public static void SaveNewScore ()
	{
		// GetInt returns 0 when "Highscore" is unset, so the first positive score becomes the high
		// score. A tie does not overwrite it.
		if (currentScore > PlayerPrefs.GetInt ("Highscore")) {
			PlayerPrefs.SetInt ("Highscore",currentScore);
		}
	}
	public static int CurrentScore
	{
		get 
		{
			return currentScore;
		}
		set
		{
			currentScore = value;
			ApplyCurrentScoreOnUI();
		}
	}
	//No of Player Lifes
	public static int NumberOfLifes
	{
		get 
		{
			return numberOfLifes;
		}
		set
		{
			numberOfLifes = value;
			ApplyNumberOfLifesOnUI();
		}
	}
	private static void ApplyNumberOfLifesOnUI()
	{
		// This needs Instance, which is set in Awake. Only values 0 to 3 are mapped, and any other
		// value leaves the sprites as they were.
		if (numberOfLifes == 0) {
			Instance.firstLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
			Instance.secondLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
			Instance.thirdLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
		}
		else if (numberOfLifes == 1) {
			Instance.firstLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
			Instance.secondLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
			Instance.thirdLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
		}
		else if (numberOfLifes == 2) {
			Instance.firstLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
			Instance.secondLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
			Instance.thirdLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeInActiveImg;
		}
		else if (numberOfLifes == 3) {
			Instance.firstLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
			Instance.secondLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
			Instance.thirdLife.GetComponent<SpriteRenderer>().sprite = Instance.lifeActiveImg;
		}
	}
}
