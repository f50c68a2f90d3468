// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and the frame
// loop that calls the scripts' Awake, Start, Update and Invoke by name, scenes, PlayerPrefs in
// memory, Time, Input and the other members the scripts call. No rendering, audio or collision
// detection: the host sends the physics messages, and Engine lets it load scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastID;
		readonly int instanceID = ++lastID;
		public string name;

		public int GetInstanceID () {
			return instanceID;
		}

		public static void Destroy (GameObject obj) {
			obj.destroyed = true;
			Engine.objects.Remove (obj);
			obj.transform.SetParent (null);
			foreach (Transform child in obj.transform) {
				Destroy (child.gameObject);
			}
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
			Engine.Wake (this);
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the named method on every script of this object, as the engine does for its
		/// messages (OnTriggerEnter and the like).
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ()) {
				Engine.Call (c, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class {
			T found = GetComponent<T> ();
			foreach (Transform child in transform) {
				found = found ?? child.GetComponentInChildren<T> ();
			}
			return found;
		}
	}

	/// <summary>
	/// A position is the object's own: moving a parent does not move its children.
	/// </summary>
	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Transform parent { get; private set; }

		public void SetParent (Transform value) {
			parent?.children.Remove (this);
			parent = value;
			parent?.children.Add (this);
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Engine.time + time));
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	/// <summary>
	/// What the host needs to drive the engine: its scene builder, the frame loop, the loaded
	/// scene, the scene's objects and whether Application.Quit was called.
	/// </summary>
	public static class Engine {
		public static Action<int> build;
		public static int scene = -1;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static int? levelToLoad;
		internal static KeyCode? keyDown;
		internal static float time;
		static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// One frame of dt seconds: a pending scene load, Starts, due Invokes, Updates, then
		/// every non-kinematic Rigidbody moves by its velocity.
		/// </summary>
		public static void Frame (float dt, KeyCode? key = null) {
			if (levelToLoad is int level) {
				levelToLoad = null;
				foreach (GameObject o in objects.ToArray ()) {
					Object.Destroy (o);
				}
				invokes.Clear ();
				loading = true;
				scene = level;
				build (level);
				loading = false;
				foreach (GameObject o in objects.ToArray ()) {
					Wake (o);
				}
			}
			keyDown = key;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Scripts ()) {
				if (Live (m)) {
					StartOnce (m);
				}
			}
			foreach (var due in invokes.FindAll (i => i.time <= time)) {
				invokes.Remove (due);
				if (!due.target.gameObject.destroyed) {
					Call (due.target, due.method);
				}
			}
			foreach (MonoBehaviour m in Scripts ()) {
				if (Live (m)) {
					StartOnce (m);
					Call (m, "Update");
				}
			}
			foreach (GameObject o in objects) {
				Rigidbody body = o.GetComponent<Rigidbody> ();
				if (body != null && !body.isKinematic && o.activeInHierarchy) {
					o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
				}
			}
			keyDown = null;
		}

		static List<MonoBehaviour> Scripts () {
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject o in objects) {
				foreach (Component c in o.components) {
					if (c is MonoBehaviour m) {
						scripts.Add (m);
					}
				}
			}
			return scripts;
		}

		/// <summary>
		/// Asked again for each script, since an earlier one may have hidden or destroyed it.
		/// </summary>
		static bool Live (MonoBehaviour m) {
			return m.enabled && m.gameObject.activeInHierarchy && !m.gameObject.destroyed;
		}

		static void StartOnce (MonoBehaviour m) {
			if (!m.started) {
				m.started = true;
				Call (m, "Start");
			}
		}

		/// <summary>
		/// Awake, once, for the scripts of an object that is active in the hierarchy and of its
		/// children; not while the host is still building the scene.
		/// </summary>
		internal static void Wake (GameObject o) {
			if (loading || !o.activeInHierarchy) {
				return;
			}
			foreach (Component c in o.components.ToArray ()) {
				if (c is MonoBehaviour m && !m.awoken) {
					m.awoken = true;
					Call (m, "Awake");
				}
			}
			foreach (Transform child in o.transform) {
				Wake (child.gameObject);
			}
		}

		internal static void Call (Component target, string methodName, params object[] args) {
			if (!methods.TryGetValue ((target.GetType (), methodName), out MethodInfo method)) {
				method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods [(target.GetType (), methodName)] = method;
			}
			method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Material : Object {
	}

	public class Sprite : Object {
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Light : Behaviour {
		public float intensity;
	}

	public class AudioSource : Behaviour {
		public void Play () {
		}
	}

	public class AudioListener : Behaviour {
	}

	public class Camera : Behaviour {
		public static Camera main;

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray { origin = position, direction = new Vector3 (0, 0, 1) };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit2D {
		public Collider collider;
	}

	/// <summary>
	/// There are no 2D colliders here, so a ray hits nothing.
	/// </summary>
	public static class Physics2D {
		public static RaycastHit2D Raycast (Vector3 origin, Vector3 direction, float distance) {
			return new RaycastHit2D ();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 Normalize (Vector3 value) {
			float length = value.magnitude;
			return length > 1E-05f ? value * (1 / length) : new Vector3 ();
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	/// <summary>
	/// Holds only the direction it faces; nothing here turns objects by it.
	/// </summary>
	public struct Quaternion {
		public Vector3 forward;

		public static Quaternion LookRotation (Vector3 forward) {
			return new Quaternion { forward = Vector3.Normalize (forward) };
		}
	}

	public struct Color {
		public float r, g, b;
		public static readonly Color blue = new Color { b = 1 }, red = new Color { r = 1 };
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode key) {
			return Engine.keyDown == key;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object value) ? (int)value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return values.TryGetValue (key, out object value) ? (float)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static void SetFloat (string key, float value) {
			values [key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Application {
		/// <summary>
		/// The scene is loaded before the next frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		/// <summary>
		/// There is no browser here: the address is printed.
		/// </summary>
		public static void OpenURL (string url) {
			Debug.Log ("open " + url);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 direction, Color color) {
		}
	}

	/// <summary>
	/// Prints what it would draw in the editor.
	/// </summary>
	public static class Gizmos {
		public static Color color;

		public static void DrawLine (Vector3 from, Vector3 to) {
			Debug.Log ("line " + from + " " + to);
		}

		public static void DrawWireSphere (Vector3 center, float radius) {
			Debug.Log ("sphere " + center + " " + radius.ToString (CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Stand-in for the sign-in and leaderboard service: no service here, it says the board was asked for.
	/// </summary>
	public static class Social {
		public static void ShowLeaderboardUI () {
			Debug.Log ("leaderboard shown");
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	/// <summary>
	/// onClick is the handler the scene wires; the host calls it on a tap.
	/// </summary>
	public class Button : Behaviour {
		public Action onClick;
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// Placeholder: the scripts import this namespace but call nothing in it.
	/// </summary>
	public static class SceneManager {
	}
}
