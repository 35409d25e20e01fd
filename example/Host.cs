// The engine's part for this game, and no more: it loads scene 0, "Main", runs frames of 0.02 s
// and turns typed commands into the player's taps, drags and keys and the physics' collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host {
	const float FrameTime = 0.02f;
	/// <summary>
	/// Set by drag and cleared by release and Start, so release refuses a stone that no drag has
	/// picked up.
	/// </summary>
	static bool holding;

	/// <summary>
	/// Reads commands until input ends; a command that throws, as one missing its argument does,
	/// prints the error and the loop goes on.
	/// </summary>
	public static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	public static void Start () {
		Screen.width = 800;
		Screen.height = 480;
		Engine.levels = new[] { new KeyValuePair<string, Action> ("Main", MainScene.Build) };
		holding = false;
		Application.LoadLevel (0);
		// LoadLevel only records the index; without this Frame the scene would not exist for the
		// first command.
		Frame ();
	}

	// A frame that loads a scene is followed by the new scene's first frame.
	static void Frame () {
		if (Engine.Step (FrameTime)) {
			Engine.Step (FrameTime);
		}
	}

	public static void Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject stone = GameObject.FindGameObjectsWithTag ("Stone").FirstOrDefault ();
		switch (words.Length == 0 ? "" : words[0]) {
		case "click":
			// Find skips inactive objects, so a button whose panel is hidden reports that it is
			// not on screen.
			GameObject button = GameObject.Find (words[1]);
			if (button == null) {
				Console.WriteLine (words[1] + " is not on screen");
				return;
			}
			button.SendMessage ("OnMouseUpAsButton");
			Frame ();
			Console.WriteLine ("clicked " + words[1]);
			break;
		case "drag":
			if (Body (stone) == null) {
				Console.WriteLine ("the stone can't be taken now");
				return;
			}
			stone.SendMessage ("OnMouseDown");
			holding = true;
			// X and Y are pixels on the 800 by 480 screen from Start; with the camera at the
			// origin and size 5, Camera.ScreenToWorldPoint maps drag 400 240 to x, y (0, 0) and
			// drag 0 240 to about (-8.33, 0).
			Input.mousePosition = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0f);
			Frame ();
			Console.WriteLine ("stone pulled to " + Place (stone));
			break;
		case "release":
			if (!holding || stone == null) {
				Console.WriteLine ("the stone is not held");
				return;
			}
			holding = false;
			stone.SendMessage ("OnMouseUp");
			Frame ();
			Vector2 v = stone.GetComponent<Rigidbody2D> ().velocity;
			Console.WriteLine (string.Format ("stone let go at ({0:0.00}, {1:0.00}) per second", v.x, v.y));
			break;
		case "hit":
			// With two words A is the stone, so hit Apple1 sends the stone into Apple1; B is
			// always the last word.
			GameObject a = words.Length > 2 ? GameObject.Find (words[1]) : stone;
			GameObject b = GameObject.Find (words[words.Length - 1]);
			Collider2D colliderA = Body (a), colliderB = Body (b);
			if (colliderA == null || colliderB == null) {
				Console.WriteLine ("no such collision on screen");
				return;
			}
			a.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = colliderB });
			b.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = colliderA });
			Frame ();
			Console.WriteLine (a.name + " hit " + b.name);
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (words[1], out key)) {
				Console.WriteLine ("no key " + words[1]);
				return;
			}
			// Step clears keyUp after the next frame's Updates, so GetKeyUp reports the key for
			// that frame only.
			Input.keyUp = key;
			Frame ();
			Console.WriteLine ("key " + key + " released");
			break;
		case "wait":
			float seconds = float.Parse (words[1]);
			// Rounded to even: wait 1 runs 50 frames, while wait 0.01 gives 0.5 and runs none.
			for (int i = 0; i < Math.Round (seconds / FrameTime); i++) {
				Frame ();
			}
			Console.WriteLine ("waited " + seconds + " s");
			break;
		case "show":
			foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
				string shown = o.name + " " + Place (o);
				TextMesh text = o.GetComponent<TextMesh> ();
				SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
				if (text != null) {
					shown += " \"" + text.text + "\"";
				}
				if (sprite != null && sprite.sprite != null) {
					shown += " [" + sprite.sprite.name + "]";
				}
				Console.WriteLine (shown);
			}
			break;
		default:
			Console.WriteLine ("commands: click NAME, drag X Y, release, hit NAME, hit A B, key Escape, wait SECONDS, show");
			break;
		}
	}

	// The object's collider, where the physics would see one.
	static Collider2D Body (GameObject o) {
		Collider2D c = o == null ? null : o.GetComponent<Collider2D> ();
		// A disabled collider counts as none, and of the stone's two colliders only the first
		// added, the circle, is checked.
		return c != null && c.enabled ? c : null;
	}

	static string Place (GameObject o) {
		return string.Format ("({0:0.00}, {1:0.00})", o.transform.position.x, o.transform.position.y);
	}
}
