// Stand-in for the Unity engine's player loop and its static services (time, input, levels, saved
// preferences, console). Engine.Step runs one frame; the start in game/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Timer {
			internal MonoBehaviour owner;
			internal string method;
			internal IEnumerator routine;
			internal float at;
		}

		internal static readonly List<Timer> timers = new List<Timer> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// One frame: Start for new behaviours; while time runs, FixedUpdate and the trigger messages
		/// of the physics step; Update; due Invokes and coroutines; then a requested level load.
		/// Input lasts this one frame.
		/// </summary>
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running ())
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			if (Time.timeScale > 0) {
				Send ("FixedUpdate");
				Triggers ();
			}
			Send ("Update");
			foreach (Timer timer in timers.ToList ())
				if (timer.at <= Time.time && timers.Remove (timer) && !timer.owner.gameObject.destroyed) {
					if (timer.routine != null)
						Resume (timer.owner, timer.routine);
					else
						Call (timer.owner, timer.method);
				}
			Input.pressed = Input.released = false;
			Input.key = KeyCode.None;
			Application.LoadRequested ();
		}

		static List<MonoBehaviour> Running () {
			return GameObject.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void Send (string message) {
			foreach (MonoBehaviour behaviour in Running ())
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
					Call (behaviour, message);
		}

		/// <summary>OnTriggerEnter goes to a controller's behaviours when its box starts to overlap a collider.</summary>
		static void Triggers () {
			List<Collider> colliders = GameObject.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			foreach (CharacterController controller in colliders.OfType<CharacterController> ()) {
				List<Collider> touching = colliders.Where (c => c.gameObject != controller.gameObject && controller.Overlaps (c)).ToList ();
				foreach (Collider other in touching.Except (controller.touching))
					controller.gameObject.SendMessage ("OnTriggerEnter", other);
				controller.touching = touching;
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				timers.Add (new Timer { owner = owner, routine = routine, at = Time.time + (wait == null ? 0 : wait.seconds) });
			}
		}

		/// <summary>Calls a method of the behaviour by name, if it has one; an exception is logged, as Unity does.</summary>
		internal static void Call (MonoBehaviour target, string name, params object[] args) {
			MethodInfo method;
			if (!methods.TryGetValue ((target.GetType (), name), out method))
				methods[(target.GetType (), name)] = method = target.GetType ().GetMethod (name,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select (a => a.GetType ()).ToArray (), null);
			try {
				if (method != null)
					method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>time and deltaTime are scaled: they stand still at timeScale 0.</summary>
	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	/// <summary>Mouse button 0 stands for the touch; the start sets what this frame sees.</summary>
	public static class Input {
		internal static bool pressed, released;
		internal static KeyCode key;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && released; }
		public static bool GetKeyDown (KeyCode code) { return key == code; }
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>The levels of this build by index, and what builds one; the start sets both.</summary>
		internal static string[] levels = { };
		internal static Action<int> build;
		internal static bool quit;
		static int requested = -1;

		public static void LoadLevel (int index) {
			requested = index;
		}

		public static void LoadLevel (string name) {
			int index = Array.IndexOf (levels, name);
			if (index < 0)
				Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to this build.");
			else
				requested = index;
		}

		public static void Quit () {
			quit = true;
		}

		/// <summary>Destroys every object that DontDestroyOnLoad did not keep, then builds the level.</summary>
		internal static void Load (int index) {
			foreach (GameObject o in GameObject.scene)
				o.destroyed = !o.root.kept;
			GameObject.scene.RemoveAll (o => o.destroyed);
			loadedLevel = index;
			requested = -1;
			build (index);
		}

		internal static void LoadRequested () {
			if (requested >= 0)
				Load (requested);
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	/// <summary>Kept in a plain text file, one "key=value" a line, at $PLAYERPREFS_PATH or in the home folder.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string FilePath {
			get {
				return Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH")
					?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".runner-playerprefs");
			}
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null)
					values = File.Exists (FilePath)
						? File.ReadAllLines (FilePath).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
						: new Dictionary<string, int> ();
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void DeleteAll () { Values.Clear (); }
		public static void Save () { File.WriteAllLines (FilePath, Values.Select (p => p.Key + "=" + p.Value)); }
	}
}
