// Stand-in for the Unity player loop. It keeps the scene, calls the scripts' Awake, Start and
// Update, runs coroutines, invokes and delayed destroys, delivers SendMessage, clones prefabs and
// loads scenes. Its public members are the host's (example/ and the tests): register scenes and
// prefabs, load a scene, run frames, tap an object, hold a key, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;
		}

		class Timer
		{
			public Object target;
			public string method;
			public float at;
		}

		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Timer> invokes = new List<Timer> ();
		static readonly List<Timer> timedDestroys = new List<Timer> ();
		static readonly List<Object> doomed = new List<Object> ();
		static bool building;
		static int frame;

		// Host: the builder of a scene, run by LoadLevel under that name.
		public static void AddScene (string name, Action build) => scenes [name] = build;

		// Host: a prefab under its Resources path. Prefabs are assets: never awakened, updated,
		// found or destroyed by a scene load.
		public static void AddPrefab (string path, Func<GameObject> build)
		{
			building = true;
			GameObject prefab = build ();
			building = false;
			MarkAsset (prefab);
			prefabs [path] = prefab;
		}

		static void MarkAsset (GameObject go)
		{
			go.asset = true;
			scene.Remove (go);
			foreach (Transform child in go.transform.children) {
				MarkAsset (child.gameObject);
			}
		}

		// Host: empties the scene, the timers and PlayerPrefs (memory only) for a fresh start.
		public static void Reset ()
		{
			Clear ();
			pendingLevel = null;
			frame = 0;
			Time.time = 0f;
			Debug.lines.Clear ();
			PlayerPrefs.path = null;
		}

		// Host: loads a scene now. Application.LoadLevel does the same at the end of the frame.
		public static void LoadLevel (string name)
		{
			Clear ();
			Application.loadedLevelName = name;
			if (!scenes.TryGetValue (name, out Action build)) {
				Debug.Log ("[scene] " + name + ": no such scene here, the screen is blank");
				return;
			}
			Debug.Log ("[scene] " + name);
			building = true;
			build ();
			building = false;
			foreach (GameObject go in scene.ToArray ()) {
				if (go.transform.parent == null) {
					Awaken (go);
				}
			}
			KillDoomed ();
		}

		static void Clear ()
		{
			foreach (GameObject go in scene) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			scene.Clear ();
			routines.Clear ();
			invokes.Clear ();
			timedDestroys.Clear ();
			doomed.Clear ();
		}

		// Host: the objects at the top of the scene.
		public static GameObject[] Roots () => scene.FindAll (go => go.transform.parent == null).ToArray ();

		// Host: runs the game for the given time, a frame each 1/30 s.
		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / FrameTime); n > 0; n--) {
				Frame ();
			}
		}

		// Host: a tap on an object, as NGUI's camera gives it in a frame: the pointer on the
		// object's screen point, then OnClick sent to the object.
		public static void Tap (GameObject go)
		{
			Camera camera = Camera.main;
			if (camera) {
				Input.mousePosition = camera.WorldToScreenPoint (go.transform.position);
			}
			Frame (go);
		}

		// Host: holds a key down for the given time, one frame unless said. It goes down in the
		// first frame.
		public static void HoldKey (KeyCode key, float seconds = FrameTime)
		{
			Input.pressed.Add (key);
			Frame ();
			Input.pressed.Remove (key);
			Run (seconds - FrameTime);
		}

		// Host: quits the game: OnApplicationQuit, then PlayerPrefs are saved.
		public static void Quit ()
		{
			foreach (GameObject go in scene.ToArray ()) {
				Send (go, "OnApplicationQuit", null, false);
			}
			PlayerPrefs.Save ();
		}

		// Host: one frame of 1/30 s: Start for scripts not yet started, the tap's OnClick if any,
		// Update, coroutines and invokes that are due, then end-of-frame destroys and level loads.
		public static void Frame (GameObject tapped = null)
		{
			frame++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			GameObject[] objects = scene.ToArray ();
			foreach (bool starting in new[] { true, false }) {
				if (!starting && tapped) {
					Send (tapped, "OnClick", null, false);
				}
				foreach (GameObject go in objects) {
					if (!go || !go.activeInHierarchy) {
						continue;
					}
					foreach (Component c in go.components.ToArray ()) {
						if (c is MonoBehaviour script && script && script.enabled && go.activeInHierarchy) {
							if (starting && !script.started) {
								script.started = true;
								Call (script, "Start", null);
							} else if (!starting && script.started) {
								Call (script, "Update", null);
							}
						}
					}
				}
			}
			foreach (Routine routine in routines.ToArray ()) {
				if (routines.Contains (routine) && routine.frame < frame && Time.time >= routine.resumeAt - 0.0001f) {
					routines.Remove (routine);
					Advance (routine);
				}
			}
			foreach (Timer timer in Due (invokes)) {
				if (timer.target) {
					Call ((MonoBehaviour)timer.target, timer.method, null);
				}
			}
			foreach (Timer timer in Due (timedDestroys)) {
				doomed.Add (timer.target);
			}
			KillDoomed ();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel (level);
			}
		}

		static void KillDoomed ()
		{
			foreach (Object obj in doomed.ToArray ()) {
				Kill (obj);
			}
			doomed.Clear ();
		}

		static List<Timer> Due (List<Timer> timers)
		{
			List<Timer> due = timers.FindAll (t => Time.time >= t.at - 0.0001f);
			timers.RemoveAll (due.Contains);
			return due;
		}

		internal static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = Clone (original, copies);
			copy.name = original.name + "(Clone)";
			// Fields that point inside the original now point at their copies.
			foreach (KeyValuePair<Object, Object> pair in copies) {
				for (Type t = pair.Value.GetType (); pair.Value is Component && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (field.GetValue (pair.Value) is Object target && copies.TryGetValue (target, out Object replacement)) {
							field.SetValue (pair.Value, replacement);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Awaken (copy);
			return copy;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copies [original] = go;
			copies [original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					copies [c] = go.Attach (c.Copy ());
				}
			}
			foreach (Transform child in original.transform.children) {
				Clone (child.gameObject, copies).transform.SetParent (go.transform, false);
			}
			return go;
		}

		internal static void Destroy (Object obj, float delay)
		{
			if (!obj) {
				return;
			}
			if (delay > 0f) {
				timedDestroys.Add (new Timer { target = obj, at = Time.time + delay });
			} else {
				doomed.Add (obj);
			}
		}

		// Destroys at once; children go with their object.
		internal static void Kill (Object obj)
		{
			if (!obj) {
				return;
			}
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					Kill (child.gameObject);
				}
				go.components.ForEach (c => c.destroyed = true);
				go.transform.SetParent (null, false);
				scene.Remove (go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
			routines.RemoveAll (r => !r.owner);
		}

		// Awake, once, for each component of an object that is active in the scene, then its
		// children. Objects made while a scene or prefab is built wait until the build ends.
		internal static void Awaken (GameObject go)
		{
			if (building || go.asset || !go || !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				Awake (c);
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Awaken (child.gameObject);
			}
		}

		internal static void AwakeAdded (Component c)
		{
			if (!building && !c.gameObject.asset && c.gameObject.activeInHierarchy) {
				Awake (c);
			}
		}

		static void Awake (Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				if (c is MonoBehaviour script) {
					Call (script, "Awake", null);
				}
			}
		}

		internal static void StopCoroutinesOfInactive () => routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) => Advance (new Routine { owner = owner, steps = steps });

		// Runs a coroutine to its next yield and keeps it if it goes on.
		static void Advance (Routine routine)
		{
			try {
				if (!routine.steps.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Report (routine.owner, "a coroutine", e);
				return;
			}
			routine.frame = frame;
			routine.resumeAt = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
			if (routine.owner && routine.owner.gameObject.activeInHierarchy) {
				routines.Add (routine);
			}
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay)
			=> invokes.Add (new Timer { target = owner, method = method, at = Time.time + delay });

		// SendMessage: the method on every script of the object, any access, also in a base class.
		internal static void Send (GameObject go, string method, object value, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour script && Method (script.GetType (), method, value) != null) {
					received = true;
					Call (script, method, value);
				}
			}
			if (!received && requireReceiver) {
				Debug.Log ("SendMessage " + method + " has no receiver!");
			}
		}

		// Calls a script's method by name; one that returns IEnumerator runs as a coroutine.
		internal static void Call (MonoBehaviour script, string name, object value)
		{
			MethodInfo method = Method (script.GetType (), name, value);
			if (method == null) {
				return;
			}
			object result;
			try {
				result = method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Report (script, name, e.InnerException);
				return;
			}
			if (result is IEnumerator steps) {
				StartCoroutine (script, steps);
			}
		}

		static MethodInfo Method (Type type, string name, object value)
		{
			if (!methods.TryGetValue ((type, name), out MethodInfo[] found)) {
				found = new MethodInfo[0];
				for (Type t = type; t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType) {
					found = Array.FindAll (t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == name);
				}
				methods [(type, name)] = found;
			}
			foreach (MethodInfo m in found) {
				ParameterInfo[] parameters = m.GetParameters ();
				if (parameters.Length == 0 || parameters.Length == 1 && parameters [0].ParameterType.IsInstanceOfType (value)) {
					return m;
				}
			}
			return null;
		}

		// Unity logs a script's exception and goes on with the next call.
		static void Report (MonoBehaviour script, string where, Exception e)
			=> Debug.Log ("Exception in " + script.GetType ().Name + "." + where + ": " + e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
	}
}
