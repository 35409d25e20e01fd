/*
 * Drives a slingshot stone: the player drags it within a capped distance of the catapult anchor
 * while a predicted arc is drawn, then releases it with a velocity that grows with the pull. Once
 * the stone starts slowing, the spring joint is removed and it flies free. Collisions, sorted by
 * tag, award score or lives, cost lives, or end the game; misses are judged through PlayerPrefs
 * flags set at release and cleared or consumed by hits. Each throw ends on touching a
 * LifeLossColliders object or after a two-second timer, and both paths lead to ResetProjectile,
 * which rebuilds the spring and re-runs Awake and Start. Timed coroutines respawn apples, lives,
 * powers and obstacles from fixed pools by toggling them active.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start and OnMouseUp fetch this AudioSource, so the attribute guarantees one exists on the
/// object.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class ProjectileDragging : MonoBehaviour
{

	public LineRenderer catapultLineFront;
	public LineRenderer catapultLineBack;

	/// <summary>
	/// Set to null once Update destroys the joint after launch; Update uses that null to tell a
	/// flying stone from one resting in the sling.
	/// </summary>
	SpringJoint2D spring;
	/// <summary>
	/// The anchor body the spring is connected to; drag distance and the stretch cap are measured
	/// from its position.
	/// </summary>
	Transform catapult;
	Ray rayToMouse;
	Ray leftCatapultToProjectile;

	/// <summary>
	/// Compared against squared distances in Dragging so no square root is needed each frame.
	/// </summary>
	float maxStretchSqr;
	/// <summary>
	/// Used by LineRendererUpdate to push the band ends slightly past the stone's centre.
	/// </summary>
	float circleRadius;
	public float maxStretch = 2f;
	bool clickedOn;
	/// <summary>
	/// Velocity from the previous frame, compared with the current one to detect the stone slowing
	/// down.
	/// </summary>
	Vector2 prevVelocity;
	public GameObject LeafParticles;

	public GameObject CuttedApple;
	public GameObject GreenCuttedApple;
	public GameObject HitSpark;
	public GameObject GreenHitSpark;
	public GameObject BirdSpark;
	public GameObject[] Apples;
	public GameObject[] BadApples;
	public GameObject[] Lifes;
	public GameObject[] Obstacles;
	public GameObject[] Powers;
	public GameObject HighScoreText;
	public GameObject CurrentScoreText;
	public GameObject GameOver;
	public GameObject BlackBackground;
	public GameObject MenuScreen;
	public GameObject MoreGames;
	public GameObject PauseGamePopup;
	public GameObject GameInstruction;
	public GameObject Points;
	public GameObject LossLife;
	public Sprite PlusLifeSprite;
	public Sprite PointsSprite;

	/// <summary>
	/// Assigned only on the first Start, so re-running Start from ResetProjectile keeps the same
	/// instance.
	/// </summary>
	public static ProjectileDragging instance;
    
	/// <summary>
	/// Midpoint of the two slingshot origins; launch and preview velocities point from the stone
	/// toward it.
	/// </summary>
	private Vector3 SlingshotMiddleVector;

	public Transform LeftSlingshotOrigin, RightSlingshotOrigin;
	public LineRenderer TrajectoryLineRenderer;
	public float ThrowSpeed;
    public AudioClip appleSplash;
    public AudioClip birdDie;
    AudioSource audio;
	public GameObject Catapult;
	public GameObject Projectile;
	public GameObject LifeManagement;
	public GameObject PauseButton;
	/// <summary>
	/// Keeps re-runs of Start from starting a second obstacle loop.
	/// </summary>
	bool obstaclesSpawning;
	/// <summary>
	/// Handle to the current throw's DestroyAfter timer so ResetProjectile can stop it.
	/// </summary>
	Coroutine destroyTimer;

	void Awake() {
		// Panels are hidden unless lives are already zero; ResetProjectile re-runs this, so the
		// check also applies between throws.
		if (DataManager.NumberOfLifes != 0) {
			GameOver.SetActive(false);
			BlackBackground.SetActive(false);
		}
		
		// Needs a SpringJoint2D with a connected body at this point; ResetProjectile adds and
		// connects one before calling Awake again.
		spring = GetComponent<SpringJoint2D>();
		catapult = spring.connectedBody.transform;

	}

	void Start() {
		if (instance == null) {
			instance = this;
		}


		LineRendererSetup();
		// Only the origin matters here; Dragging sets the direction each frame before sampling the
		// ray.
		rayToMouse = new Ray(catapult.position, Vector3.zero);
		leftCatapultToProjectile = new Ray(catapultLineFront.transform.position, Vector3.zero);

		// For example, maxStretch 2 gives 4, the squared distance beyond which the drag is
		// clamped.
		maxStretchSqr = maxStretch * maxStretch;

		// Needs the object's Collider2D to be a CircleCollider2D for the radius read below.
		CircleCollider2D circle = GetComponent<Collider2D>() as CircleCollider2D;
		circleRadius = circle.radius;

		// For origins at (-1, 2) and (1, 2) the midpoint is (0, 2, 0); z is forced to 0 for the 2D
		// plane.
		SlingshotMiddleVector = new Vector3((LeftSlingshotOrigin.position.x + RightSlingshotOrigin.position.x) / 2f,
			(LeftSlingshotOrigin.position.y + RightSlingshotOrigin.position.y) / 2f, 0);

		// Obstacles spawn only during play, not while the menu is showing, and one loop serves all
		// later resets.
		if (!obstaclesSpawning && gameObject.activeInHierarchy && !MenuScreen.activeInHierarchy) {
			obstaclesSpawning = true;
			StartCoroutine(SpawnObstacles());
		}

        audio = GetComponent<AudioSource>();



		// The trail stays hidden while the stone rests or is dragged and is turned on at release.
		GetComponent<TrailRenderer>().enabled = false;
		GetComponent<TrailRenderer>().sortingLayerName = "Foreground";
		GetComponent<TrailRenderer>().sortingOrder = 5; 

	}

	/// <summary>
	/// Samples 15 points of the path the stone would take if released now, using the same velocity
	/// formula as OnMouseUp so the preview matches the throw. Example: stone at (0, 0), midpoint at
	/// (0, 2), distance 2 and ThrowSpeed 3 give a start velocity of (0, 12).
	/// </summary>
	void DisplayTrajectoryLineRenderer(float distance) {

		SetTrajectoryLineRenderersActive(true);
		Vector3 v2 = SlingshotMiddleVector - transform.position;
		int segmentCount = 15;
		Vector2[] segments = new Vector2[segmentCount];

		segments[0] = transform.position;

		Vector2 segVelocity = new Vector2(v2.x, v2.y) * ThrowSpeed * distance;

		for (int i = 1; i < segmentCount; i++) {
			// Each point is five physics steps apart; with Unity's default fixed step of 0.02 s
			// that is 0.1 s per point, covering 1.4 s.
			float time = i * Time.fixedDeltaTime * 5;
			// Constant-acceleration position p = p0 + v·t + ½·g·t², using the global 2D gravity
			// and no drag.
			segments[i] = segments[0] + segVelocity * time + 0.5f * Physics2D.gravity * Mathf.Pow(time, 2);

		}

		TrajectoryLineRenderer.SetVertexCount(segmentCount);

		for (int i = 0; i < segmentCount; i++)
			TrajectoryLineRenderer.SetPosition(i, segments[i]);
	}
	
	void SetTrajectoryLineRenderersActive(bool active) {
		TrajectoryLineRenderer.sortingLayerName = "Foreground";
		TrajectoryLineRenderer.sortingOrder = 5; 

		TrajectoryLineRenderer.enabled = active;
	}
	/// <summary>
	/// Runs the drag each frame while held, then manages the spring and band lines, then the
	/// back-button pause.
	/// </summary>
	void Update() {

		if (clickedOn)
			Dragging();

		if (spring != null) {

			// When the stone is loose and its speed has dropped below last frame's, the spring has
			// pulled it past the anchor; removing the joint here lets it fly free from then on.
			if (!GetComponent<Rigidbody2D>().isKinematic && prevVelocity.sqrMagnitude > GetComponent<Rigidbody2D>().velocity.sqrMagnitude) {
				Destroy(spring);
			}

			// Not updated while dragging, so the first comparison after release uses the velocity
			// from before the drag.
			if (!clickedOn)
				prevVelocity = GetComponent<Rigidbody2D>().velocity;

			LineRendererUpdate();
		} else {
			// With the spring gone the stone is in flight, so the bands are hidden until
			// ResetProjectile re-enables them.
			catapultLineFront.enabled = false;
			catapultLineBack.enabled = false;
		}

		// Escape pauses only when none of the overlay screens is open.
		if (Input.GetKeyUp(KeyCode.Escape) && (!GameOver.activeInHierarchy) && (!MenuScreen.activeInHierarchy) && (!MoreGames.activeInHierarchy) && (!PauseGamePopup.activeInHierarchy) && (!GameInstruction.activeInHierarchy)) {
			PauseGame.instance.pauseGameOnDeviceBackButton();
		}
	}

	/// <summary>
	/// Ends a throw that has not hit a LifeLossColliders object within the given time.
	/// </summary>
	IEnumerator DestroyAfter(float seconds) {
		yield return new WaitForSeconds(seconds);

		// ResetProjectile stops this timer, so it fires only for a throw still under way, and only
		// a stone that has left its spring is charged and reset here.
		if (spring == null) {
			NewProjectile();
			CheckLifesNumber();
		}
	}

	/// <summary>
	/// End 0 of each band stays at the band's own position; end 1 follows the stone in
	/// LineRendererUpdate. The back band gets the higher sorting order, so it draws over the front
	/// one.
	/// </summary>
	void LineRendererSetup() {
		catapultLineFront.SetPosition(0, catapultLineFront.transform.position);
		catapultLineBack.SetPosition(0, catapultLineBack.transform.position);

		catapultLineFront.sortingLayerName = "Foreground";
		catapultLineBack.sortingLayerName = "Foreground"; 

		catapultLineFront.sortingOrder = 1;
		catapultLineBack.sortingOrder = 5; 

	}

	/// <summary>
	/// The spring is disabled while the stone is placed by hand so it does not pull against the
	/// drag.
	/// </summary>
	void OnMouseDown() {
		spring.enabled = false;
		clickedOn = true;
	}

	void OnMouseUp() {
		spring.enabled = true;
		// Making the body dynamic hands the stone to the physics engine with the velocity set
		// below.
		GetComponent<Rigidbody2D>().isKinematic = false;
		clickedOn = false;
        GetComponent<AudioSource>().Play();

		SetTrajectoryLineRenderersActive(false);
		GetComponent<TrailRenderer>().enabled = true;

		// The direction vector is not normalised, so speed is ThrowSpeed × distance²: a pull of 1
		// gives ThrowSpeed, a pull of 2 gives four times that.
		float distance = Vector3.Distance(SlingshotMiddleVector, transform.position);
		Vector3 v2 = SlingshotMiddleVector - transform.position;
		GetComponent<Rigidbody2D>().velocity = new Vector2(v2.x, v2.y) * ThrowSpeed * distance;

		// These flags decide on later collisions whether the throw counts as a miss, and start clear
		// for each throw. Apple, Life and Powers hits set TargetGotHitStatus to 1.
		PlayerPrefs.SetInt("StoneThrownStatus", 1);
		PlayerPrefs.SetInt("TargetGotHitStatus", 0);
		PlayerPrefs.SetInt("LifeAppleGotHitStatus", 0);
		PlayerPrefs.SetInt("BadAppleGotHitStatus", 0);
		// Starts the two-second fallback that ends the throw if no LifeLossColliders hit comes
		// first.
		destroyTimer = StartCoroutine(DestroyAfter(2));
	}

	/// <summary>
	/// Moves the stone to the pointer, clamped to maxStretch from the anchor, and refreshes the
	/// preview arc.
	/// </summary>
	void Dragging() {
		// The box collider stays off while dragging; ResetProjectile turns it back on for the next
		// throw.
		GetComponent<BoxCollider2D>().enabled=false;
		Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 catapultToMouse = mouseWorldPoint - catapult.position;

		// Example: with maxStretch 2 and the pointer 3 units away, the stone is placed 2 units
		// from the anchor in the pointer's direction, since the ray direction is normalised.
		if (catapultToMouse.sqrMagnitude > maxStretchSqr) {
			rayToMouse.direction = catapultToMouse;
			mouseWorldPoint = rayToMouse.GetPoint(maxStretch);

		}

		// ScreenToWorldPoint keeps the camera's depth, so z is zeroed to stay on the 2D plane.
		mouseWorldPoint.z = 0f;
		transform.position = mouseWorldPoint;

		float distance = Vector3.Distance(SlingshotMiddleVector, transform.position);
		DisplayTrajectoryLineRenderer(distance);
	}

	void LineRendererUpdate() {
		Vector2 catapultToProjectile = transform.position - catapultLineFront.transform.position;
		leftCatapultToProjectile.direction = catapultToProjectile;
		// Extends the line from the front band origin a little past the stone, by circleRadius /
		// 4.9, and both bands share that point so they wrap around it.
		Vector3 holdPoint = leftCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius / 4.9f);
		catapultLineFront.SetPosition(1, holdPoint);
		catapultLineBack.SetPosition(1, holdPoint);
	}

	void OnCollisionEnter2D(Collision2D collision) {
		// Any contact turns off the trail, so it only shows during the first stretch of flight.
		GetComponent<TrailRenderer>().enabled = false;
		// Apple: +10 points, marks the throw as a hit, plays effects and respawns an apple after a
		// delay.
		if (collision.collider.tag == "Apple") {
            PlayerPrefs.SetInt("TargetGotHitStatus", 1);
            audio.PlayOneShot(appleSplash, 1F);
			// The Points object is instantiated below, so its sprite is set first to decide what
			// the spawned copy shows.
			if (Points.GetComponent<SpriteRenderer>().sprite.name != "+10") {
				Points.GetComponent<SpriteRenderer>().sprite = PointsSprite;
			}
			GameObject pointsObj = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
			
			Destroy(pointsObj, 1F);
            DataManager.CurrentScore += 10;
            GameObject leafParticles = Instantiate(LeafParticles, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
            
            
            GameObject hitSpark = Instantiate(HitSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
            
            GameObject cuttedApple = Instantiate(CuttedApple, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;

            Destroy(leafParticles, 5F);
            Destroy(hitSpark, 5F);
            Destroy(cuttedApple, 5F);

         
            // Targets are deactivated rather than destroyed, so the spawners can reactivate them
            // from the pools.
            collision.collider.gameObject.SetActive(false);
            StartCoroutine(NewApple());

		}
		// BadApple: costs a life when lives are 1 to 3 and does not set TargetGotHitStatus.
		if (collision.collider.tag == "BadApple") {
            audio.PlayOneShot(appleSplash, 1F);
			GameObject lossLife = Instantiate(LossLife, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
			Destroy(lossLife, 1F);
			if (DataManager.NumberOfLifes <= 3 && DataManager.NumberOfLifes >= 1) {
				DataManager.NumberOfLifes--;
				// These two flags stop the later LifeLossColliders hit and the timer path from
				// charging the same throw again.
				PlayerPrefs.SetInt("BadAppleGotHitStatus", 1);
				PlayerPrefs.SetInt("StoneThrownStatus", 0);
				CheckLifesNumber();
			}
            

            GameObject leafParticles = Instantiate(LeafParticles, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;


			GameObject hitSpark = Instantiate(HitSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
            
            GameObject cuttedApple = Instantiate(CuttedApple, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
            Destroy(leafParticles, 5F);
            Destroy(hitSpark, 5F);
            Destroy(cuttedApple, 5F);

			collision.collider.gameObject.SetActive(false);
            
		}
		// Life: counts as a hit and adds a life only while lives are at most 2, so lives never go
		// above 3 this way.
		if (collision.collider.tag == "Life") {
            PlayerPrefs.SetInt("TargetGotHitStatus", 1);
            audio.PlayOneShot(appleSplash, 1F);
			if (Points.GetComponent<SpriteRenderer>().sprite.name != "+1") {
				Points.GetComponent<SpriteRenderer>().sprite = PlusLifeSprite;
			}
			
			GameObject pointsObj = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
			
			Destroy (pointsObj,  1F);
            GameObject leafParticles = Instantiate(LeafParticles, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
            
            

            GameObject hitSpark = Instantiate(GreenHitSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
           
            GameObject cuttedApple = Instantiate(GreenCuttedApple, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;

            Destroy(leafParticles, 5F);
            Destroy(hitSpark, 5F);
            Destroy(cuttedApple, 5F);

			if (DataManager.NumberOfLifes <= 2) {
				// Set only when a life was actually gained, so the LifeLossColliders check
				// consumes it just in that case.
				PlayerPrefs.SetInt("LifeAppleGotHitStatus", 1);
				DataManager.NumberOfLifes++;
			}
			collision.collider.gameObject.SetActive(false);
		}
		// Bird: hiding the pause button and setting lives to zero sends CheckLifesNumber into the
		// game-over branch at once.
		if (collision.collider.tag == "Bird") {
			PauseButton.SetActive(false);
            audio.PlayOneShot(birdDie, 1F);
            GameObject birdSpark = Instantiate(BirdSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
            
            Destroy(birdSpark, 2F);




			DataManager.NumberOfLifes = 0;
			CheckLifesNumber();
			collision.collider.gameObject.SetActive(false);
		}

		// Powers: always counts as a hit and is deactivated; only the names Power2 and Power3
		// award points, 20 and 30 respectively, with one points popup per 10.
		if (collision.collider.tag == "Powers") {
            PlayerPrefs.SetInt("TargetGotHitStatus", 1);
			if (Points.GetComponent<SpriteRenderer>().sprite.name != "+10") {
				Points.GetComponent<SpriteRenderer>().sprite = PointsSprite;
			}

			if (collision.collider.name == "Power2") {
				GameObject pointsObj = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				Destroy(pointsObj,  1F);
				// Popups are stacked 0.5 units apart downward so each +10 is visible.
				GameObject pointsObj2 = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y - 0.5f, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				Destroy(pointsObj2,  1F);

				DataManager.CurrentScore += 20;
				
				GameObject leafParticles = Instantiate(LeafParticles, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				
				GameObject hitSpark = Instantiate(HitSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				GameObject cuttedApple = Instantiate(CuttedApple, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				GameObject cuttedApple2 = Instantiate(CuttedApple, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				
				Destroy(leafParticles, 5F);
				Destroy(hitSpark, 5F);
				Destroy(cuttedApple, 5F);
				Destroy(cuttedApple2, 5F);
				
			} else if (collision.collider.name == "Power3") {
				GameObject pointsObj = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				Destroy(pointsObj,  1F);
				GameObject pointsObj2 = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y - 0.5f, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				Destroy(pointsObj2,  1F);
				GameObject pointsObj3 = Instantiate(Points, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y - 1, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				Destroy(pointsObj3,  1F);

				DataManager.CurrentScore += 30;
				
				GameObject leafParticles = Instantiate(LeafParticles, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				
				GameObject hitSpark = Instantiate(HitSpark, new Vector3(collision.collider.transform.position.x, collision.collider.transform.position.y, collision.collider.transform.position.z), Quaternion.identity) as GameObject;
				
				GameObject cuttedApple = Instantiate(CuttedApple, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				GameObject cuttedApple2 = Instantiate(CuttedApple, new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				GameObject cuttedApple3 = Instantiate(CuttedApple, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				
				Destroy(leafParticles, 5F);
				Destroy(hitSpark, 5F);
				Destroy(cuttedApple, 5F);
				Destroy(cuttedApple2, 5F);
				Destroy(cuttedApple3, 5F);

			}

            collision.collider.gameObject.SetActive(false);

		}

		// Checks the flags in order and consumes the first that matches, so a throw that already
		// gained a life or lost one to a bad apple is not charged a miss.
		if (collision.collider.tag == "LifeLossColliders") {
			if (this.gameObject.tag == "Stone") {
				if (PlayerPrefs.GetInt("LifeAppleGotHitStatus") == 1) {
					PlayerPrefs.SetInt("LifeAppleGotHitStatus", 0);
				} else if(PlayerPrefs.GetInt("BadAppleGotHitStatus") == 1) {
					PlayerPrefs.SetInt("BadAppleGotHitStatus", 0);
				} else if (PlayerPrefs.GetInt("TargetGotHitStatus") == 1) {
					

				}else if ((PlayerPrefs.GetInt("StoneThrownStatus") == 1) && (PlayerPrefs.GetInt("TargetGotHitStatus") == 0)) {
					DataManager.NumberOfLifes--;
					CheckLifesNumber();
					PlayerPrefs.SetInt("StoneThrownStatus", 0);
				} 
			}
			
			// After game over the stone is left alone, since CheckLifesNumber has already
			// scheduled its destruction.
			if (!GameOver.activeInHierarchy) {
				ResetProjectile();
			}
		}
	}

	/// <summary>
	/// Applies the same miss rule as the LifeLossColliders branch, then resets the stone unless the
	/// game is over.
	/// </summary>
	public void NewProjectile() {
		if ((PlayerPrefs.GetInt("StoneThrownStatus") == 1) && (PlayerPrefs.GetInt("TargetGotHitStatus") == 0)) {
			DataManager.NumberOfLifes--;
			CheckLifesNumber ();
			PlayerPrefs.SetInt("StoneThrownStatus", 0);
		} 
		if (!GameOver.activeInHierarchy) {
			ResetProjectile();
		}
	}
	
	public void ResetProjectile() {
		
		// The timer of the throw that ended here must not charge or reset the next throw.
		if (destroyTimer != null) {
			StopCoroutine(destroyTimer);
		}
		// The start position comes from AssignLeftPositionNew, stored when the screen loaded.
		gameObject.transform.position = AssignLeftPositionNew.instance.ProjectileOriginalPositionAfterScreenLoad;
		gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		
		// A new joint is needed because Update destroyed the old one during flight; distance 1, no
		// damping and frequency 5 pull the stone back to rest.
		gameObject.AddComponent<SpringJoint2D>();
		GetComponent<SpringJoint2D>().autoConfigureDistance = false;
		GetComponent<SpringJoint2D>().distance = 1f;
		
		GetComponent<SpringJoint2D>().dampingRatio = 0;
		GetComponent<SpringJoint2D>().frequency = 5;
		
		spring = GetComponent<SpringJoint2D>();
		
		// Reconnects to the same anchor body, so catapult still refers to the same transform
		// afterwards.
		GetComponent<SpringJoint2D>().connectedBody = catapult.GetComponent<Rigidbody2D>();
		catapult = spring.connectedBody.transform;
		
		
		catapultLineFront.enabled = true;
		catapultLineBack.enabled = true;
		
		GetComponent<BoxCollider2D>().enabled=true;
		// Re-running Awake and Start refreshes the cached spring, rays, midpoint and stretch
		// limit; the guards in Start keep instance and the obstacle loop single.
		Awake();
		Start();
		
	}

	/// <summary>
	/// After two seconds spawns an apple; every sixth call also spawns a life, since the stored
	/// count climbs 0 to 5 and the call that finds 5 spawns and resets it to 0.
	/// </summary>
	IEnumerator NewApple() {
		yield return new WaitForSeconds(2);
		int count = PlayerPrefs.GetInt("NewLifeGenerationCount");
		if (count == 5) {

			SpawnLifeAndPower ();
			PlayerPrefs.SetInt("NewLifeGenerationCount", 0);
		} else {
			count++;
			PlayerPrefs.SetInt("NewLifeGenerationCount", count);
		}
		GenerateNewApple();
	}

	/// <summary>
	/// Tries up to Apples.Length random indices and activates the first inactive apple found; if
	/// every try lands on an active apple, none is spawned. Setting i to the length ends the loop.
	/// </summary>
	public void GenerateNewApple() {
			int appleIndex = UnityEngine.Random.Range(0, Apples.Length);
			for (int i = 0; i < Apples.Length; i++) {
				GameObject newApple = Apples[appleIndex];
				if (!newApple.activeInHierarchy) {
					newApple.SetActive(true);
					i = Apples.Length;

                    int count = PlayerPrefs.GetInt("BadAppleSpawnCount");
                    // Every third spawned apple (count 0, 1, 2) reshuffles the bad apples: all are
                    // hidden, then one random one is shown, and since all were just hidden the
                    // first pick always succeeds.
                    if (count == 2)
                    {
                        for (int j = 0; j < BadApples.Length; j++)
                        {
                            GameObject badApple = BadApples[j];
                            badApple.SetActive(false);
                        }
                        int badAppleIndex = UnityEngine.Random.Range(0, BadApples.Length);
                        for (int j = 0; j < BadApples.Length; j++)
                        {
                            GameObject badApple = BadApples[badAppleIndex];
                            if (!badApple.activeInHierarchy)
                            {
                                badApple.SetActive(true);
                                j = BadApples.Length;
                            }
                            else
                            {
                                badAppleIndex = UnityEngine.Random.Range(0, BadApples.Length);
                            }
                        }
                        PlayerPrefs.SetInt("BadAppleSpawnCount", 0);
                    }
                    else
                    {
                        count++;
                        PlayerPrefs.SetInt("BadAppleSpawnCount", count);
                    }
				} else {
					appleIndex = UnityEngine.Random.Range(0, Apples.Length);
				}
			}

		StopCoroutine("NewApple");
	}

	public void CheckLifesNumber() {
		// Destroy is deferred to the end of the frame, so the game-over steps below still run on
		// this object, once: a later call finds the game-over panel showing.
		if (DataManager.NumberOfLifes == 0 && !GameOver.activeInHierarchy) {
			Destroy (gameObject);
			DataManager.SaveNewScore();
			StopCoroutine("SpawnObstacles");
			DisableAllBirdOnGameOver();
			BlackBackground.SetActive(true);
			// The interstitial is shown unless the stored no-ads flag equals 1.
			if (PlayerPrefs.GetInt("AppleShooterNoAds") != 1) {
				GoogleAds.instance.admobInterstitial ();
			}
			Catapult.SetActive(false);
			LifeManagement.SetActive(false);
			GameOver.SetActive(true);
			PauseButton.SetActive(false);
			// Both texts are filled from PlayerPrefs after SaveNewScore has run above.
			CurrentScoreText.GetComponent<TextMesh>().text = "Current Score: " + PlayerPrefs.GetInt("currentScore").ToString();
			HighScoreText.GetComponent<TextMesh>().text = "High Score: " + PlayerPrefs.GetInt("Highscore").ToString();
		}
	}

	/// <summary>
	/// Uses the same random probing as GenerateNewApple to show one hidden life, which is hidden
	/// again after seven seconds if still there.
	/// </summary>
	void SpawnLifeAndPower() {
	
		int lifeIndex = UnityEngine.Random.Range(0, Lifes.Length);
		for (int i = 0; i < Lifes.Length; i++) {
			GameObject newLife = Lifes[lifeIndex];
			if (!newLife.activeInHierarchy) {
				newLife.SetActive(true);
				i = Lifes.Length;
				
				StartCoroutine(WaitingTimeToDestroyLifes(newLife));
				if (i == 1 || i == 3) {
					// Range with integer bounds excludes the upper one, so only Powers[0] or
					// Powers[1] can be picked.
					int powerIndex = UnityEngine.Random.Range(0, 2);
					GameObject newPower = Powers[powerIndex];
					if ((powerIndex == 0) && (!newPower.activeInHierarchy)) {
						newPower.SetActive(true);
					}else if ((powerIndex == 1) && (!newPower.activeInHierarchy)) {
						newPower.SetActive(true);
					}
					// The chosen power is hidden after five seconds if it was not hit.
					StartCoroutine(WaitingTimeToDestroyPowers(newPower));
				}
			} else {
				lifeIndex = UnityEngine.Random.Range(0, Lifes.Length);
			}
		}
	}

	/// <summary>
	/// A life that was hit is already inactive, so only an unhit one is hidden after seven seconds.
	/// </summary>
	IEnumerator WaitingTimeToDestroyLifes(GameObject lifeObj) {
		yield return new WaitForSeconds(7);
		if (lifeObj.activeInHierarchy) {
			lifeObj.SetActive(false);
		}
		yield return null;
		StopCoroutine("WaitingTimeToDestroyLifes");
	}

	/// <summary>
	/// Every ten seconds picks a random obstacle; if it is already showing, that round spawns
	/// nothing, otherwise it is shown for ten seconds.
	/// </summary>
	IEnumerator SpawnObstacles() {
		while(true) {

			yield return new WaitForSeconds(10);

			int randXPos = UnityEngine.Random.Range(0, 1);
			int obstacleIndex = UnityEngine.Random.Range(0, Obstacles.Length);
			
			
			if (randXPos == 0) {
				GameObject newObstacle = Obstacles[obstacleIndex];
				if (!newObstacle.activeInHierarchy) {
					newObstacle.SetActive(true);
					StartCoroutine(SetActiveFalseAfter(newObstacle, 10f));
				}
			}
			if (randXPos == 1) {
				GameObject newObstacle = Obstacles[obstacleIndex];
				if (!newObstacle.activeInHierarchy) {
					newObstacle.SetActive(true);
					StartCoroutine(SetActiveFalseAfter(newObstacle, 10f));
				}
			}
		}
	}

	/// <summary>
	/// Hides the object after the delay unless something already hid it.
	/// </summary>
	IEnumerator SetActiveFalseAfter(GameObject gameObj, float seconds) {
		yield return new WaitForSeconds(seconds);
		if (gameObj.activeInHierarchy) {
			gameObj.SetActive(false);
		}
	}

	/// <summary>
	/// Hides every tagged bird at game over; FindGameObjectsWithTag returns only active objects.
	/// </summary>
	void DisableAllBirdOnGameOver() {
		GameObject[] birds = GameObject.FindGameObjectsWithTag("Bird");
		for (int i = 0; i < birds.Length; i++) {
			if (birds[i].activeInHierarchy) {
				birds[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// A power that was hit is already inactive, so only an unhit one is hidden after five seconds.
	/// </summary>
	IEnumerator WaitingTimeToDestroyPowers(GameObject powerObj) {
		yield return new WaitForSeconds(5);
		if (powerObj.activeInHierarchy) {
			powerObj.SetActive(false);
		}
		yield return null;
		StopCoroutine("WaitingTimeToDestroyPowers");
	}
}
