using UnityEngine;

/// <summary>
/// 
/// Projectile Position set when Game Screen Load's...
/// 
/// </summary>
public class AssignLeftPositionNew : MonoBehaviour {
	public static AssignLeftPositionNew instance;
	public Vector3 ProjectileOriginalPositionAfterScreenLoad;	// Store Original Position of Projectile
	// Use this for initialization
	void Start () {
		// Only the first instance registers, but every instance still positions itself.
		if (instance == null) {
			instance=this;
		}
		// The projectile rests at 13% of width and 20% of height, left of and below the catapult
		// anchor at 20% and 25%.
		transform.position = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width * 0.13f,Screen.height * 0.2f, Camera.main.nearClipPlane));
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0f);
		// The position is saved after z is set to 0.
		ProjectileOriginalPositionAfterScreenLoad = transform.position;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
