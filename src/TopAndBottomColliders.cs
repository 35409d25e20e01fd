/*
 * At Start, widens a horizontal wall sprite well past the camera's view width and lowers the
 * bottom one by 2 units. It destroys any CuttedApple that hits it.
 */
using UnityEngine;

public class TopAndBottomColliders : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Start () {
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight * Screen.width / Screen.height;

		Sprite sprite = spriteRenderer.sprite;
		float spriteWidth = sprite.textureRect.width / sprite.pixelsPerUnit;
		// Example: orthographicSize 5 on a 16:9 screen gives a width of about 17.8. A 2-unit-wide
		// sprite then gets x scale 8.9 + 27.5 = 36.4, and y scale 2.
		spriteRenderer.transform.localScale = new Vector3 (cameraWidth / spriteWidth+ 27.5f, 2f);

		if (gameObject.name == "BottomColliders") {
			spriteRenderer.transform.position = new Vector3 (spriteRenderer.transform.position.x, spriteRenderer.transform.position.y - 2f, spriteRenderer.transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collision){
		if (collision.collider.tag == "CuttedApple") {
			Destroy(collision.collider.gameObject);
		}
	}
}
