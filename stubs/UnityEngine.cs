// Stand-in for the Unity engine: only the members that the game's scripts, the example and the tests call,
// each doing what Unity does with them, and Host, a plain frame loop in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// In Unity destruction waits until after the current update loop, and a component can be
		/// destroyed alone. Here the flag is set at once, and only a GameObject can be passed.
		/// </summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).destroyed = true;
		}

		public static Object FindObjectOfType (Type type) {
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (string type) { return components.FirstOrDefault (c => c.GetType ().Name == type); }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the method on every script of this object; a method that returns IEnumerator runs as a coroutine.
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Host.Call (behaviour, methodName, value);
			}
			if (!received) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		// Setting the parent keeps the world position, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		/// <summary>
		/// World position is the parents' positions added together. Unity also applies parent
		/// rotation and scale.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			double degrees = 180 / Math.PI;
			rotation = new Quaternion { eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * degrees), (float)(Math.Atan2 (d.x, d.z) * degrees), 0) };
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Host.Routine running = new Host.Routine { owner = this, body = routine };
			Host.routines.Add (running);
			Host.Step (running);
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Rigidbody : Component { public bool isKinematic; }
	public class CharacterJoint : Component { public Rigidbody connectedBody; }
	public class Collider : Component { }
	public class Renderer : Component { public bool enabled = true; }
	public class Camera : Behaviour { public float farClipPlane = 1000, orthographicSize = 5; }
	public class AudioListener : Behaviour { }
	public class Material : Object { }

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion { public Vector3 eulerAngles; }

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum KeyCode { Escape }

	public static class Mathf {
		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Host.pressed == key; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process; Unity keeps them on disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		static T Get<T> (string key, T fallback) { return prefs.TryGetValue (key, out object value) && value is T found ? found : fallback; }
		public static int GetInt (string key) { return Get (key, 0); }
		public static float GetFloat (string key) { return Get (key, 0f); }
		public static string GetString (string key) { return Get (key, ""); }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static int loadedLevel;

		// Every object and coroutine of the old scene is gone; the host makes the new scene's objects.
		public static void LoadLevel (int index) {
			Host.objects.ForEach (o => o.destroyed = true);
			Host.objects.Clear ();
			Host.routines.Clear ();
			loadedLevel = index;
			loadedLevelName = Host.levels [index];
			Host.build (loadedLevelName);
		}

		public static void LoadLevel (string name) { LoadLevel (Array.IndexOf (Host.levels, name)); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// The engine's player loop: the build order, the maker of each scene's objects, frames and key presses.
	public static class Host {
		public static string[] levels;
		public static Action<string> build;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static KeyCode? pressed;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static void Press (KeyCode key) { pressed = key; }

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				if (Live (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}
			Send ("Update");
			routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
			// A coroutine started during this frame's Update is stepped again here within the same
			// frame, while in Unity a yield null resumes on the next frame.
			foreach (Routine routine in routines.ToList ()) {
				if (routines.Contains (routine) && Time.time >= routine.resumeAt) {
					Step (routine);
				}
			}
			Send ("LateUpdate");
			pressed = null;
		}

		static List<MonoBehaviour> Behaviours () { return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList (); }
		static bool Live (MonoBehaviour behaviour) { return behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		static void Send (string message) {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (behaviour.started && Live (behaviour)) {
					Call (behaviour, message, null);
				}
			}
		}

		// A script's exception is logged and the game goes on, as in Unity.
		internal static bool Call (MonoBehaviour behaviour, string message, object value) {
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			try {
				object result = method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
				if (result is IEnumerator routine) {
					behaviour.StartCoroutine (routine);
				}
			} catch (Exception e) {
				Debug.Log (e);
			}
			return true;
		}

		internal static void Step (Routine routine) {
			try {
				if (routine.body.MoveNext ()) {
					WaitForSeconds wait = routine.body.Current as WaitForSeconds;
					routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
					return;
				}
			} catch (Exception e) {
				Debug.Log (e);
			}
			routines.Remove (routine);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour { public Color32 color; }

	public class Text : Behaviour {
		public string text = "";
		public int fontSize, resizeTextMaxSize;
		public bool resizeTextForBestFit;
		public HorizontalWrapMode horizontalOverflow;
	}
}
