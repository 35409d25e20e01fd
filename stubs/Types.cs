// Stand-in for the Unity engine, not the engine: the math types, components and services that the
// game's scripts use. Nothing is drawn or heard; collisions are delivered by the host.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2 (0f, 0f); }
		}
		public float sqrMagnitude {
			get { return x * x + y * y; }
		}
		public float magnitude {
			get { return (float)Math.Sqrt (sqrMagnitude); }
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2 (a.x + b.x, a.y + b.y);
		}
		public static Vector2 operator * (Vector2 a, float d) {
			return new Vector2 (a.x * d, a.y * d);
		}
		public static Vector2 operator * (float d, Vector2 a) {
			return a * d;
		}
		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0f, 0f, 0f); }
		}
		public float magnitude {
			get { return (float)Math.Sqrt (Dot (this, this)); }
		}
		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}
		public static Vector3 Project (Vector3 vector, Vector3 onNormal) {
			// With a zero onNormal this divides by zero and gives NaN, unlike Unity, which returns
			// a zero vector.
			return onNormal * (Dot (vector, onNormal) / Dot (onNormal, onNormal));
		}
	}

	// Kept as Euler angles in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion (); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public struct Ray {
		public Vector3 origin;
		Vector3 dir;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			dir = direction.normalized;
		}

		public Vector3 direction {
			get { return dir; }
			set { dir = value.normalized; }
		}

		public Vector3 GetPoint (float distance) {
			return origin + dir * distance;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Pow (float f, float p) {
			return (float)Math.Pow (f, p);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public class HideInInspector : Attribute {
	}

	public class DisallowMultipleComponent : Attribute {
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored: adding a script here adds nothing for it, unlike Unity, which adds
		/// the required component along with the script.
		/// </summary>
		public RequireComponent (Type type) {
		}
	}

	// An orthographic camera looking along +z, as a 2D scene's does.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			// With no active MainCamera this throws IndexOutOfRangeException, unlike Unity, which
			// gives null.
			get { return GameObject.FindGameObjectsWithTag ("MainCamera")[0].GetComponent<Camera> (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			// Camera rotation is ignored here, unlike Unity, which maps the point through the
			// camera's full transform.
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return transform.position + new Vector3 ((p.x / Screen.width * 2f - 1f) * halfWidth, (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
		}
	}

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		Vector3[] points = new Vector3[2];

		public int positionCount {
			get { return points.Length; }
		}

		public void SetVertexCount (int count) {
			Array.Resize (ref points, count);
		}

		public void SetPosition (int index, Vector3 position) {
			points[index] = position;
		}

		public Vector3 GetPosition (int index) {
			return points[index];
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	// Art is not loaded: a sprite is its name, its rectangle in pixels and its pixels per unit.
	public class Sprite : Object {
		public Rect textureRect;
		public float pixelsPerUnit;

		public Sprite (string name, Rect textureRect, float pixelsPerUnit) {
			this.name = name;
			this.textureRect = textureRect;
			this.pixelsPerUnit = pixelsPerUnit;
		}
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2 (0f, -9.81f);
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
	}

	public class SpringJoint2D : Behaviour {
		public bool autoConfigureDistance = true;
		public float distance = 1f;
		public float dampingRatio;
		public float frequency = 1f;
		public Rigidbody2D connectedBody;
	}

	public class Collider2D : Behaviour {
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {
		public Collider2D collider;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true once set in this stub; in Unity it turns false when the clip ends
		/// or the source is stopped.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) {
		}
	}
}
