// Plays scene "Main", built by the example's own loader, with the example's typed commands.
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The tests share static game state (saved prefs, time scale, the paid flag, console output and
/// the running Host), so the assembly turns off parallel test runs, and the constructor resets all
/// of it before each test starts a fresh scene.
/// </summary>
public class GameTests {
	/// <summary>
	/// A full throw that hits nothing: pull, let go, wait a tenth of a second, then report a hit on
	/// the left wall; tests below expect each use to put out one life icon.
	/// </summary>
	static readonly string[] Miss = { "drag 60 80", "release", "wait 0.1", "hit LeftColliders" };
	/// <summary>
	/// Holds everything written to the console since the constructor redirected it, so Printed
	/// counts only this test's ads lines unless a test clears it.
	/// </summary>
	StringWriter printed = new StringWriter ();

	/// <summary>
	/// Order matters: prefs, time scale and the paid flag are reset and the console is redirected
	/// before Host.Start, so start-up ads lines land in printed, where the start test expects each
	/// exactly once.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		AppStore.answersPaid = false;
		System.Console.SetOut (printed);
		Host.Start ();
	}

	/// <summary>
	/// Commands run one after another in the given order, so a "wait" between two hits moves game
	/// time on before the second hit.
	/// </summary>
	static void Play (params string[] commands) {
		foreach (string command in commands) {
			Host.Command (command);
		}
	}

	/// <summary>
	/// Shortcut to the static ProjectileDragging instance; tests switch on entries of its lists
	/// (Obstacles, BadApples, Lifes, Powers) by hand before reporting a hit on them.
	/// </summary>
	static ProjectileDragging Stone {
		get { return ProjectileDragging.instance; }
	}

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	/// <summary>
	/// GameObject.Find returns null for a missing object, so calling this on an absent name ends
	/// the test with a NullReferenceException rather than a failed assertion.
	/// </summary>
	static string Text (string name) {
		return Find (name).GetComponent<TextMesh> ().text;
	}

	static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	/// <summary>
	/// Counts the life icons showing the active sprite, which is what the player sees; tests read
	/// DataManager.NumberOfLifes when they need the stored count.
	/// </summary>
	static int LitLives () {
		DataManager data = DataManager.Instance;
		return new[] { data.firstLife, data.secondLife, data.thirdLife }.Count (l => l.GetComponent<SpriteRenderer> ().sprite == data.lifeActiveImg);
	}

	/// <summary>
	/// Both coordinates are compared to two decimal places, so an expected -6.17 matches a position
	/// of -6.1701.
	/// </summary>
	static void AssertAt (string name, float x, float y) {
		Vector3 p = Find (name).transform.position;
		Assert.Equal (x, p.x, 2);
		Assert.Equal (y, p.y, 2);
	}

	/// <summary>
	/// Counts lines starting with the given text: "[ads]" matches every ads line, while "[ads]
	/// interstitial shown" skips lines that carry another word between the tag and "interstitial".
	/// </summary>
	int Printed (string line) {
		return printed.ToString ().Split ('\n').Count (l => l.StartsWith (line));
	}

	/// <summary>
	/// The first obstacle is switched on before its hit is reported, because the hit names Bird1.
	/// </summary>
	static void HitABird () {
		Stone.Obstacles[0].SetActive (true);
		Play ("hit Bird1");
	}

	/// <summary>
	/// Before Play is clicked only the menu shows; score, lives and the pause button appear later,
	/// while the scene layout and the start-up ads are already in place.
	/// </summary>
	[Fact]
	public void Start_ShowsTheMenuPlacesTheSceneAndStartsTheAds () {
		Assert.NotNull (Find ("MenuScreen"));
		Assert.Null (Find ("Score"));
		Assert.Null (Find ("FirstLife"));
		Assert.Null (Find ("PauseButton"));
		AssertAt ("Catapult", -5f, -2.5f);
		AssertAt ("Stone", -6.17f, -3f);
		AssertAt ("Ground", -5.83f, -2.5f);
		AssertAt ("Sound", 7.53f, -4.2f);
		Assert.Equal (25f, Find ("LeftColliders").transform.localScale.y, 3);
		Assert.Equal (44.167f, Find ("TopColliders").transform.localScale.x, 3);
		AssertAt ("LeftColliders", -9.1f, 0f);
		AssertAt ("BottomColliders", 0f, -6f);
		Assert.Equal (1, Printed ("[ads] interstitial requested"));
		Assert.Equal (1, Printed ("[ads] more apps cached"));
		Assert.Equal (1, Printed ("[ads] Heyzap interstitial fetched"));
		Assert.Equal (1, Printed ("[ads] Heyzap interstitial shown"));
	}

	[Fact]
	public void Play_ShowsScoreLivesAndPauseAndArmsTheStone () {
		Play ("click Play");
		Assert.Null (Find ("MenuScreen"));
		Assert.Equal ("Score: 0", Text ("Score"));
		Assert.NotNull (Find ("ThirdLife"));
		Assert.Equal (3, LitLives ());
		Assert.NotNull (Find ("PauseButton"));
		Assert.True (Find ("Stone").GetComponent<CircleCollider2D> ().enabled);
	}

	[Fact]
	public void Slingshot_PullStaysInReachAndTheReleaseLaunchesTheStone () {
		Play ("click Play", "drag 60 80");
		GameObject stone = Find ("Stone");
		Vector3 held = stone.transform.position;
		// The drag goes past the stone's reach, so the held position ends exactly maxStretch from
		// the catapult.
		Assert.Equal (Stone.maxStretch, Vector3.Distance (held, Find ("Catapult").transform.position), 3);
		Assert.True (Stone.TrajectoryLineRenderer.enabled);
		Assert.Equal (15, Stone.TrajectoryLineRenderer.positionCount);
		Assert.True (Vector3.Distance (Stone.catapultLineFront.GetPosition (1), held) < 0.1f);

		Play ("release");
		// The pull runs from the held point to (-5, -1.7), and the launch speed scales with its
		// square: a pull of (2, 1) gives x velocity 2 × ThrowSpeed × 2.236, and y also loses 9.81
		// × 0.02 to gravity.
		Vector3 pull = new Vector3 (-5f, -1.7f) - held;
		Vector2 velocity = stone.GetComponent<Rigidbody2D> ().velocity;
		Assert.Equal (pull.x * Stone.ThrowSpeed * pull.magnitude, velocity.x, 3);
		Assert.Equal (pull.y * Stone.ThrowSpeed * pull.magnitude - 9.81f * 0.02f, velocity.y, 3);
		Assert.True (stone.GetComponent<AudioSource> ().isPlaying);
		Assert.True (stone.GetComponent<TrailRenderer> ().enabled);
		Assert.False (Stone.TrajectoryLineRenderer.enabled);
		// A tenth of a second after release the spring joint is gone and the stone has moved right
		// of where it was held.
		Play ("wait 0.1");
		Assert.Null (stone.GetComponent<SpringJoint2D> ());
		Assert.True (stone.transform.position.x > held.x);
	}

	[Fact]
	public void AppleHit_ScoresTenAndAnotherAppleFollows () {
		// A hit removes the apple at once, leaving two; a new apple appears after 2.1 s, and the
		// cut pieces and spark are gone after another 3 s.
		Play ("click Play", "hit Apple1");
		Assert.Equal ("Score: 10", Text ("Score"));
		Assert.Equal ("+10", Find ("Points(Clone)").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Null (Find ("Apple1"));
		Assert.Equal (2, Count ("Apple"));
		Play ("wait 2.1");
		Assert.Equal (3, Count ("Apple"));
		Assert.NotNull (Find ("CuttedApple(Clone)"));
		Play ("wait 3");
		Assert.Null (Find ("CuttedApple(Clone)"));
		Assert.Null (Find ("HitSpark(Clone)"));
	}

	[Fact]
	public void BadAppleHit_CostsALife () {
		// The bad apple costs one life at once; waiting 2.1 s costs no second life for that throw,
		// while a later Miss costs another.
		Play ("click Play", "drag 60 80", "release");
		Stone.BadApples[0].SetActive (true);
		Play ("hit BadApple1");
		Assert.Equal (2, LitLives ());
		Assert.Null (Find ("BadApple1"));
		Play ("wait 2.1");
		Assert.Equal (2, LitLives ());
		Play (Miss);
		Assert.Equal (1, LitLives ());
	}

	[Fact]
	public void LifeItemHit_GivesALifeBack () {
		// The throw hits nothing, so after 2.1 s one life is lost; the life item brings the icons
		// back to three.
		Play ("click Play", "drag 60 80", "release", "wait 2.1");
		Stone.Lifes[0].SetActive (true);
		Play ("hit Life1");
		Assert.Equal (3, LitLives ());
		Assert.Null (Find ("Life1"));
	}

	[Fact]
	public void Lives_NeverGoAboveThreeNorBelowZero () {
		Play ("click Play");
		Stone.Lifes[0].SetActive (true);
		Play ("hit Life1");
		Assert.Equal (3, DataManager.NumberOfLifes);
		foreach (GameObject badApple in Stone.BadApples) {
			badApple.SetActive (true);
			Play ("hit " + badApple.name);
		}
		Assert.Equal (0, DataManager.NumberOfLifes);
		Assert.Equal (0, LitLives ());
		Assert.NotNull (Find ("GameOver"));
	}

	[Fact]
	public void PowerHit_ScoresTwentyOrThirtyWithAPopupEachTen () {
		Play ("click Play");
		foreach (GameObject power in Stone.Powers) {
			power.SetActive (true);
		}
		Play ("hit Power2");
		Assert.Equal ("Score: 20", Text ("Score"));
		Assert.Equal (2, Engine.objects.Count (o => o.name == "Points(Clone)"));
		Play ("hit Power3");
		Assert.Equal ("Score: 50", Text ("Score"));
		Assert.Equal (5, Engine.objects.Count (o => o.name == "Points(Clone)"));
	}

	[Fact]
	public void BirdHit_EndsTheGame () {
		Play ("click Play");
		HitABird ();
		Assert.NotNull (Find ("GameOver"));
		Assert.Null (Find ("Stone"));
	}

	[Fact]
	public void Miss_CostsALifeAndPutsTheStoneBack () {
		// With nothing hit, 2.1 s after release a life is lost and the stone is back in its start
		// place on its spring joint; a throw followed by only 1 s costs nothing and the stone is
		// still away from its start.
		Play ("click Play", "drag 60 80", "release", "wait 2.1");
		Assert.Equal (2, LitLives ());
		AssertAt ("Stone", -6.17f, -3f);
		Assert.NotNull (Find ("Stone").GetComponent<SpringJoint2D> ());
		Play (Miss);
		Assert.Equal (1, LitLives ());
		Play ("wait 1", "drag 60 80", "release", "wait 1");
		Assert.Equal (1, LitLives ());
		Assert.NotEqual (-6.17f, Find ("Stone").transform.position.x, 2);
	}

	[Fact]
	public void LifeLossWall_ChargesOnlyAThrowThatHitNothing () {
		// A wall charges a throw only if it hit nothing: apple then wall keeps 3, bad apple then
		// wall gives 2, life item then wall gives 3, Miss gives 2, and waiting afterwards charges
		// nothing more.
		Play ("click Play", "drag 60 80", "release", "hit Apple1", "hit LeftColliders");
		Assert.Equal (3, DataManager.NumberOfLifes);
		Stone.BadApples[0].SetActive (true);
		Play ("drag 60 80", "release", "hit BadApple1", "hit TopColliders");
		Assert.Equal (2, DataManager.NumberOfLifes);
		Stone.Lifes[0].SetActive (true);
		Play ("drag 60 80", "release", "hit Life1", "hit RightColliders");
		Assert.Equal (3, DataManager.NumberOfLifes);
		Play (Miss);
		Assert.Equal (2, DataManager.NumberOfLifes);
		Play ("wait 2.1");
		Assert.Equal (2, DataManager.NumberOfLifes);
	}

	[Fact]
	public void NewApples_EveryThirdBringsABadAppleAndEverySixthHitALifeItem () {
		Play ("click Play");
		for (int hit = 1; hit <= 6; hit++) {
			Play ("hit " + GameObject.FindGameObjectsWithTag ("Apple")[0].name, "wait 2.1");
			Assert.Equal (hit >= 3 ? 1 : 0, Count ("BadApple"));
			Assert.Equal (hit == 6 ? 1 : 0, Count ("Life"));
		}
		Assert.Equal (1, Count ("Powers"));
		Play ("wait 5");
		Assert.Equal (0, Count ("Powers"));
		Assert.Equal (1, Count ("Life"));
		Play ("wait 2");
		Assert.Equal (0, Count ("Life"));
		bool power3 = false;
		// Setting NewLifeGenerationCount to 5 before each hit makes every round a sixth hit; up to
		// 20 rounds are tried until the second power shows.
		for (int round = 0; round < 20 && !power3; round++) {
			PlayerPrefs.SetInt ("NewLifeGenerationCount", 5);
			Play ("hit " + GameObject.FindGameObjectsWithTag ("Apple")[0].name, "wait 2.1");
			power3 = Stone.Powers[1].activeSelf;
			Play ("wait 7");
		}
		Assert.True (power3);
	}

	[Fact]
	public void GameOver_KeepsABeatenHighScoreAndShowsThePanel () {
		// The 10 points beat the stored 5, three Misses use up the three lives, and the
		// switched-on Bird2 is gone from the game-over screen.
		PlayerPrefs.SetInt ("Highscore", 5);
		Play ("click Play", "hit Apple1");
		Stone.Obstacles[1].SetActive (true);
		Play (Miss);
		Play (Miss);
		Play (Miss);
		Assert.NotNull (Find ("GameOver"));
		Assert.Equal ("Current Score: 10", Text ("CurrentScore"));
		Assert.Equal ("High Score: 10", Text ("HighScore"));
		Assert.Null (Find ("Bird2"));
		Assert.Null (Find ("PauseButton"));
		Assert.Null (Find ("Score"));
		Assert.Equal (1, Printed ("[ads] interstitial shown"));
	}

	[Fact]
	public void GameOver_KeepsAHighScoreThatWasNotBeaten () {
		PlayerPrefs.SetInt ("Highscore", 20);
		Play ("click Play", "hit Apple1");
		HitABird ();
		Assert.Equal ("High Score: 20", Text ("HighScore"));
	}

	[Fact]
	public void AfterGameOver_PlayReloadsIntoPlayAndHomeToTheMenu () {
		Play ("click Play", "hit Apple1");
		HitABird ();
		// Playing again fetches a second interstitial but does not show a second one.
		Play ("click GameOverPlay");
		Assert.Null (Find ("MenuScreen"));
		Assert.Equal ("Score: 0", Text ("Score"));
		Assert.Equal (3, LitLives ());
		Assert.NotNull (Find ("PauseButton"));
		Assert.Equal (2, Printed ("[ads] Heyzap interstitial fetched"));
		Assert.Equal (1, Printed ("[ads] Heyzap interstitial shown"));
		HitABird ();
		Play ("click GameOverHome");
		Assert.NotNull (Find ("MenuScreen"));
		Assert.Null (Find ("Score"));
	}

	[Fact]
	public void Pause_StopsTimeAndResumesRestartsOrGoesHome () {
		// Pausing sets the time scale to 0 and hides the stone; the Escape key opens the popup
		// again, and restarting stores the high score of 10 and resets the time scale.
		Play ("click Play", "hit Apple1", "click PauseButton");
		Assert.Equal (0f, Time.timeScale);
		Assert.NotNull (Find ("PauseGamePopup"));
		Assert.Null (Find ("Stone"));
		Play ("click PauseGameResume");
		Assert.Equal (1f, Time.timeScale);
		Assert.NotNull (Find ("Stone"));
		Play ("key Escape");
		Assert.NotNull (Find ("PauseGamePopup"));
		Play ("click PauseGameRestart");
		Assert.Equal (10, PlayerPrefs.GetInt ("Highscore"));
		Assert.Equal (1f, Time.timeScale);
		Assert.Null (Find ("MenuScreen"));
		Play ("click PauseButton", "click PauseGameHome");
		Assert.NotNull (Find ("MenuScreen"));
	}

	[Fact]
	public void Pause_HoldsTheTimedEvents () {
		// The 3 s spent paused does not count toward the new apple, which still needs 2.1 s after
		// resuming.
		Play ("click Play", "hit Apple1", "click PauseButton", "wait 3", "click PauseGameResume");
		Assert.Equal (2, Count ("Apple"));
		Play ("wait 2.1");
		Assert.Equal (3, Count ("Apple"));
	}

	[Fact]
	public void Sound_MuteIsKeptAcrossReloadsAndAFirstStartHasSound () {
		Assert.False (AudioListener.pause);
		Play ("click Sound");
		Assert.True (AudioListener.pause);
		Assert.Null (Find ("Sound"));
		Play ("click Play", "click PauseButton", "click PauseGameHome");
		Assert.NotNull (Find ("Mute"));
		Play ("click Mute");
		Assert.False (AudioListener.pause);
		Assert.NotNull (Find ("Sound"));
	}

	[Fact]
	public void MoreGames_BackKeyTogglesThePanelAndItsButtonsWork () {
		Play ("key Escape");
		Assert.NotNull (Find ("MoreGamesPanel"));
		Assert.Null (Find ("MenuScreen"));
		Play ("click MoreGamesOk", "key Escape");
		Assert.Null (Find ("MoreGamesPanel"));
		Assert.NotNull (Find ("MenuScreen"));
		Play ("click Play");
		HitABird ();
		Play ("click GameOverMoreGames");
		Assert.Equal (2, Printed ("[ads] more apps page shown"));

		// Runs this assembly as its own program under dotnet, with commands on standard input; it
		// passes only if the program exits with a nonzero code and never writes "Main Camera".
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (Host).Assembly.Location);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		Process game = Process.Start (start);
		game.StandardInput.Write ("key Escape\nclick MoreGamesClose\nshow\n");
		game.StandardInput.Close ();
		string output = game.StandardOutput.ReadToEnd ();
		game.WaitForExit ();
		Assert.NotEqual (0, game.ExitCode);
		Assert.DoesNotContain ("Main Camera", output);
	}

	[Fact]
	public void NoAds_UnpaidChangesNothingAndABoughtOneStopsEveryAd () {
		// Without payment the saved NoAds pref stays 0; after a paid purchase, printed is cleared
		// so that only later lines count, and a whole game prints no ads line.
		Play ("click NoAds");
		Assert.Equal (0, PlayerPrefs.GetInt ("AppleShooterNoAds"));
		AppStore.answersPaid = true;
		Play ("click NoAds");
		printed.GetStringBuilder ().Clear ();
		Play ("click Play");
		HitABird ();
		Play ("click GameOverHome");
		Assert.Equal (0, Printed ("[ads]"));
		Assert.Null (Find ("NoAds"));
	}

	[Fact]
	public void Walls_DestroyApplePieces () {
		// Each apple hit leaves cut pieces, and a wall hit destroys a piece.
		Play ("click Play", "hit Apple1", "hit Apple2", "hit CuttedApple(Clone) LeftColliders", "hit CuttedApple(Clone) BottomColliders");
		Assert.Null (Find ("CuttedApple(Clone)"));
	}

	[Fact]
	public void Birds_ComeEveryTenSecondsOnceTheStoneStartsInPlay () {
		// No bird comes in the first 10.1 s; after eight left-wall hits exactly one bird comes
		// within the next 10.1 s and is inactive 10 s later.
		Play ("click Play", "wait 10.1");
		Assert.Equal (0, Count ("Bird"));
		for (int reset = 0; reset < 8; reset++) {
			Play ("hit LeftColliders");
		}
		Play ("wait 10.1");
		GameObject bird = Assert.Single (GameObject.FindGameObjectsWithTag ("Bird"));
		Play ("wait 10");
		Assert.False (bird.activeSelf);
	}
}
