// Stand-in for the game engine's objects and components (UnityEngine), not the engine itself:
// only the members that the scripts call, plus AddComponent for the host's scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.layer = source.layer;
			// Copies only the object's own components, shallowly, under a fresh Transform with no
			// children, and the clone starts active; Unity copies the whole hierarchy and its
			// active state and points references within it at the copies.
			foreach (Component c in source.components.Skip(1)) {
				clone.Add((Component)c.MemberwiseClone());
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj, float t) {
			// Only a GameObject may be passed here, as the cast shows; Unity's Destroy also takes
			// a component, which it removes from its object.
			Engine.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
		}

		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Engine.Active().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
			Object[] result = (Object[])System.Array.CreateInstance(type, found.Length);
			System.Array.Copy(found, result, found.Length);
			return result;
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type) { return transform.GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType); }

		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(go => go.name == name); }

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }

		// This object first, then its children, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component {
			// Inactive children count too here; Unity's GetComponentsInChildren without
			// includeInactive skips inactive objects.
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
	}

	// Enumerates its direct children, as the engine's Transform does.
	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Vector3 worldPosition) { forward = worldPosition - position; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Component {
		public static void print(object message) { Engine.Log(message.ToString()); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	// A sphere around its object's position.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class AudioSource : Component {
		public bool loop, isPlaying;
		public float volume = 1;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public enum PlayMode { StopAll }

	public class Animation : Component {
		public string playing;

		public void Play(string animation, PlayMode mode) { playing = animation; }
	}

	public class AnimationClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
	}

	public enum FontStyle { BoldAndItalic }

	public class GUIText : Component {
		public FontStyle fontStyle;
	}

	public class HideInInspector : Attribute {
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts 0.02 seconds here, while Unity's deltaTime is the real length of the
		/// last frame.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;

		public static void LoadLevel(int index) { LoadLevel(index < Engine.levels.Length ? Engine.levels[index] : index.ToString()); }

		public static void LoadLevel(string name) {
			Engine.Log("LoadLevel " + name);
			Engine.loading = name;
		}

		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		public static void Quit() {
			Engine.Log("Quit: the game closes");
			Engine.quit = true;
		}
	}

	// In memory, for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static void Save() {
		}

		public static void DeleteAll() { ints.Clear(); }
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>
		/// A key lasts only the frame after Engine.Press, so GetKey and GetKeyDown agree here; in
		/// Unity GetKey stays true for each frame the key is held down.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest collider on the mask that the segment crosses; one that holds start is not hit.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			Vector3 d = end - start;
			foreach (Collider c in Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				Vector3 m = start - c.transform.position;
				float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - c.radius * c.radius;
				if (k <= 0 || b * b - a * k < 0) {
					continue;
				}
				float t = (-b - (float)Math.Sqrt(b * b - a * k)) / a;
				if (t >= 0 && t <= 1 && t < nearest) {
					nearest = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Debug {
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {
		}
	}
}
