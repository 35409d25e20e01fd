using UnityEngine;

public class FromLeft : MonoBehaviour {
	public float xPosition;
	public float yPosition;
	// Use this for initialization
	void Start () {
		// The object is anchored at 15% of width and 25% of height, then z is set to 0 for the 2D
		// plane.
		transform.position = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width * 0.15f,Screen.height * 0.25f, Camera.main.nearClipPlane));
		transform.position = new Vector3 (transform.position.x + xPosition, transform.position.y + yPosition, 0f);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
