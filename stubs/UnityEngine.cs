// A plain stand-in of the Unity engine, not the engine: only the members that the scripts in src/ call,
// and the few that the engine's part (example/) needs to build scenes, hold keys, deliver contacts and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Dead => destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => Alive (a) || Alive (b) ? (object)a == b : true;

		public static bool operator != (Object a, Object b) => !(a == b);

		static bool Alive (Object o) => (object)o != null && !o.Dead;

		/// <summary>
		/// Marks the object dead at once, so it compares equal to null within the same frame; Unity
		/// destroys it only after the current update loop.
		/// </summary>
		public static void Destroy (Object o) => o.destroyed = true;

		/// <summary>
		/// Accepts only a GameObject and throws InvalidCastException for a component, whereas Unity
		/// also keeps a component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) => ((GameObject)o).kept = true;

		public static T[] FindObjectsOfType<T> () where T : Component =>
			GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept, active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		internal override bool Dead => destroyed || transform.parent?.Dead == true;

		public bool activeInHierarchy => active && !Dead && transform.parent?.gameObject.activeInHierarchy != false;

		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// Over this object and its active descendants.
		public T[] GetComponentsInChildren<T> () =>
			all.Where (g => g.activeInHierarchy && g.Under (this)).SelectMany (g => g.components).OfType<T> ().ToArray ();

		bool Under (GameObject root) => this == root || transform.parent?.gameObject.Under (root) == true;

		// Calls the method of that name on every active behaviour of this object, as a contact does.
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().Where (b => b.isActiveAndEnabled).ToArray ()) {
				Engine.Call (b, methodName, value);
			}
		}

		public static GameObject Find (string name) => all.FirstOrDefault (g => g.activeInHierarchy && g.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => all.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool Dead => destroyed || gameObject.Dead;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () => gameObject.GetComponentsInChildren<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each object stores its position alone, and it does not move with the parent, unlike
		/// Unity's world position.
		/// </summary>
		public Vector3 position, eulerAngles;
		public Transform parent;

		public void Rotate (float x, float y, float z) =>
			eulerAngles = new Vector3 (Repeat (eulerAngles.x + x), Repeat (eulerAngles.y + y), Repeat (eulerAngles.z + z));

		static float Repeat (float angle) => (angle % 360 + 360) % 360;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (new Engine.Routine { owner = this, steps = routine });
	}

	// The engine's loop: the host hands in a scene builder and steps the frames.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float until;
		}

		static List<Routine> routines = new List<Routine> ();
		static Action<string> builder;
		static int frame;
		internal static string scene, loading;
		internal static AsyncOperation operation;

		// A fresh start: every object goes, kept ones too, then the scene is built.
		public static void Start (Action<string> build, string firstScene)
		{
			GameObject.all.ForEach (g => g.destroyed = true);
			routines.Clear ();
			Input.Hold (new KeyCode[0]);
			Time.time = 0;
			Application.quitAsked = false;
			builder = build;
			Load (firstScene);
		}

		// One frame with these keys held; contacts are delivered in its physics step.
		public static void Step (IEnumerable<KeyCode> keys, Action contacts)
		{
			Input.Hold (keys);
			Phase (b => !b.awake && (b.awake = true), "Awake");
			Phase (b => b.awake && !b.started && (b.started = true), "Start");
			Phase (b => b.started, "Update");
			foreach (Routine r in routines.ToArray ()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (frame > r.frame && Time.time >= r.until) {
					Resume (r);
				}
			}
			Phase (b => b.started, "LateUpdate");
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ()) {
				body.Move ();
			}
			contacts ();
			Time.time += Time.deltaTime;
			frame++;
			if (loading != null) {
				Load (loading);
			}
		}

		static void Load (string name)
		{
			GameObject.all.ForEach (g => g.destroyed |= (object)g.transform.parent == null && !g.kept);
			GameObject.all.RemoveAll (g => g.Dead);
			scene = name;
			loading = null;
			builder (name);
			if (operation != null) {
				operation.isDone = true;
				operation = null;
			}
		}

		internal static void Resume (Routine r)
		{
			routines.Remove (r);
			if (r.steps.MoveNext ()) {
				r.frame = frame;
				r.until = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
				routines.Add (r);
			}
		}

		static void Phase (Func<MonoBehaviour, bool> take, string message)
		{
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ()) {
				if (b.isActiveAndEnabled && take (b)) {
					Call (b, message, null);
				}
			}
		}

		// The scripts' own messages are private methods, called by name.
		internal static void Call (MonoBehaviour b, string message, object value)
		{
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (b, method.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);

		public float magnitude => (float)Math.Sqrt (x * x + y * y);

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);

		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;

		/// <summary>
		/// No mass is used, so the force acts as Unity's would on a body of mass 1, scaled by the
		/// frame's deltaTime rather than a fixed physics step.
		/// </summary>
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);

		public bool IsSleeping () => velocity.magnitude == 0;

		internal void Move ()
		{
			transform.position += velocity * Time.deltaTime;
			velocity *= Math.Max (0, 1 - drag * Time.deltaTime);
			if (velocity.magnitude < 0.01f) {
				velocity = new Vector2 (0, 0);
			}
		}
	}

	/// <summary>
	/// This collider has no shape and detects nothing: contacts arrive only as messages the host
	/// sends, while Unity finds them in its physics step.
	/// </summary>
	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public Vector2 relativeVelocity;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text;
	}

	// A blank placeholder: a name and a length in seconds, no sound.
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float end;

		public void Play () => end = Time.time + clip.length;

		public bool isPlaying => Time.time < end;
	}

	public enum KeyCode { Space, Escape, R, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), before = held;

		internal static void Hold (IEnumerable<KeyCode> keys) => (before, held) = (held, new HashSet<KeyCode> (keys));

		public static bool GetKey (KeyCode key) => held.Contains (key);

		public static bool GetKeyDown (KeyCode key) => held.Contains (key) && !before.Contains (key);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Application
	{
		public static bool quitAsked;

		/// <summary>
		/// Only sets a flag that the host reads; Unity's player ends the application.
		/// </summary>
		public static void Quit () => quitAsked = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class HideInInspector : Attribute { }

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	// Loads happen at the end of the frame, through the host's builder.
	public static class SceneManager
	{
		public static Scene GetActiveScene () => new Scene { name = Engine.scene };

		public static void LoadScene (string sceneName) => Engine.loading = sceneName;

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			LoadScene (sceneName);
			return Engine.operation = new AsyncOperation ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
