/*
 * Places the object at one of nine screen anchors once, at Start. It builds a screen-space point
 * from the chosen corner or edge plus a pixel offset, and converts it to world space through the
 * main camera. It then adds world-space nudges and flattens z to 0.
 */
using UnityEngine;

public class Align : MonoBehaviour
{
	public enum Alignment
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	};
	public Alignment alignment;
	public float xPosition;
	public float yPosition;
	[HideInInspector]
	public Vector2 offset=Vector2.zero;

	void Start ()
	{
		AlignGameObject (alignment, offset);
	}

	void AlignGameObject (Alignment anchor, Vector2 off)
	{
		Transform c = Camera.main.transform;
		// The camera-to-object vector projected on the camera's forward axis gives the object's
		// depth. That depth becomes the screen point's z, so ScreenToWorldPoint lands at the same
		// distance from the camera.
		float d = Vector3.Project (c.position - this.transform.position, c.forward).magnitude;
		var v = new Vector3 (0, 0, d);
		// Screen y grows upward, which is why Upper uses Screen.height.
		switch (anchor) {
		case Alignment.UpperLeft:
			v.x = 0 + off.x;
			v.y = Screen.height + off.y;
			break;
		case Alignment.UpperCenter:
			v.x = Screen.width / 2f + off.x;
			v.y = Screen.height + off.y;
			break;
		case Alignment.UpperRight:
			v.x = Screen.width+off.x;
			v.y = Screen.height+off.y;
			break;
		case Alignment.MiddleLeft:
			v.x = 0+off.x;
			v.y = Screen.height / 2f + off.y;
			break;
		case Alignment.MiddleCenter:
			// Example: on a 1920x1080 screen with zero offset, MiddleCenter gives the screen point
			// (960, 540, d).
			v.x = Screen.width / 2f + off.x;
			v.y = Screen.height / 2f + off.y;
			break;
		case Alignment.MiddleRight:
			v.x = Screen.width+off.x;
			v.y = Screen.height / 2f + off.y;
			break;
		case Alignment.LowerLeft:
			v.x = 0 + off.x;
			v.y = 0 + off.y;
			break;
		case Alignment.LowerCenter:
			v.x = Screen.width / 2f + off.x;
			v.y = 0+off.y;
			break;
		case Alignment.LowerRight:
			v.x = Screen.width + off.x;
			v.y = 0+off.y;
			break;
		}

		this.transform.position = Camera.main.ScreenToWorldPoint (v);
		this.transform.position = new Vector3 (this.transform.position.x + xPosition, this.transform.position.y + yPosition, 0f);
	}
}
