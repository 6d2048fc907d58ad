// Stand-in for the Unity engine (UnityEngine, 4.x API), not the engine itself: only the members that
// the game's scripts call, doing the plain work they rely on. Objects live in one loaded scene; there
// is no rendering and no physics simulation. The start (host/) builds the scenes, runs the frames and
// sends the engine's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// True while the object exists.
		public static implicit operator bool(Object o)
		{
			return o != null && o.Exists();
		}

		internal virtual bool Exists()
		{
			return !destroyed;
		}

		// Takes the object and its children out of the scene at once.
		public static void Destroy(Object o)
		{
			// Only a GameObject can be passed in here, so a component fails on the cast, whereas
			// Unity's Destroy removes just that component from its object.
			GameObject gameObject = (GameObject)o;
			gameObject.destroyed = true;
			GameObject.scene.Remove(gameObject);
			foreach(Transform child in gameObject.transform.children)
				Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).kept = true;
		}

		public static Object Instantiate(Object original)
		{
			int first = GameObject.scene.Count;
			GameObject copy = Copy((GameObject)original, null, original.name + "(Clone)");
			GameObject.WakeFrom(first);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, string name)
		{
			GameObject copy = new GameObject(name);
			copy.tag = original.tag;
			copy.active = original.active;
			if(parent != null)
				copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			foreach(Component component in original.components)
			{
				if(component is Transform)
					continue;
				// The clone is shallow: arrays and object references stay shared with the
				// original, whereas Unity copies serialized arrays and points references within
				// the copied hierarchy at the copies.
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach(Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, child.gameObject.name);
			return copy;
		}
	}

	public class GameObject : Object
	{
		// The loaded scene's objects, parents before their children, in the order they were made.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
				if(component is T)
					return (T)component;
			return null;
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's
			// scripts.
			active = value;
		}

		public static GameObject Find(string name)
		{
			// Only the whole name matches; Unity's Find also takes a path with slashes.
			foreach(GameObject gameObject in scene)
				if(gameObject.name == name && gameObject.activeInHierarchy)
					return gameObject;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach(GameObject gameObject in scene)
				if(gameObject.tag == tag && gameObject.activeInHierarchy)
					return gameObject;
			return null;
		}

		// Calls the method on each of the object's scripts that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script has is passed over silently; Unity logs an error by
			// default.
			foreach(Component component in components.ToArray())
				if(component is MonoBehaviour)
					((MonoBehaviour)component).Call(methodName, value);
		}

		// Runs Awake on the scripts of the active objects made since scene index first.
		internal static void WakeFrom(int first)
		{
			foreach(GameObject gameObject in scene.GetRange(first, scene.Count - first))
				foreach(Component component in gameObject.components.ToArray())
				{
					MonoBehaviour script = component as MonoBehaviour;
					if(script != null && !script.awoken && gameObject && gameObject.activeInHierarchy)
					{
						script.awoken = true;
						script.Call("Awake");
					}
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override bool Exists()
		{
			return gameObject.Exists();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal bool awoken;
		internal bool started;

		internal void Call(string methodName, object value = null)
		{
			string key = GetType().Name + "." + methodName;
			MethodInfo method;
			if(!methods.TryGetValue(key, out method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		// The world position: the parent's plus the local one.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent)
		{
			// The old parent keeps this child in its list and a null parent throws, whereas Unity
			// moves the child out and accepts null; the local position stays, so the world
			// position shifts, while Unity keeps the world position by default.
			parent = newParent;
			newParent.children.Add(this);
		}

		public Transform FindChild(string name)
		{
			foreach(Transform child in children)
				if(child.gameObject.name == name)
					return child;
			return null;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public static Vector3 zero = new Vector3(0, 0, 0);
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0.00001f ? new Vector3(x / magnitude, y / magnitude, z / magnitude) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// Coordinates must match exactly; Unity's operator counts vectors within a tiny distance
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	}

	public struct Color
	{
		public static Color white = new Color(1, 1, 1);
		public static Color gray = new Color(0.5f, 0.5f, 0.5f);
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180;
		public const float Rad2Deg = 180 / (float)Math.PI;
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The top is left out.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max itself never comes back, whereas Unity's float
			// Range can return max.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	// A blank placeholder: the art is missing.
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	// An area of size around the object's position, facing the camera.
	public class Collider : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class BoxCollider2D : Collider
	{
	}

	public class Collision
	{
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	// Keeps its velocity; nothing moves it.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } }
	}

	// What the engine would play is printed.
	public class AudioSource : Behaviour
	{
		public bool loop;
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("sound: " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the nearest enabled collider whose area holds the ray's x and y.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach(GameObject gameObject in GameObject.scene)
			{
				Collider collider = gameObject.GetComponent<Collider>();
				if(collider == null || !collider.enabled || !gameObject.activeInHierarchy)
					continue;
				Vector3 centre = gameObject.transform.position;
				if(Math.Abs(ray.origin.x - centre.x) <= collider.size.x / 2 && Math.Abs(ray.origin.y - centre.y) <= collider.size.y / 2
					&& (hit.collider == null || centre.z < hit.point.z))
				{
					hit.collider = collider;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, centre.z);
				}
			}
			return hit.collider != null;
		}
	}

	// Orthographic, looking along +z at the origin: 16 units each side across and 9 up and down fill a
	// 1920 x 1080 screen.
	public class Camera
	{
		public static Camera main = new Camera();
		const float pixelsPerUnit = 60;

		public Ray ScreenPointToRay(Vector3 point)
		{
			Ray ray = new Ray();
			ray.origin = new Vector3((point.x - 960) / pixelsPerUnit, (point.y - 540) / pixelsPerUnit, -10);
			return ray;
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			return new Vector3(point.x * pixelsPerUnit + 960, point.y * pixelsPerUnit + 540, point.z);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	// One finger, as the start delivers it; the mouse follows it, as the engine does on a phone.
	public static class Input
	{
		public static int touchCount;
		internal static Touch touch;
		internal static KeyCode keyDown;

		public static Vector3 mousePosition { get { return touch.position; } }

		public static Touch GetTouch(int index)
		{
			// The index is ignored, while Unity rejects one at or past touchCount.
			return touch;
		}

		public static bool GetMouseButton(int button)
		{
			// The button number is ignored; every button reads the one finger.
			return touchCount > 0 && touch.phase != TouchPhase.Ended;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return touchCount > 0 && touch.phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return touchCount > 0 && touch.phase == TouchPhase.Ended;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			// keyDown starts as KeyCode.None, so asking for None gives true while no key is down,
			// whereas Unity gives false.
			return key == keyDown;
		}
	}

	// Advanced by the start's frames, scaled by timeScale.
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform;
		internal static string levelToLoad;

		// The start loads the level after the frame.
		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("opens " + url);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// What the start registered, else a blank placeholder Sprite named by the path.
		public static Object Load(string path)
		{
			Object asset;
			if(assets.TryGetValue(path, out asset))
				return asset;
			Sprite sprite = new Sprite();
			sprite.name = path;
			return sprite;
		}

		public static T Load<T>(string path) where T : Object
		{
			// For a path that was never registered, any T other than Sprite fails on the cast,
			// where Unity returns null.
			return (T)Load(path);
		}
	}

	// Kept in a file, named by PLAYER_PREFS_FILE or PlayerPrefs.txt in the working folder, so values
	// last from one run to the next; Save writes it.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values()
		{
			if(values == null)
			{
				values = new Dictionary<string, string>();
				if(File.Exists(path))
					foreach(string line in File.ReadAllLines(path))
						values[line.Split('\t')[0]] = line.Split('\t')[1];
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Values().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> pair in Values())
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
