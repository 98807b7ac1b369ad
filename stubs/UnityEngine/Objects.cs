// Stand-in for the Unity engine's scene objects, components and assets, with only what the game's
// scripts use. Unity itself can't run here; PlayerLoop.cs runs these objects. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		/// <summary>
		/// Takes effect at once: the object leaves the scene (a GameObject with its children).
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject == null) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			gameObject.transform.parent = null;
			PlayerLoop.objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			foreach (Component component in gameObject.components) {
				component.destroyed = true;
			}
		}

		/// <summary>
		/// There is one scene, so nothing is ever unloaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject gameObject in PlayerLoop.objects) {
				foreach (Component component in gameObject.components) {
					if (type.IsInstanceOfType(component)) {
						return component;
					}
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		/// <summary>
		/// Fills each null public field of a [Serializable] class type, as Unity's serializer does
		/// for the inspector's values, then runs Awake at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) {
				foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					Type type = field.FieldType;
					if (field.GetValue(component) == null && (type.Attributes & TypeAttributes.Serializable) != 0 && type.GetConstructor(Type.EmptyTypes) != null) {
						field.SetValue(component, Activator.CreateInstance(type));
					}
				}
				PlayerLoop.Send(component as MonoBehaviour, "Awake", null);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.Find(component => component is T) as T;
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		/// <summary>
		/// Calls the method of that name on each of this object's behaviours that has one.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour) {
					PlayerLoop.Send((MonoBehaviour)component, methodName, value);
				}
			}
		}

		public static GameObject Find(string name) {
			return PlayerLoop.objects.Find(gameObject => gameObject.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return PlayerLoop.objects.Find(gameObject => gameObject.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return PlayerLoop.objects.FindAll(gameObject => gameObject.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return PlayerLoop.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// Nothing is rendered, so each pose is kept as it is set: a child's pose is not composed with
	/// its parent's, and position is the local position.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 position {
			get { return localPosition; }
			set { localPosition = value; }
		}

		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}

		/// <summary>
		/// A new parent takes this transform as its last child.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				if (value == _parent) {
					return;
				}
				if (_parent != null) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	/// <summary>
	/// A new clip stops the one playing, as in Unity; a clip plays until another replaces it.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;
		AudioClip _clip;

		public AudioClip clip {
			get { return _clip; }
			set {
				if (value != _clip) {
					isPlaying = false;
				}
				_clip = value;
			}
		}

		public void Play() {
			isPlaying = true;
			Debug.Log(gameObject.name + " plays " + (_clip == null ? "no clip" : _clip.name) + (mute ? " (muted)" : ""));
		}
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) {
			Debug.Log(gameObject.name + " animates " + animation);
		}

		/// <summary>
		/// The animation starts once those playing have ended.
		/// </summary>
		public void PlayQueued(string animation) {
			Debug.Log(gameObject.name + " queues " + animation);
		}
	}

	/// <summary>
	/// There is no physics step: the host reports collisions and triggers through SendMessage.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity;
		public Vector3 velocity;
	}

	public class SkinnedMeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
	}

	public class Collider : Component
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	/// <summary>
	/// Loads Resources/&lt;path&gt;.&lt;ext&gt; beside the program; the extension gives the asset's
	/// type. The same path gives the same asset, and null where there is no such file.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object asset;
			if (loaded.TryGetValue(path, out asset)) {
				return asset;
			}
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			switch (files.Length == 0 ? "" : Path.GetExtension(files[0])) {
			case ".png":
				asset = new Texture2D();
				break;
			case ".wav":
				asset = new AudioClip();
				break;
			case ".ttf":
				asset = new Font();
				break;
			}
			if (asset != null) {
				asset.name = Path.GetFileName(path);
			}
			return loaded[path] = asset;
		}
	}

	/// <summary>
	/// There is no network here: https://host/path is read from WEB_ROOT/host/path, at once.
	/// </summary>
	public class WWW
	{
		public byte[] bytes;
		public string error;
		public bool isDone = true;
		string url;

		public WWW(string url) {
			this.url = url;
			string root = Environment.GetEnvironmentVariable("WEB_ROOT");
			Uri uri = new Uri(url);
			string file = root == null ? "" : Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			if (File.Exists(file)) {
				bytes = File.ReadAllBytes(file);
			} else {
				error = "404 Not Found";
			}
			Debug.Log("WWW " + url + (error == null ? "" : ": " + error));
		}

		/// <summary>
		/// A new texture of the bytes on each read, named after its address.
		/// </summary>
		public Texture2D texture {
			get { return error == null ? new Texture2D { name = url } : null; }
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine
	{
	}
}
