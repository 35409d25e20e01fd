// Stand-in for the Unity engine, not the engine: scene objects, components, the frame loop,
// coroutines and scene loading, written from what the game's scripts call. The host program builds
// the scene, runs the frames and delivers input and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			return Alive (a) ? (object)a == (object)b : !Alive (b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public static implicit operator bool (Object o) {
			return Alive (o);
		}
		static bool Alive (Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					copy.Attach ((Component)c.MemberwiseClone ());
				}
			}
			copy.SetActive (source.activeSelf);
			return copy;
		}

		// Done at the end of the frame, or at the end of the first frame after the delay.
		public static void Destroy (Object obj, float t = 0f) {
			Engine.doomed.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		internal virtual void Kill () {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			if (value) {
				Engine.WakeAll ();
			}
		}

		internal T Attach<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = Attach (new T ());
			Engine.WakeAll ();
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Calls the method of that name, public or private, on each script of the object.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (script, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		internal override void Kill () {
			base.Kill ();
			Engine.objects.Remove (this);
			foreach (Component c in components) {
				c.Kill ();
			}
			foreach (GameObject child in Engine.objects.Where (o => (object)o.transform.parent == transform).ToList ()) {
				child.Kill ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
		public string tag {
			get { return gameObject.tag; }
		}
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal override void Kill () {
			base.Kill ();
			if (!gameObject.destroyed) {
				gameObject.components.Remove (this);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs to the first yield now; the frame loop resumes it.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine r = new Coroutine { owner = this, steps = routine };
			Engine.routines.Add (r);
			Engine.Resume (r);
			return r;
		}

		// A coroutine that stops itself finishes its current step.
		public void StopCoroutine (Coroutine routine) {
			Engine.routines.Remove (routine);
		}

		// The engine stops by name only the coroutines started by name, and the scripts start none.
		public void StopCoroutine (string methodName) {
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator steps;
		internal float until;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent;

		public Vector3 forward {
			get {
				Vector3 a = rotation.eulerAngles * (float)(Math.PI / 180);
				return new Vector3 ((float)(Math.Sin (a.y) * Math.Cos (a.x)), (float)-Math.Sin (a.x), (float)(Math.Cos (a.y) * Math.Cos (a.x)));
			}
		}
	}

	// The host's side of the engine: the loaded scene and the frame step.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static KeyValuePair<string, Action>[] levels = new KeyValuePair<string, Action>[0];
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		internal static int levelToLoad = -1;
		static bool loading;

		// One frame: Start where due, Update, coroutines, physics, then destruction and a scene
		// load. Tells whether a scene was loaded.
		public static bool Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour s in scripts) {
				if (Runs (s) && !s.started) {
					s.started = true;
					Call (s, "Start");
				}
			}
			// An object shown during the Updates gets its first Update next frame.
			foreach (MonoBehaviour s in scripts.Where (Runs).ToList ()) {
				if (Runs (s) && s.started) {
					Call (s, "Update");
				}
			}
			foreach (Coroutine r in routines.ToList ()) {
				if (Time.time >= r.until && routines.Contains (r)) {
					Resume (r);
				}
			}
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy)) {
				Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
				if (body != null && !body.isKinematic) {
					body.velocity += Physics2D.gravity * Time.deltaTime;
					o.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				}
			}
			Input.keyUp = KeyCode.None;
			foreach (KeyValuePair<Object, float> d in doomed.ToList ()) {
				if (d.Value <= Time.time) {
					doomed.Remove (d);
					d.Key.Kill ();
				}
			}
			if (levelToLoad < 0) {
				return false;
			}
			foreach (GameObject o in objects.ToList ()) {
				o.Kill ();
			}
			Application.loadedLevel = levelToLoad;
			Application.loadedLevelName = levels[levelToLoad].Key;
			levelToLoad = -1;
			loading = true;
			levels[Application.loadedLevel].Value ();
			loading = false;
			WakeAll ();
			return true;
		}

		static bool Runs (MonoBehaviour s) {
			return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
		}

		// Awake, once, for each script of an active object, after the scene has set its fields.
		internal static void WakeAll () {
			if (loading) {
				return;
			}
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy).ToList ()) {
				foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour> ().Where (s => !s.awoken).ToList ()) {
					s.awoken = true;
					Call (s, "Awake");
				}
			}
		}

		internal static void Call (MonoBehaviour script, string methodName, object value = null) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal static void Resume (Coroutine r) {
			if (r.owner.destroyed || !r.steps.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0f : wait.seconds);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;

		// The scene is replaced at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
		public const float fixedDeltaTime = 0.02f;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode keyUp;

		public static bool GetKeyUp (KeyCode key) {
			return key == keyUp;
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}
}
