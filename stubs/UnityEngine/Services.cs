// Stand-in for Unity's services as the game's scripts call them: Time, Input, Application,
// Resources, PlayerPrefs, Camera and Physics, audio, Animator, the Java bridge and Debug. What the
// outside world would show (URLs, Java calls, scene loads, sounds) is printed through Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape, Home, Menu }

	public static class Input
	{
		// The keys that went down in this frame.
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		// Set by the host to the point of a tap.
		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Loads at the end of the frame.
		public static void LoadLevel (string name) => Engine.pendingLevel = name;

		public static void OpenURL (string url) => Debug.Log ("[url] " + url);
	}

	public static class Resources
	{
		public static Object Load (string path) => Engine.prefabs.TryGetValue (path, out GameObject prefab) ? prefab : null;

		public static void UnloadUnusedAssets ()
		{
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		// Host member: the file the values are kept in; null keeps them in memory only. Setting it
		// drops what was read, so the next use reads the new file.
		public static string path {
			get => file;
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					if (file != null && File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							string[] part = line.Split ('\t', 3);
							values [part [1]] = part [0] == "i" ? int.Parse (part [2], CultureInfo.InvariantCulture)
								: part [0] == "f" ? float.Parse (part [2], CultureInfo.InvariantCulture) : (object)part [2];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) => Values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0f) => Values.TryGetValue (key, out object v) && v is float f ? f : defaultValue;

		public static string GetString (string key, string defaultValue = "") => Values.TryGetValue (key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt (string key, int value) => Values [key] = value;

		public static void SetFloat (string key, float value) => Values [key] = value;

		public static void SetString (string key, string value) => Values [key] = value ?? "";

		public static void Save ()
		{
			if (file == null) {
				return;
			}
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add (type + "\t" + kv.Key + "\t" + Convert.ToString (kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines (file, lines);
		}
	}

	// The screen is 640 x 1136 px; the orthographic camera shows 2 world units over its height.
	public class Camera : Behaviour
	{
		internal const float PixelsPerUnit = 1136f / 2f;
		internal const float ScreenWidth = 640f, ScreenHeight = 1136f;

		public static Camera main {
			get {
				GameObject go = Engine.scene.Find (o => o.tag == "MainCamera" && !o.destroyed && o.activeInHierarchy);
				return go ? go.GetComponent<Camera> () : null;
			}
		}

		public Ray ScreenPointToRay (Vector3 point)
		{
			Vector3 at = transform.position;
			return new Ray (new Vector3 (at.x + (point.x - ScreenWidth / 2) / PixelsPerUnit, at.y + (point.y - ScreenHeight / 2) / PixelsPerUnit, at.z), new Vector3 (0f, 0f, 1f));
		}

		internal Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3 ((point.x - at.x) * PixelsPerUnit + ScreenWidth / 2, (point.y - at.y) * PixelsPerUnit + ScreenHeight / 2, 0f);
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// The nearest enabled box on an active object whose box holds the ray's x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.scene) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					if (c is BoxCollider box && box.enabled) {
						Vector3 scale = go.transform.lossyScale;
						Vector3 size = Vector3.Scale (box.size, scale);
						Vector3 centre = go.transform.position + Vector3.Scale (box.center, scale);
						float distance = centre.z - ray.origin.z;
						if (Math.Abs (ray.origin.x - centre.x) <= Math.Abs (size.x) / 2 && Math.Abs (ray.origin.y - centre.y) <= Math.Abs (size.y) / 2
							&& distance >= 0 && distance <= maxDistance && distance < nearest) {
							nearest = distance;
							hit.collider = box;
						}
					}
				}
			}
			return nearest != float.MaxValue;
		}
	}

	public class AudioClip : Object
	{
		// Host member: a clip is only its name here.
		public AudioClip (string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("[sound] play " + (clip ? clip.name : "(no clip)"));
		}

		public void Stop ()
		{
			if (isPlaying) {
				Debug.Log ("[sound] stop " + (clip ? clip.name : "(no clip)"));
			}
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip sound) => Debug.Log ("[sound] " + (sound ? sound.name : "(no clip)"));
	}

	public class Animator : Behaviour
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	// The Java plug-ins are not here: a static call prints what it would call.
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject (string className) => this.className = className;

		public override string ToString () => className;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public T GetStatic<T> (string fieldName) => (T)(object)new AndroidJavaObject (className + "." + fieldName);

		public void CallStatic (string methodName, params object[] args)
			=> Debug.Log ("[java] " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
	}

	public static class Debug
	{
		// Host member: every line printed so far, for the tests to read.
		public static readonly List<string> lines = new List<string> ();

		public static void Log (object message)
		{
			string line = Convert.ToString (message, CultureInfo.InvariantCulture);
			lines.Add (line);
			Console.WriteLine (line);
		}
	}
}
