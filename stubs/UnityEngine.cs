// Stand-in for the Unity engine, which can't run here: a plain engine with only the members that
// src/ calls. It does the engine's part that the scripts rely on: components wake and enable as they
// are added or activated, messages reach components by name, and the scene is a list of game objects.
// The host (example/) sets Time.deltaTime, puts the keys pressed in a frame in Input.keysDown, and
// delivers Start, Update, OnGUI and OnClick with GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a game object with its components and children; references that point inside the
		// original point inside the copy.
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, because passing a component throws
			// InvalidCastException; Unity copies the component's whole object and returns the
			// component's copy.
			GameObject copy = ((GameObject)original).CopyTree(copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				// Only public instance fields carry over, while Unity copies serialized fields,
				// including private ones marked SerializeField.
				foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					object value = field.GetValue(pair.Key);
					Object inside;
					if (value is Object && copies.TryGetValue((Object)value, out inside))
						value = inside;
					field.SetValue(pair.Value, value);
				}
				if (pair.Key is Behaviour)
					((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
			}
			foreach (Object made in copies.Values)
				if (made is GameObject && ((GameObject)made).activeSelf)
					((GameObject)made).Activate();
			return copy;
		}

		// Runs OnDestroy on a game object's components and its children's, and takes them out of the scene.
		public static void Destroy(Object obj)
		{
			// The object leaves the scene at once, and a component passed in is ignored; Unity
			// destroys at the end of the frame and can destroy a single component.
			GameObject go = obj as GameObject;
			if (go == null || !GameObject.scene.Remove(go))
				return;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (Component component in go.components)
				if (component.awake)
					component.Call("OnDestroy");
			go.transform.parent = null;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.scene)
				if (go.activeSelf)
					foreach (Component component in go.components)
						if (type.IsInstanceOfType(component))
							return component;
			return null;
		}

		// Every object of the type in the scene, active or not.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			// Unity's FindObjectsOfType skips inactive objects, but this list includes them.
			foreach (GameObject go in GameObject.scene)
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component component in go.components)
					if (type.IsInstanceOfType(component))
						found.Add(component);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			transform.awake = true;
			components.Add(transform);
			scene.Add(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Awake, then OnEnable, run at once on an active object, and when an inactive one is activated.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf)
				component.Activate();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			// Deactivating runs no OnDisable, and activating wakes only this object's own
			// components, not its children's; Unity does both.
			activeSelf = value;
			if (value)
				Activate();
		}

		internal void Activate()
		{
			foreach (Component component in components.ToArray())
				component.Activate();
		}

		// Calls the method of that name, public or not, on each enabled component of an active object.
		public void SendMessage(string methodName)
		{
			if (!activeSelf)
				return;
			// A message that no component handles is dropped silently, where Unity's default
			// SendMessage logs an error.
			foreach (Component component in components.ToArray())
				if (!(component is Behaviour) || ((Behaviour)component).enabled)
					component.Call(methodName);
		}

		internal GameObject CopyTree(Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
			{
				if (component is Transform)
					continue;
				Component made = (Component)Activator.CreateInstance(component.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				copies[component] = made;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(copies).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awake;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void Activate()
		{
			if (awake)
				return;
			awake = true;
			Call("Awake");
		}

		internal void Call(string methodName)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		// Turning it on runs OnEnable, once the object is awake and active.
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				// Setting it to false runs no OnDisable, unlike Unity.
				if (value && !was && awake && gameObject.activeSelf)
					Call("OnEnable");
			}
		}

		internal override void Activate()
		{
			base.Activate();
			if (isEnabled)
				Call("OnEnable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// From min up to, not including, max.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Time
	{
		// The host sets it before each frame.
		public static float deltaTime = 1f / 60f;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		// The host puts the keys pressed in a frame here, and empties it after that frame.
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// This is a fixed value; Unity reports the real screen's height.
		/// </summary>
		public static int height = 480;
	}

	// The console stands in for the screen: labels print their text.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color;

		public static void Label(Rect position, string text)
		{
			Console.WriteLine(text);
		}
	}

	public static class GUILayout
	{
		public static void BeginVertical()
		{
		}

		public static void Label(string text)
		{
			Console.WriteLine(text);
		}

		public static string TextField(string text)
		{
			return text;
		}

		public static void EndVertical()
		{
		}
	}

	public class GUISkin : Object
	{
		private Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.ContainsKey(styleName))
				styles[styleName] = new GUIStyle();
			return styles[styleName];
		}
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public enum TextAnchor
	{
		MiddleLeft
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Once set, isPlaying stays true because no clip ever ends here; in Unity it goes
			// false when playback stops.
			isPlaying = true;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
	}

	// Plays one state at a time; its time advances on each Update, and it stops at the clip's end.
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState>();
		private AnimationState playing;
		public AnimationClip clip;

		public bool isPlaying { get { return playing != null; } }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = new AnimationState();
			state.clip = clip;
			state.name = newName;
			states.Add(state);
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public bool Play(string animation)
		{
			playing = this[animation];
			if (playing == null)
				return false;
			playing.time = 0;
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		void Update()
		{
			if (playing == null)
				return;
			playing.time += Time.deltaTime;
			if (playing.time >= playing.clip.length)
				playing = null;
		}
	}

	public class AnimationCurve
	{
	}

	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color GetColor(string propertyName)
		{
			Color color;
			colors.TryGetValue(propertyName, out color);
			return color;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}
	}

	public class Renderer : Component
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Loads a text asset from the Resources folder beside the program, by its name without extension.
	public static class Resources
	{
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			// A missing folder throws DirectoryNotFoundException here, where Unity's
			// Resources.Load returns null.
			string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
			if (files.Length == 0)
				return null;
			T asset = new T();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(files[0]);
			return asset;
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class PlayerPrefs
	{
		// Kept in memory for the life of the program.
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
