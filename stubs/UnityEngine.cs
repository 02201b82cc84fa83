// Stand-in for Unity's UnityEngine, not the engine: only the members that the game's scripts and
// the example call, so that they build and run with the .NET SDK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		/// <summary>
		/// Only sets a flag, and does so at once, whereas Unity destroys the object after the
		/// current frame's updates. The object stays in the host's list and from then on reads as
		/// inactive.
		/// </summary>
		public static void Destroy (Object o) { o.destroyed = true; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); }

		public bool active { get => activeSelf; set => activeSelf = value; }
		public bool activeInHierarchy => this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only stores the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public Component GetComponent (Type type) => GetComponents(type).FirstOrDefault();
		public Component[] GetComponents (Type type) => components.Where(type.IsInstanceOfType).ToArray();

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public Component GetComponent (Type type) => gameObject.GetComponent(type);

		public Component[] GetComponentsInChildren (Type type) => !gameObject.activeInHierarchy ? new Component[0]
			: gameObject.GetComponents(type).Concat(transform.children.SelectMany(c => c.GetComponentsInChildren(type))).ToArray();

		public void SendMessage (string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToList())
			{
				var method = c.GetType().GetMethod(methodName);
				if (method == null) continue;
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
				received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name, methodName);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Unlike Unity's parent setter, this one leaves the transform in its old parent's children
		/// and throws on null instead of unparenting.
		/// </summary>
		public Transform parent { get => parentTransform; set { parentTransform = value; value.children.Add(this); } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parent == null) return localPosition;
				Vector3 p = parent.position, s = parent.lossyScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Texture : Object {}

	public class AudioClip : Object {}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public static List<string> played = new List<string>(); // what was heard, read and cleared by the host
		public bool mute;

		public void PlayOneShot (AudioClip clip) { if (!mute) played.Add(clip.name); }
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size here; Unity reports the real screen or window.
		/// </summary>
		public static int width = 1000, height = 600;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseUp; // set by the host for one frame
		public static KeyCode keyDown;

		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
		public static bool GetKeyDown (KeyCode key) => key == keyDown;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static string levelToLoad; // read and cleared by the host

		/// <summary>
		/// Only records the name for the host; Unity loads the scene itself.
		/// </summary>
		public static void LoadLevel (string name) { levelToLoad = name; }
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> prefs;

		public static void Load (string path) // the host opens the file that keeps them from one run to the next
		{
			file = path;
			prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static int GetInt (string key) => prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void Save () { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3();
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForEndOfFrame {}
}

namespace Boo.Lang.Runtime {}
