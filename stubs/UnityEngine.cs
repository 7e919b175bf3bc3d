// A plain stand-in for the Unity engine: components, a frame loop that Time.Run drives, scenes the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
	}

	public struct Color {
		public float r, g, b, a;
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) { return new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f }; }
	}

	public class Material {
		public Color color;
		Dictionary<string, Color> colors = new ();
		public void SetColor (string name, Color value) { colors [name] = value; }
		public Color GetColor (string name) { return colors [name]; }
	}

	public class Transform {
		public Vector3 localPosition, localEulerAngles;
	}

	public class GameObject {
		public string name;
		public Transform transform = new Transform ();
		public bool activeSelf = true;
		List<Component> components = new ();

		public GameObject (string name) { this.name = name; }

		// A script joins the loading scene and gets Awake now, Start before its first Update.
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script) {
				SceneManager.scripts.Add (script);
				script.Send ("Awake");
			}
			return component;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		/// <summary>
		/// Only this object's own components are searched here, while Unity also searches its
		/// children.
		/// </summary>
		public T[] GetComponentsInChildren<T> () { return components.OfType<T> ().ToArray (); }
		/// <summary>
		/// Only the flag changes here, whereas in Unity deactivating stops the object's scripts
		/// from updating and sends them OnDisable.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component {
		public bool enabled = true;
		internal bool started;
		// Repeating invokes, by name, and waiting coroutines, by their due time.
		List<(string name, IEnumerator routine, float due, float rate)> timed = new ();

		internal void Send (string message) {
			GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public void StartCoroutine (IEnumerator routine) {
			// Each yield is cast to WaitForSeconds, so a routine yielding null or another
			// instruction throws here, whereas Unity accepts those.
			if (routine.MoveNext ()) timed.Add ((null, routine, Time.time + ((WaitForSeconds)routine.Current).seconds, 0));
		}
		public void StopAllCoroutines () { timed.RemoveAll (t => t.routine != null); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { timed.Add ((methodName, null, Time.time + time, repeatRate)); }
		public void CancelInvoke (string methodName) { timed.RemoveAll (t => t.name == methodName); }

		internal void RunDue () {
			foreach (var t in timed.Where (t => t.due <= Time.time).ToList ()) {
				timed.Remove (t);
				if (t.routine != null) StartCoroutine (t.routine);
				else {
					timed.Add ((t.name, null, t.due + t.rate, t.rate));
					Send (t.name);
				}
			}
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key, int defaultValue) { return ints.GetValueOrDefault (key, defaultValue); }
		public static void SetInt (string key, int value) { ints [key] = value; }
		/// <summary>
		/// Save does nothing and values live only in memory for this run, unlike Unity, which keeps
		/// them on disk.
		/// </summary>
		public static void Save () { }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Time {
		/// <summary>
		/// The frame length stays fixed at 1/64 second, where Unity measures each frame.
		/// </summary>
		public static float time, deltaTime = 1f / 64;

		// Runs frames for the seconds given, at least one: Start once, due invokes and coroutines, Update.
		public static void Run (float seconds) {
			for (double frame = Math.Max (1, Math.Round (seconds / deltaTime)); frame > 0; frame--) {
				SceneManager.Each (s => {
					if (!s.started) s.Send ("Start");
					s.started = true;
				});
				time += deltaTime;
				SceneManager.Each (s => s.RunDue ());
				SceneManager.Each (s => {
					if (s.started && s.enabled) s.Send ("Update");
				});
			}
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel (string name) { SceneManager.LoadSceneAsync (name); }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// What the host builds each scene with, by its name; a scene with no scripts here is left empty.
		public static Dictionary<string, Action> builders = new ();
		internal static List<MonoBehaviour> scripts = new ();

		// Loads at once: the old scene's scripts get OnDisable and OnDestroy and stop running.
		public static void LoadSceneAsync (string sceneName) {
			List<MonoBehaviour> old = scripts;
			scripts = new List<MonoBehaviour> ();
			old.ForEach (s => s.Send ("OnDisable"));
			old.ForEach (s => s.Send ("OnDestroy"));
			Application.loadedLevelName = sceneName;
			Debug.Log ("Loaded scene " + sceneName);
			builders.GetValueOrDefault (sceneName)?.Invoke ();
		}

		// Calls act on each script of the scene, until a call loads another scene.
		internal static void Each (Action<MonoBehaviour> act) {
			List<MonoBehaviour> scene = scripts;
			foreach (MonoBehaviour s in scene.ToArray ()) {
				if (scripts == scene) act (s);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Outline : Component {
		public Color effectColor;
	}
}
