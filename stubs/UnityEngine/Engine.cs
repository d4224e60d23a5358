// Stand-in for the Unity engine: only the types and members that the game scripts call, and the
// frame loop (Host) that the example uses in place of the Unity player. Nothing is rendered, no
// physics or sound runs; what a player would notice is printed on the standard output. Its Java
// bridge reaches no Java VM: the game's Android activity (ads, the store, the share sheet) is not
// rebuilt, each call is printed and nothing ever answers a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destroy acts at once in this stub: the object, and for a GameObject its components,
		/// compare equal to null straight away and it leaves Host.objects. Unity waits until after
		/// the current frame's Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go) {
				Host.objects.Remove (go);
				go.components.ForEach (c => c.destroyed = true);
			}
		}

		/// <summary>
		/// Only a GameObject is accepted in this stub, and a component throws on the cast; Unity
		/// keeps a component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform> (); } }
		public bool activeSelf { get { return active; } }
		/// <summary>
		/// Same as activeSelf because this stub has no parents; in Unity an active object under an
		/// inactive parent is not active in the hierarchy.
		/// </summary>
		public bool activeInHierarchy { get { return active; } }
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { name = name, gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>
		/// A component without the method is skipped in silence here; Unity's default SendMessage
		/// logs an error when no component receives it.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (var c in components.ToArray ()) Host.Call (c, methodName, value);
		}

		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault (o => o.active && o.name == name);
		}

		/// <summary>
		/// Any tag string matches in this stub; Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public static GameObject FindWithTag (string tag) {
			return Host.objects.FirstOrDefault (o => o.active && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;

		public Quaternion rotation {
			get { return Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.ToEuler (); }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) {
			Host.invokes.Add ((this, methodName, Host.time + time));
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			if (enabled && AudioListener.volume > 0) Console.WriteLine ("sound: " + clip.name);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("error: " + message); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class HideInInspector : Attribute {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString () { return FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return Mul (Mul (Axis (0, 1, 0, y), Axis (1, 0, 0, x)), Axis (0, 0, 1, z));
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		static Quaternion Mul (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal Vector3 ToEuler () {
			double sinX = Math.Clamp (-2 * (y * z - w * x), -1, 1);
			return new Vector3 (Degrees (Math.Asin (sinX)),
				Degrees (Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
				Degrees (Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		}

		static float Degrees (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
	}

	public static class PlayerPrefs {
		// Held in memory for the run; public so that the host can show them.
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object> ();

		public static bool HasKey (string key) { return stored.ContainsKey (key); }
		public static string GetString (string key) { return stored.TryGetValue (key, out var v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { stored[key] = value; }
		public static int GetInt (string key) { return stored.TryGetValue (key, out var v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { stored[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Host.scenes[loadedLevel]; } }

		public static void LoadLevel (string name) { Load (Array.IndexOf (Host.scenes, name), name); }
		public static void LoadLevel (int index) { Load (index, index.ToString ()); }

		static void Load (int index, string scene) {
			if (index < 0 || index >= Host.scenes.Length) Debug.LogError ("scene '" + scene + "' is not in the build list; not loaded");
			else Host.pending = index;
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			Host.quit = true;
		}
	}

	public class AndroidJavaObject {
		readonly string className;

		public AndroidJavaObject (string className) { this.className = className; }

		T Request<T> (string kind, string method, object[] args) {
			Console.WriteLine ("android: " + className + " " + kind + " " + method + "(" + string.Join (", ", args) + ")");
			// A value result is default(T) here, such as false or 0. An object result is a new
			// AndroidJavaObject named after the class and member, so GetStatic("currentActivity")
			// on X gives X.currentActivity; Unity returns what the Java side gives.
			return typeof (T) == typeof (AndroidJavaObject) ? (T)(object)new AndroidJavaObject (className + "." + method) : default (T);
		}

		public void Call (string methodName, params object[] args) { Request<object> ("Call", methodName, args); }
		public void CallStatic (string methodName, params object[] args) { Request<object> ("CallStatic", methodName, args); }
		public T CallStatic<T> (string methodName, params object[] args) { return Request<T> ("CallStatic", methodName, args); }
		public T GetStatic<T> (string fieldName) { return Request<T> ("GetStatic", fieldName, new object[0]); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}

	/// <summary>
	/// What the host program uses in place of the Unity player: the build list, the scene builder
	/// and the frame loop.
	/// </summary>
	public static class Host {
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)> ();
		internal static double time;
		internal static int pending = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		const double frame = 0.02;

		public static void Reset () {
			objects.ToList ().ForEach (Object.Destroy);
			invokes.Clear ();
			PlayerPrefs.stored.Clear ();
			time = 0;
			pending = -1;
			quit = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / frame); i > 0 && !quit; i--) Frame (frame);
		}

		/// <summary>
		/// A pending load first; then Awake for new components of active objects, all before any
		/// Start; then Update, the Invokes that are due in game time, and LateUpdate.
		/// </summary>
		public static void Frame (double seconds) {
			if (pending >= 0) Load ();
			foreach (var mb in Live ()) {
				if (!mb.awoken) {
					mb.awoken = true;
					Call (mb, "Awake", null);
				}
			}
			foreach (var mb in Live ()) {
				if (!mb.started && mb.enabled) {
					mb.started = true;
					Call (mb, "Start", null);
				}
			}
			time += seconds * Time.timeScale;
			Send ("Update");
			Func<(MonoBehaviour target, string method, double due), bool> isDue = i => i.due <= time + 1e-6;
			var due = invokes.Where (isDue).OrderBy (i => i.due).ToList ();
			invokes.RemoveAll (i => isDue (i));
			foreach (var i in due) {
				if (!i.target.destroyed && !Call (i.target, i.method, null)) {
					Debug.LogError ("Trying to Invoke method: " + i.target.GetType () + "." + i.method + " couldn't be called.");
				}
			}
			Send ("LateUpdate");
		}

		static void Load () {
			int index = pending;
			pending = -1;
			objects.Where (o => !o.kept).ToList ().ForEach (Object.Destroy);
			Application.loadedLevel = index;
			Console.WriteLine ("scene: " + scenes[index]);
			build (scenes[index]);
		}

		static IEnumerable<MonoBehaviour> Live () {
			foreach (var o in objects.ToList ()) {
				foreach (var mb in o.components.OfType<MonoBehaviour> ().ToList ()) {
					if (o.active && !o.destroyed) yield return mb;
				}
			}
		}

		static void Send (string method) {
			foreach (var mb in Live ()) {
				if (mb.started && mb.enabled) Call (mb, method, null);
			}
		}

		internal static bool Call (object target, string name, object arg) {
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out var m)) {
				methods[key] = m = key.Item1.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == (arg == null ? 0 : 1));
			}
			m?.Invoke (target, arg == null ? null : new[] { arg });
			return m != null;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public Image image { get { return GetComponent<Image> (); } }
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) { Application.LoadLevel (sceneName); }
	}
}
