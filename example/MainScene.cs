// Scene 0, "Main", as the engine would load it: the objects that the scripts look up, the fields
// that they are handed and the prefabs. It sets fields only. Art and sound are blank placeholders.
using UnityEngine;

public static class MainScene {
	/// <summary>
	/// Runs while the engine is loading, so AddComponent and SetActive wake no script here; every
	/// Awake comes after Build returns, once all the fields below are set, which is why the wiring
	/// can follow the AddComponent calls.
	/// </summary>
	public static void Build () {
		GameObject camera = Make ("Main Camera", 0f, 0f);
		// Tagged so that Camera.main finds it; size 5 on the 800 by 480 screen shows x from about
		// -8.33 to 8.33 and y from -5 to 5.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ().orthographicSize = 5f;

		GameObject lifeManagement = Make ("LifeManagement", -7f, 4.3f);
		GameObject[] lives = {
			Make ("FirstLife", -7.6f, 4.3f, lifeManagement),
			Make ("SecondLife", -6.8f, 4.3f, lifeManagement),
			Make ("ThirdLife", -6f, 4.3f, lifeManagement)
		};
		Sprite lifeOn = Art ("lifeOn");
		foreach (GameObject life in lives) {
			life.AddComponent<SpriteRenderer> ().sprite = lifeOn;
		}
		DataManager data = Make ("DataManager", 0f, 0f).AddComponent<DataManager> ();
		data.firstLife = lives[0];
		data.secondLife = lives[1];
		data.thirdLife = lives[2];
		data.lifeActiveImg = lifeOn;
		data.lifeInActiveImg = Art ("lifeOff");
		GameObject score = Make ("Score", 0f, 4.3f);
		score.AddComponent<TextMesh> ();

		GameObject menu = Make ("MenuScreen", 0f, 0f);
		GameObject play = Make ("Play", 0f, 0.5f, menu);
		GameObject noAds = Make ("NoAds", 0f, -1f, menu);
		GameObject sound = Make ("Sound", 0f, 0f, menu);
		// Starts inactive, so of the two sound buttons only Sound can be found or clicked at
		// first.
		GameObject mute = Make ("Mute", 0f, 0f, menu, false);
		// Inactive with no parent; its children are active themselves but stay hidden from Find
		// and the frame loop until GameOver is shown.
		GameObject gameOver = Make ("GameOver", 0f, 0f, null, false);
		GameObject gameOverPlay = Make ("GameOverPlay", -1.5f, -1.5f, gameOver);
		GameObject gameOverHome = Make ("GameOverHome", 0f, -1.5f, gameOver);
		GameObject gameOverMoreGames = Make ("GameOverMoreGames", 1.5f, -1.5f, gameOver);
		GameObject currentScore = Make ("CurrentScore", 0f, 1f, gameOver);
		currentScore.AddComponent<TextMesh> ();
		GameObject highScore = Make ("HighScore", 0f, 0f, gameOver);
		highScore.AddComponent<TextMesh> ();
		GameObject black = Make ("BlackBackground", 0f, 0f, null, false);
		GameObject instruction = Make ("GameInstruction", 0f, 0f, null, false);
		GameObject pauseButton = Make ("PauseButton", 7.5f, 4.3f);
		GameObject popup = Make ("PauseGamePopup", 0f, 0f, null, false);
		GameObject resume = Make ("PauseGameResume", 0f, 1f, popup);
		GameObject restart = Make ("PauseGameRestart", 0f, 0f, popup);
		GameObject home = Make ("PauseGameHome", 0f, -1f, popup);
		GameObject moreGames = Make ("MoreGamesPanel", 0f, 0f, null, false);
		GameObject ok = Make ("MoreGamesOk", -1f, -1f, moreGames);
		GameObject close = Make ("MoreGamesClose", 1f, -1f, moreGames);

		GameObject catapult = Make ("Catapult", 0f, 0f);
		Rigidbody2D catapultBody = catapult.AddComponent<Rigidbody2D> ();
		// Kinematic, so the frame loop applies no gravity to it; it is the body the stone's spring
		// joint connects to.
		catapultBody.isKinematic = true;
		catapult.AddComponent<AssignLeftPosition> ();
		LineRenderer front = Make ("CatapultLineFront", -5.25f, -1.7f).AddComponent<LineRenderer> ();
		LineRenderer back = Make ("CatapultLineBack", -4.75f, -1.7f).AddComponent<LineRenderer> ();
		LineRenderer trajectory = Make ("Trajectory", 0f, 0f).AddComponent<LineRenderer> ();
		Make ("Ground", 0f, 0f).AddComponent<FromLeft> ();

		// Sixteen numbers make eight apples, Apple1 at (2, 2) through Apple8 at (6.5, -3); only
		// Apple1 to Apple3 start active.
		GameObject[] apples = Targets ("Apple", 3, 2f, 2f, 4f, 3f, 6f, 1.5f, 3f, -1f, 5f, -0.5f, 7f, 3f, 2f, -2.5f, 6.5f, -3f);
		// Shown count 0: every bad apple, life, power and bird starts hidden.
		GameObject[] badApples = Targets ("BadApple", 0, 3f, 1f, 5f, 2.5f, 6.5f, -1.5f);
		GameObject[] lifeItems = Targets ("Life", 0, 2.5f, 0f, 4.5f, 1f, 6f, 3.5f);
		GameObject[] powers = Targets ("Powers", 0, 3.5f, 3f, 5.5f, 0.5f);
		// Targets named these Powers1 and Powers2; the new names are what Find and the click and
		// hit commands use, while the tag stays Powers.
		powers[0].name = "Power2";
		powers[1].name = "Power3";
		GameObject[] birds = Targets ("Bird", 0, 0f, 3f, 1f, 2f);
		string[] walls = { "LeftColliders", "RightColliders", "TopColliders", "BottomColliders" };
		// x, y pairs in wall order: left (-7.5, 0), right (7.5, 0), top (0, 6), bottom (0, -4).
		float[] wallPlaces = { -7.5f, 0f, 7.5f, 0f, 0f, 6f, 0f, -4f };
		for (int i = 0; i < walls.Length; i++) {
			GameObject wall = Make (walls[i], wallPlaces[2 * i], wallPlaces[2 * i + 1]);
			wall.tag = "LifeLossColliders";
			wall.AddComponent<BoxCollider2D> ();
			SpriteRenderer wallSprite = wall.AddComponent<SpriteRenderer> ();
			wallSprite.sprite = Art ("wall");
			// The first two walls, left and right, get LeftAndRightColliders; top and bottom get
			// TopAndBottomColliders.
			if (i < 2) {
				wall.AddComponent<LeftAndRightColliders> ().spriteRenderer = wallSprite;
			} else {
				wall.AddComponent<TopAndBottomColliders> ().spriteRenderer = wallSprite;
			}
		}

		GameObject stone = Make ("Stone", 0f, 0f);
		stone.tag = "Stone";
		ProjectileDragging dragging = stone.AddComponent<ProjectileDragging> ();
		stone.AddComponent<AssignLeftPositionNew> ();
		stone.AddComponent<ProjectileClone> ();
		// Added before the box collider, so GetComponent<Collider2D> returns this circle, and it
		// alone decides whether Host treats the stone as takable.
		stone.AddComponent<CircleCollider2D> ().radius = 0.3f;
		stone.AddComponent<BoxCollider2D> ();
		// Kinematic at start, so the stone does not fall until a script clears the flag.
		stone.AddComponent<Rigidbody2D> ().isKinematic = true;
		stone.AddComponent<SpringJoint2D> ().connectedBody = catapultBody;
		stone.AddComponent<TrailRenderer> ();
		stone.AddComponent<AudioSource> ();

		Make ("GoogleAds", 0f, 0f).AddComponent<GoogleAds> ();
		Make ("InApp", 0f, 0f).AddComponent<InApp_NoAds> ();

		// Each button gets its own GameManager with the same references; a click reaches only the
		// scripts on the clicked button.
		foreach (GameObject button in new[] { play, gameOverPlay, gameOverHome }) {
			GameManager manager = button.AddComponent<GameManager> ();
			manager.MenuScreen = menu;
			manager.GameOver = gameOver;
			manager.BlackBackground = black;
			manager.Projectile = stone;
			manager.Score = score;
			manager.FirstLife = lives[0];
			manager.SecondLife = lives[1];
			manager.ThirdLife = lives[2];
			manager.PauseButton = pauseButton;
		}
		foreach (GameObject button in new[] { noAds, gameOverMoreGames }) {
			// Both copies point NoAds at the NoAds button, including the one on GameOverMoreGames.
			button.AddComponent<NoAdsScript> ().NoAds = noAds;
		}
		foreach (GameObject button in new[] { sound, mute }) {
			SoundManager soundManager = button.AddComponent<SoundManager> ();
			soundManager.Sound = sound;
			soundManager.Mute = mute;
			Align align = button.AddComponent<Align> ();
			align.alignment = Align.Alignment.LowerRight;
			align.xPosition = -0.8f;
			align.yPosition = 0.8f;
		}
		foreach (GameObject button in new[] { pauseButton, resume, restart, home }) {
			PauseGame pause = button.AddComponent<PauseGame> ();
			pause.BlackBackground = black;
			pause.PauseGamePopup = popup;
			pause.Catapult = catapult;
			pause.Projectile = stone;
			pause.LifeManagement = lifeManagement;
		}
		// The camera's copy answers the back key; the panel's buttons answer taps.
		foreach (GameObject button in new[] { camera, ok, close }) {
			MoreGames more = button.AddComponent<MoreGames> ();
			more.moreGames = moreGames;
			more.BlackBackground = black;
			more.MenuScreen = menu;
		}

		dragging.catapultLineFront = front;
		dragging.catapultLineBack = back;
		dragging.LeftSlingshotOrigin = front.transform;
		dragging.RightSlingshotOrigin = back.transform;
		dragging.TrajectoryLineRenderer = trajectory;
		dragging.ThrowSpeed = 2f;
		dragging.Apples = apples;
		dragging.BadApples = badApples;
		dragging.Lifes = lifeItems;
		dragging.Obstacles = birds;
		dragging.Powers = powers;
		dragging.HighScoreText = highScore;
		dragging.CurrentScoreText = currentScore;
		dragging.GameOver = gameOver;
		dragging.BlackBackground = black;
		dragging.MenuScreen = menu;
		dragging.MoreGames = moreGames;
		dragging.PauseGamePopup = popup;
		dragging.GameInstruction = instruction;
		dragging.Catapult = catapult;
		dragging.Projectile = stone;
		dragging.LifeManagement = lifeManagement;
		dragging.PauseButton = pauseButton;
		dragging.appleSplash = new AudioClip ();
		dragging.birdDie = new AudioClip ();
		dragging.PointsSprite = Art ("+10");
		dragging.PlusLifeSprite = Art ("+1");
		// Prefabs are outside Engine.objects, so Find, show and the frame loop skip them; only
		// their Instantiate copies, named with (Clone), enter the scene.
		dragging.Points = Prefab ("Points", "+10");
		dragging.LossLife = Prefab ("LossLife", "-1");
		dragging.LeafParticles = Prefab ("LeafParticles", null);
		dragging.HitSpark = Prefab ("HitSpark", null);
		dragging.GreenHitSpark = Prefab ("GreenHitSpark", null);
		dragging.BirdSpark = Prefab ("BirdSpark", null);
		dragging.CuttedApple = Prefab ("CuttedApple", "CuttedApple");
		dragging.GreenCuttedApple = Prefab ("GreenCuttedApple", "GreenCuttedApple");
		// Apple pieces fall and can hit the walls.
		foreach (GameObject piece in new[] { dragging.CuttedApple, dragging.GreenCuttedApple }) {
			// Instantiate copies the tag and clones the components, so each cut piece carries this
			// tag and its own collider and body.
			piece.tag = "CuttedApple";
			piece.AddComponent<BoxCollider2D> ();
			// Not kinematic, so a copy falls: after one 0.02 s frame its velocity is 0 - 9.81 *
			// 0.02 = -0.1962 and it has moved about -0.0039 in y.
			piece.AddComponent<Rigidbody2D> ();
		}
	}

	static GameObject Make (string name, float x, float y, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, 0f);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		// An inactive object is skipped by Find, FindGameObjectsWithTag and the frame loop until
		// it is shown.
		o.SetActive (active);
		return o;
	}

	// Targets named TAG1, TAG2... at the given x, y pairs; the first ones show.
	static GameObject[] Targets (string tag, int shown, params float[] places) {
		GameObject[] targets = new GameObject[places.Length / 2];
		for (int i = 0; i < targets.Length; i++) {
			targets[i] = Make (tag + (i + 1), places[2 * i], places[2 * i + 1], null, i < shown);
			// The tag is the base name, so every apple carries Apple whatever its number.
			targets[i].tag = tag;
			targets[i].AddComponent<CircleCollider2D> ();
			targets[i].AddComponent<SpriteRenderer> ().sprite = Art (tag);
		}
		return targets;
	}

	// A prefab stays outside the scene until it is instantiated.
	static GameObject Prefab (string name, string sprite) {
		GameObject prefab = new GameObject (name);
		// The constructor adds every GameObject to the scene list; removing it keeps the prefab
		// out of lookups and out of the scene wipe on the next load.
		Engine.objects.Remove (prefab);
		if (sprite != null) {
			prefab.AddComponent<SpriteRenderer> ().sprite = Art (sprite);
		}
		return prefab;
	}

	static Sprite Art (string name) {
		// 100 by 100 pixels at 100 pixels per unit, so each sprite spans one world unit.
		return new Sprite (name, new Rect (0f, 0f, 100f, 100f), 100f);
	}
}
