// Stand-in for the game engine's player loop (UnityEngine), not the engine: the host (the example
// or a test) builds a scene with new GameObject and AddComponent, as a scene file would, hands in
// the keys and the click of the next frame, and steps frames. What the stand-ins do is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time, rate;
		}

		// The scenes of the build, by index, for Application.LoadLevel.
		public static string[] levels = new string[0];
		public static bool quit;
		public static List<string> log = new List<string>(), drawn = new List<string>(), gizmos = new List<string>();
		internal static string loading;
		internal static Vector3? click;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static Vector3? nextClick;
		static int frame;

		public static void Log(string line) {
			log.Add(line);
			Console.WriteLine(line);
		}

		// Takes an object out of the scene: a prefab, only cloned.
		public static GameObject Prefab(GameObject go) {
			scene.Remove(go);
			return go;
		}

		public static void Press(KeyCode key) { nextKeys.Add(key); }

		public static void Click(float x, float y) { nextClick = new Vector3(x, y, 0); }

		// Ends the scene: its objects and their pending calls go.
		public static void Clear() {
			scene.Clear();
			invokes.Clear();
			destroys.Clear();
			awoken.Clear();
			started.Clear();
			overlaps.Clear();
			loading = null;
		}

		internal static List<GameObject> Active() { return scene.Where(go => go.activeInHierarchy).ToList(); }

		internal static List<Collider> Colliders() { return Active().SelectMany(go => go.components.OfType<Collider>()).ToList(); }

		static List<MonoBehaviour> Behaviours() { return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList(); }

		// The engine calls its messages by name, private ones too.
		static void Call(Component c, string method, params object[] args) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null && m.GetParameters().Length == args.Length) {
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		// One frame; true when it ended the scene for Application.LoadLevel.
		public static bool Step() {
			Time.time = ++frame * Time.deltaTime;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			click = nextClick;
			nextClick = null;
			foreach (MonoBehaviour b in Behaviours().Where(awoken.Add)) {
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(started.Add)) {
				Call(b, "Start");
			}
			foreach (Invocation i in invokes.ToList()) {
				if (i.time <= Time.time && invokes.Contains(i) && i.target.gameObject.activeInHierarchy) {
					if (i.rate > 0) {
						i.time += i.rate;
					} else {
						invokes.Remove(i);
					}
					Call(i.target, i.method);
				}
			}
			foreach (Rigidbody r in Active().SelectMany(go => go.components.OfType<Rigidbody>())) {
				r.transform.position += r.velocity * Time.deltaTime;
			}
			List<Collider> colliders = Colliders();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius && overlaps.Add(Tuple.Create(a, b))) {
						a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter", b));
						b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter", a));
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(started.Contains)) {
				Call(b, "Update");
			}
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours().Where(started.Contains)) {
				GUI.matrix = Matrix4x4.identity;
				GUI.groups.Clear();
				Call(b, "OnGUI");
			}
			foreach (KeyValuePair<GameObject, float> d in destroys.Where(d => d.Value <= Time.time).ToList()) {
				destroys.Remove(d);
				scene.Remove(d.Key);
				invokes.RemoveAll(i => i.target.gameObject == d.Key);
			}
			if (loading == null) {
				return false;
			}
			Application.loadedLevelName = loading;
			Application.loadedLevel = Array.IndexOf(levels, loading);
			Clear();
			return true;
		}

		// The editor's gizmo pass, as if every object were selected.
		public static void DrawGizmos() {
			gizmos.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				Call(b, "OnDrawGizmos");
				Call(b, "OnDrawGizmosSelected");
			}
		}
	}
}
