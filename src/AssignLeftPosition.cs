using UnityEngine;

/// <summary>
/// 
/// Catapaut Position set when Game Screen Load's...
/// 
/// </summary>
public class AssignLeftPosition : MonoBehaviour {
	public static AssignLeftPosition instance;
	public Vector3 CatapautOriginalPosition;	// Store Original Position of Catapaut
	// Use this for initialization
	void Start () {
		// Only the first instance registers, but every instance still positions itself.
		if (instance == null) {
			instance=this;
		}
		// The catapult is anchored at 20% of width and 25% of height, so it keeps the same
		// relative place on any resolution.
		transform.position = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width * 0.2f,Screen.height * 0.25f, Camera.main.nearClipPlane));
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0f);
		// The position is saved after z is set to 0.
		CatapautOriginalPosition = transform.position;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
