// Stand-in for the Unity engine's object model and services: only the members the scripts call, each
// doing its real work on plain objects. There is no renderer, physics engine, navmesh or sound device;
// Engine.cs runs the levels and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

#pragma warning disable 660, 661

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	/// <summary>
	/// Unity's null rule: a destroyed object equals null and is false as a bool.
	/// </summary>
	public class Object
	{
		public string name;
		
		internal bool destroyed;
		
		static bool Alive (Object o)
		{
			return (object) o != null && !o.destroyed;
		}
		
		public static implicit operator bool (Object o) { return Alive (o); }
		
		public static bool operator == (Object a, Object b)
		{
			if (!Alive (a) || !Alive (b))
				return !Alive (a) && !Alive (b);
			return (object) a == (object) b;
		}
		
		public static bool operator != (Object a, Object b) { return !(a == b); }
		
		/// <summary>
		/// Destroys at once. A game object takes its components and children with it.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Engine.Scene.Remove (go);
				foreach (Component component in go.components)
					component.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
			}
			obj.destroyed = true;
		}
		
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject) target).kept = true;
		}
		
		/// <summary>
		/// Copies a game object and its components into the level, live and awake, at the given place.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components)
			{
				if (component is Transform)
					continue;
				Component clone = (Component) component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			Engine.Call (new[] { copy }, "Awake");
			return copy;
		}
	}
	
	public class GameObject : Object
	{
		public string tag = "Untagged";
		
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		
		bool active = true;
		
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.Scene.Add (this);
		}
		
		public Transform transform { get { return (Transform) components[0]; } }
		
		public bool activeSelf { get { return active; } }
		
		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		public void SetActive (bool value)
		{
			active = value;
		}
		
		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T) component;
			return null;
		}
		
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		
		/// <summary>
		/// The first live, active object of that name, or null.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.Scene.Find (go => go.name == name && go.activeInHierarchy);
		}
		
		/// <summary>
		/// Calls the method of that name, private ones too, on every script of the object. Says whether
		/// any script had it.
		/// </summary>
		public bool SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToArray ())
				received |= component is MonoBehaviour && Engine.Send ((MonoBehaviour) component, methodName, value);
			return received;
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		
		public Transform transform { get { return gameObject.transform; } }
		
		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
		
		/// <summary>
		/// What the engine does for this component once a frame, after FixedUpdate.
		/// </summary>
		internal virtual void Step ()
		{
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		
		/// <summary>
		/// Runs the routine at once up to its first yield; the engine resumes it when it is due.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}
	}
	
	/// <summary>
	/// Keeps its place relative to its parent, so children move and turn with it.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}
		
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}
		
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}
		
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		
		/// <summary>
		/// Turns the forward axis toward the target, keeping the world's up.
		/// </summary>
		public void LookAt (Transform target)
		{
			Vector3 way = target.position - position;
			float flat = MathF.Sqrt (way.x * way.x + way.z * way.z);
			float degrees = 180 / MathF.PI;
			rotation = Quaternion.Euler (-MathF.Atan2 (way.y, flat) * degrees, MathF.Atan2 (way.x, way.z) * degrees, 0);
		}
	}
	
	/// <summary>
	/// Moves its object by its velocity each physics step; no gravity or collisions.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		
		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}
		
		internal override void Step ()
		{
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}
	
	public class Collider : Component
	{
		public bool enabled = true;
	}
	
	public class SphereCollider : Collider
	{
	}
	
	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> flags = new Dictionary<string, bool> ();
		
		public void SetBool (string name, bool value)
		{
			flags[name] = value;
		}
		
		public bool GetBool (string name)
		{
			bool value;
			return flags.TryGetValue (name, out value) && value;
		}
	}
	
	public class AudioClip : Object
	{
	}
	
	/// <summary>
	/// No sound device here: it keeps the last clip played and its volume.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume;
		
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			this.clip = clip;
			volume = volumeScale;
		}
	}
	
	/// <summary>
	/// No navmesh: it moves its object straight toward the destination at speed.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		
		Vector3 destination;
		bool going;
		
		public bool SetDestination (Vector3 target)
		{
			destination = target;
			going = true;
			return true;
		}
		
		internal override void Step ()
		{
			if (!going)
				return;
			Vector3 way = destination - transform.position;
			float distance = Vector3.Distance (destination, transform.position);
			float stride = speed * Time.deltaTime;
			transform.position = distance <= stride ? destination : transform.position + way * (stride / distance);
		}
	}
	
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}
	
	public static class Random
	{
		static System.Random generator = new System.Random ();
		
		public static float Range (float min, float max)
		{
			return min + (float) generator.NextDouble () * (max - min);
		}
	}
	
	/// <summary>
	/// Waits in scaled time.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;
		
		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
	
	public static class Application
	{
		public static string loadedLevelName;
		
		public static void LoadLevel (string name)
		{
			Engine.Load (name, true);
		}
		
		public static void Quit ()
		{
			Engine.QuitCalled = true;
		}
	}
	
	/// <summary>
	/// Kept in a small file in the working directory, so that progress survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		
		static Dictionary<string, int> values;
		
		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int> ();
					if (File.Exists (FileName))
						foreach (string line in File.ReadAllLines (FileName))
							values[line.Substring (0, line.LastIndexOf ('\t'))] = int.Parse (line.Substring (line.LastIndexOf ('\t') + 1));
				}
				return values;
			}
		}
		
		public static int GetInt (string key)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : 0;
		}
		
		public static void SetInt (string key, int value)
		{
			Values[key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add (pair.Key + "\t" + pair.Value);
			File.WriteAllLines (FileName, lines);
		}
		
		public static void DeleteAll ()
		{
			values = new Dictionary<string, int> ();
			File.Delete (FileName);
		}
	}
}
