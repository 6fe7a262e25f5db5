// Plain stand-in for the Unity engine, a host program that is not rebuilt here. It holds only the
// members that the scripts call, plus the host's side: building a scene (new GameObject, AddComponent,
// tag), running frames (Application.RunFrame) and setting input, screen size and platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a null reference is false here, whereas in Unity a destroyed object also converts
		/// to false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		internal bool inScene { get { return activeSelf && scene.Contains(this); } }
		internal List<Component> Components() { return new List<Component>(components); }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T) c;
			return null;
		}

		/// <summary>
		/// Any string is accepted as a tag here, and a tag with no match gives null. Unity throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return scene.Find(g => g.activeSelf && g.tag == tag);
		}
	}

	public class MonoBehaviour : Component {
		bool started;
		readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

		public void StartCoroutine(IEnumerator routine) { Step(routine); }

		void Step(IEnumerator routine) {
			routines.Remove(routine);
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines[routine] = Time.time + (wait == null ? 0f : wait.seconds);
			}
		}

		// One pass of a frame: "Start" once, "Update" once started, null resumes due coroutines.
		internal void Receive(string message) {
			if (message == null) {
				// Coroutines on an inactive object wait here and resume once it is active again.
				// Unity stops them when the object is deactivated.
				foreach (KeyValuePair<IEnumerator, float> r in new List<KeyValuePair<IEnumerator, float>>(routines))
					if (gameObject.inScene && Time.time >= r.Value)
						Step(r.Key);
			} else if (message == "Update" ? started : !started) {
				started = true;
				// Only Start and Update are sent by this stub. Unity also sends Awake, OnEnable,
				// LateUpdate and other messages.
				MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (method != null)
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localPosition;
		// No parents here, so the world position is the local one.
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
	}

	/// <summary>Orthographic camera looking along +z; orthographicSize is half the view's height in world units.</summary>
	public class Camera : Component {
		public float orthographicSize = 5f;

		/// <summary>
		/// Projection is always orthographic here, whatever the camera's settings. A camera added
		/// in Unity is perspective by default.
		/// </summary>
		float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z), new Vector3(0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Collider : Component { }

	/// <summary>A unit box around its object's position, scaled by its localScale.</summary>
	public class BoxCollider : Collider { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object {
		public Rect rect;
		public Rect textureRect;
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject g in GameObject.scene) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				Vector3 c = g.transform.position, s = g.transform.localScale;
				float near = 0f, far = nearest;
				if (box && g.activeSelf && Slab(ray.origin.x, ray.direction.x, c.x, s.x, ref near, ref far)
				    && Slab(ray.origin.y, ray.direction.y, c.y, s.y, ref near, ref far)
				    && Slab(ray.origin.z, ray.direction.z, c.z, s.z, ref near, ref far)) {
					nearest = near;
					hit.collider = box;
				}
			}
			return hit.collider;
		}

		// Narrows [near, far] to where the ray lies within the box along one axis.
		static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far) {
			float half = Math.Abs(size) / 2f;
			if (direction == 0f)
				return Math.Abs(origin - center) <= half;
			float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>Input state, set by the host before each frame. Only mouse button 0 is fed.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonDown, mouseButton, mouseButtonUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		/// <summary>
		/// The scene is cleared at once and no objects of the named level are loaded. In Unity the
		/// load completes later and brings in the level's objects.
		/// </summary>
		public static void LoadLevel(string name) {
			Debug.Log("Loading level " + name);
			loadedLevelName = name;
			GameObject.scene.Clear();
		}

		/// <summary>
		/// Host side, not a Unity API: runs one frame of the given length in seconds. Every active
		/// MonoBehaviour gets Start once before its first Update, then Update; coroutines resume last.
		/// </summary>
		public static void RunFrame(float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (string message in new[] { "Start", "Update", null })
				foreach (GameObject g in GameObject.scene.ToArray())
					foreach (Component c in g.Components())
						if (c is MonoBehaviour && g.inScene)
							((MonoBehaviour) c).Receive(message);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in memory, read at first use from PlayerPrefs.txt (key=value lines) in the working folder and written back by Save.</summary>
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path)) {
							int equals = line.IndexOf('=');
							if (equals > 0)
								values[line.Substring(0, equals)] = line.Substring(equals + 1);
						}
				}
				return values;
			}
		}

		/// <summary>
		/// Ints are stored as text here, so GetInt reads a value set with SetString and GetString
		/// reads one set with SetInt. Unity keeps the two types apart.
		/// </summary>
		public static int GetInt(string key) {
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static string GetString(string key) {
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { values = new Dictionary<string, string>(); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
