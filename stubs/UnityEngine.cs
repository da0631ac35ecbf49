// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves: the members the scripts call,
// and Engine, through which the host registers and loads scenes, steps frames and delivers collisions.
// Nothing is rendered: sounds, opened URLs and scene loads print a line on standard output, print() on standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Copies only the name with (Clone) and the tag; Unity also copies every component and
			// child and accepts any Object, while this cast throws for anything but a GameObject.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// The object leaves at the end of the frame.
		public static void Destroy(Object obj) {
			((GameObject)obj).destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			// Takes only the first component of T on each object, where Unity returns every one.
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unity runs Awake at once on a behaviour added to an active object; here Awake comes
			// only from Engine.Load, so components added later never get it.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(string methodName) {
			Engine.Run(this, Engine.Call(this, methodName) as IEnumerator);
		}

		public static void print(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Setting parent changes no position or scale here; Unity recomputes the local values to
		/// keep the world ones.
		/// </summary>
		public Transform parent;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Turns about y towards the direction, then tilts about x to its height.
		public static Quaternion LookRotation(Vector3 forward) {
			float yaw = MathF.Atan2(forward.x, forward.z) / 2;
			float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch),
				-MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (cos < 0) {
				cos = -cos;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float angle = MathF.Acos(Math.Min(cos, 1)), sin = MathF.Sin(angle);
			float wa = sin < 1e-4f ? 1 - t : MathF.Sin((1 - t) * angle) / sin;
			float wb = sin < 1e-4f ? t : MathF.Sin(t * angle) / sin;
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public struct Color {
		public float r, g, b;

		public static Color red { get { return new Color { r = 1 }; } }
		public static Color green { get { return new Color { g = 1 }; } }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out var value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.pending = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return Engine.pendingOperation = new AsyncOperation();
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open URL " + url);
		}
	}

	public class AsyncOperation {
		public bool isDone;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public enum WrapMode { Once, Loop }

	public class AnimationState {
		public WrapMode wrapMode;
	}

	public class Animation : Component {
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;

		public AnimationState this[string name] {
			get { return states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState(); }
		}

		public void Play(string name) {
			// The name is ignored and isPlaying never turns false again; in Unity it clears when
			// the clip ends.
			isPlaying = true;
		}
	}

	// Drives no animation: the states it is given move nothing.
	public class Animator : Component {
		public void SetBool(string name, bool value) {
		}

		public static int StringToHash(string name) {
			// string.GetHashCode is randomized per process in .NET Core, so these values change
			// between runs, unlike Unity's fixed hash.
			return name.GetHashCode();
		}
	}

	public enum RigidbodyConstraints { None, FreezePosition }

	public class Rigidbody : Component {
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class CharacterController : Component {
		public void Move(Vector3 motion) {
			// Moves by the whole motion with no collisions, and returns no collision flags as
			// Unity's does.
			transform.position += motion;
		}
	}

	public static class Random {
		public static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public class SerializeField : Attribute {
	}

	// The engine's loop. The host registers a builder for each scene that makes and wires its objects.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static string pending;
		internal static AsyncOperation pendingOperation;
		private static List<Routine> routines = new List<Routine>();
		private static double time;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public AsyncOperation operation;
		}

		// Drops the old scene's objects and coroutines, builds the new one, then wakes its active behaviours.
		public static void Load(string name) {
			foreach (var g in objects) g.destroyed = true;
			objects.Clear();
			routines.Clear();
			pending = null;
			scene = name;
			Console.WriteLine("scene " + name);
			if (scenes.TryGetValue(name, out var build)) build();
			if (pendingOperation != null) pendingOperation.isDone = true;
			pendingOperation = null;
			foreach (var b in Behaviours()) Call(b, "Awake");
		}

		// One frame. The player's input, if any, comes after Start and before Update, as touches and physics do.
		public static void Step(float seconds, Action input = null) {
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			input?.Invoke();
			foreach (var b in Behaviours()) Call(b, "Update");
			var running = routines;
			routines = new List<Routine>();
			foreach (var r in running) {
				// Unity also stops coroutines when their object is deactivated; here only
				// destroying the owner ends them.
				if (!r.owner.gameObject.destroyed && (time < r.until || r.operation?.isDone == false || Advance(r))) routines.Add(r);
			}
			objects.RemoveAll(g => g.destroyed);
			if (pending != null) Load(pending);
		}

		public static void Collide(GameObject a, GameObject b) {
			foreach (var m in a.components.OfType<MonoBehaviour>().ToArray()) Call(m, "OnCollisionEnter", new Collision { gameObject = b });
			foreach (var m in b.components.OfType<MonoBehaviour>().ToArray()) Call(m, "OnCollisionEnter", new Collision { gameObject = a });
		}

		private static IEnumerable<MonoBehaviour> Behaviours() {
			foreach (var g in objects.ToArray()) {
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
					if (b.enabled && g.activeInHierarchy) yield return b;
				}
			}
		}

		// Calls a behaviour's method by name, private or not, if it has one.
		internal static object Call(MonoBehaviour b, string name, params object[] args) {
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var method)) {
				methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			return method?.Invoke(b, args);
		}

		// Runs a coroutine to its first yield; the frames then resume it once its wait is over.
		internal static void Run(MonoBehaviour owner, IEnumerator steps) {
			var routine = new Routine { owner = owner, steps = steps };
			if (steps != null && Advance(routine)) routines.Add(routine);
		}

		private static bool Advance(Routine r) {
			if (!r.steps.MoveNext()) return false;
			r.until = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			r.operation = r.steps.Current as AsyncOperation;
			return true;
		}
	}
}
