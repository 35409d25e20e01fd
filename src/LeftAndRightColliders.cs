/*
 * At Start, stretches a side wall sprite to 2.5 times the camera's view height, then shifts it 1.6
 * units outward. It destroys any object tagged CuttedApple that hits it.
 */
using UnityEngine;

public class LeftAndRightColliders : MonoBehaviour {
	public SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Start () {
		float cameraHeight = Camera.main.orthographicSize * 2;
		
		Sprite sprite = spriteRenderer.sprite;
		float spriteheight = sprite.textureRect.height / sprite.pixelsPerUnit;
		// Example: orthographicSize 5 gives a view height of 10. A sprite 2 units tall then gets y
		// scale 10 / 2 * 2.5 = 12.5, and x scale stays 2.
		spriteRenderer.transform.localScale = new Vector3 (2f, cameraHeight / spriteheight * 2.5f);
		
		if (gameObject.name == "LeftColliders") {
			spriteRenderer.transform.position = new Vector3 (spriteRenderer.transform.position.x - 1.6f, spriteRenderer.transform.position.y, spriteRenderer.transform.position.z);
		} else {
			spriteRenderer.transform.position = new Vector3 (spriteRenderer.transform.position.x + 1.6f, spriteRenderer.transform.position.y, spriteRenderer.transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter2D(Collision2D collision){
		if (collision.collider.tag == "CuttedApple") {
			Destroy (collision.collider.gameObject);
		}
	}
}
