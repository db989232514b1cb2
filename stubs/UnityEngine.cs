// A plain stand-in for the Unity engine, not the real one: the scene is the list of live
// GameObjects; a frame sends the messages by name, as Unity does; triggers compare radii, nothing
// is drawn. Engine holds what the host's part calls: the scene builders, a frame, the scene's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> dead = new HashSet<GameObject>();
		internal static int level = -1;
		static double now;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static List<GameObject> Live => scene.Where(g => g.Live).ToList();

		/// <summary>Takes an object out of the scene, to be instantiated.</summary>
		public static GameObject Prefab(GameObject g) {
			scene.Remove(g);
			return g;
		}

		public static void Frame() {
			now += Time.deltaTime;
			var all = Behaviours();
			foreach (var b in all.Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
			foreach (var b in all.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
			Each("FixedUpdate");
			Triggers();
			Each("Update");
			Input.down = false;
			foreach (var r in routines.ToList())
				if (r.owner.gameObject.Live && now >= r.at - 1e-4) {
					routines.Remove(r);
					StartCoroutine(r.owner, r.routine);
				}
			scene.RemoveAll(dead.Contains);
			routines.RemoveAll(r => dead.Contains(r.owner.gameObject));
			dead.Clear();
			if (level < 0) return;
			scene.Clear();
			routines.Clear();
			touching.Clear();
			int n = level;
			level = -1;
			Levels[n]();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
		}

		static List<MonoBehaviour> Behaviours() => Live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Each(string message) {
			// Disabled behaviours still get FixedUpdate and Update here, because enabled is never
			// checked, unlike Unity, which skips them.
			foreach (var b in Behaviours().Where(b => b.started)) Send(b, message);
		}

		static void Send(MonoBehaviour b, string message, params object[] args) {
			if (b.gameObject.Live)
				b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Triggers() {
			var colliders = Live.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					// Overlap is a square test, with both gaps under the summed radii, unlike
					// Unity, whose 2D colliders test their real shapes.
					if (Math.Abs(pa.x - pb.x) >= a.radius + b.radius || Math.Abs(pa.y - pb.y) >= a.radius + b.radius)
						touching.Remove((a, b));
					else if (touching.Add((a, b))) {
						foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
						foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
					}
				}
		}

		internal static GameObject Clone(GameObject original, Vector3 position) {
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.localScale = original.transform.localScale;
			// Only the object itself is cloned, unlike Unity, which also clones its children; only
			// public fields are copied, while Unity also copies private serialized ones.
			foreach (var c in original.components.Skip(1)) {
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			for (int i = 1; i < original.components.Count; i++)
				foreach (var f in original.components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object v = f.GetValue(original.components[i]);
					if (v == original) v = clone;
					else if (v is Component c && c.gameObject == original) v = clone.components[original.components.IndexOf(c)];
					f.SetValue(clone.components[i], v);
				}
			return clone;
		}
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Rotation is ignored and only a GameObject can be cloned, unlike Unity, which can
			// also clone a component along with its object.
			return Engine.Clone((GameObject)original, position);
		}
		public static void Destroy(Object obj) {
			// Anything but a GameObject is ignored, unlike Unity, which also destroys a single
			// component passed to it.
			if (obj is GameObject g) Engine.dead.Add(g);
		}
		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}
		public static Object FindObjectOfType(Type type) {
			return Engine.Live.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		internal bool Live => activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public void SetActive(bool value) {
			activeSelf = value;
		}
		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public static GameObject Find(string name) {
			return Engine.Live.FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.Live.FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }

		public void Rotate(float x, float y, float z) {
			eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}
		public void SetParent(Transform parent, bool worldPositionStays) {
			// worldPositionStays is ignored and position stays in world space, unlike Unity, where
			// a child's position moves with its parent.
			this.parent = parent;
		}
	}

	public class Collider2D : Behaviour {
		public float radius = 0.5f;
	}

	public class TrailRenderer : Behaviour { }

	public class Sprite : Object { }

	public class Camera : Behaviour {
		public static readonly Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			// The screen point comes back unchanged, unlike Unity, which maps it through the
			// camera.
			return position;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
		public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object obj) => obj is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float d = Distance(current, target);
			if (d <= maxDistanceDelta) return target;
			float k = maxDistanceDelta / d;
			return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 s, unlike Unity, where deltaTime is each frame's real
		/// length.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	/// <summary>A plain in-memory table that outlives scene loads.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) {
			return ints.TryGetValue(key, out int v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static void LoadLevel(int index) {
			Engine.level = index;
		}
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}
	}

	/// <summary>One touch, set by the host's part for the next frame, at a screen point.</summary>
	public static class Input {
		internal static bool down;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static void Touch(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			down = true;
		}
	}

	public interface ISocialPlatform {
		void Authenticate(Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	/// <summary>Hands each call to the active platform; before one is active, calls do nothing.</summary>
	public static class Social {
		public static ISocialPlatform Active;
		public static LocalUser localUser { get; } = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active?.ReportScore(score, board, callback);
		}
		public static void ShowLeaderboardUI() {
			Active?.ShowLeaderboardUI();
		}
		public class LocalUser {
			public void Authenticate(Action<bool> callback) {
				Active?.Authenticate(callback);
			}
		}
	}
}

namespace UnityEngine.Purchasing { }
