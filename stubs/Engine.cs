// Stand-in for what the Unity engine does behind the scripts' calls: the build list of levels, loading
// them, and the frame loop that calls the scripts' messages. A host fills Levels and BuildLevel, calls
// Launch, then Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Level names in build order; the index is what OnLevelWasLoaded receives.
		/// </summary>
		public static string[] Levels;
		
		/// <summary>
		/// Makes the named level's objects, as its scene would hold them.
		/// </summary>
		public static Action<string> BuildLevel;
		
		/// <summary>
		/// The live objects of the level, and those kept from earlier ones.
		/// </summary>
		public static List<GameObject> Scene = new List<GameObject> ();
		
		public static bool QuitCalled;
		
		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public float Due;
		}
		
		static List<Routine> routines = new List<Routine> ();
		
		/// <summary>
		/// A new run of the game: every object goes, kept ones too, and the first level loads.
		/// </summary>
		public static void Launch ()
		{
			foreach (GameObject go in Scene.ToArray ())
				Object.Destroy (go);
			routines.Clear ();
			Time.timeScale = 1;
			Time.time = 0;
			QuitCalled = false;
			Load (Levels[0], false);
		}
		
		/// <summary>
		/// A game object that is no live object of the level: it gets no message and Find does not see it.
		/// </summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			Scene.Remove (prefab);
			return prefab;
		}
		
		/// <summary>
		/// Destroys what no DontDestroyOnLoad keeps, builds the level, wakes it, then tells every live
		/// script which level loaded (not at launch).
		/// </summary>
		internal static void Load (string level, bool announce)
		{
			foreach (GameObject go in Scene.ToArray ())
				if (go.transform.parent == null && !go.kept)
					Object.Destroy (go);
			int before = Scene.Count;
			Application.loadedLevelName = level;
			BuildLevel (level);
			Call (Scene.GetRange (before, Scene.Count - before), "Awake");
			if (announce)
				Call (Scene, "OnLevelWasLoaded", Array.IndexOf (Levels, level));
		}
		
		/// <summary>
		/// Start once before a script's first frame, then FixedUpdate, the physics step, Update, the
		/// coroutines that are due and LateUpdate, all on scaled time.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts (Scene))
			{
				if (script && !script.started)
				{
					script.started = true;
					Send (script, "Start", null);
				}
			}
			Call (Scene, "FixedUpdate");
			foreach (GameObject go in Scene.ToArray ())
				if (go && go.activeInHierarchy)
					foreach (Component component in go.components.ToArray ())
						component.Step ();
			Call (Scene, "Update");
			foreach (Routine routine in routines.ToArray ())
			{
				routines.Remove (routine);
				if (routine.Owner && routine.Due <= Time.time)
					Resume (routine.Owner, routine.Body);
				else if (routine.Owner)
					routines.Add (routine);
			}
			Call (Scene, "LateUpdate");
		}
		
		internal static void Resume (MonoBehaviour owner, IEnumerator body)
		{
			if (!body.MoveNext ())
				return;
			WaitForSeconds wait = body.Current as WaitForSeconds;
			routines.Add (new Routine { Owner = owner, Body = body, Due = Time.time + (wait == null ? 0 : wait.seconds) });
		}
		
		/// <summary>
		/// Sends the message to every live script of the objects, skipping those destroyed on the way.
		/// </summary>
		internal static void Call (IEnumerable<GameObject> objects, string message, object value = null)
		{
			foreach (MonoBehaviour script in Scripts (objects))
				if (script)
					Send (script, message, value);
		}
		
		static List<MonoBehaviour> Scripts (IEnumerable<GameObject> objects)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				if (go && go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is MonoBehaviour && ((MonoBehaviour) component).enabled)
							scripts.Add ((MonoBehaviour) component);
			return scripts;
		}
		
		/// <summary>
		/// Calls the script's method of that name, private ones too. Says whether it had one.
		/// </summary>
		internal static bool Send (MonoBehaviour script, string message, object value)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] arguments = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}
	}
}
