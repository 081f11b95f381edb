// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the game's scripts call. Unity is not on this
// machine; the engine's part of each call is done by Engine (Engine.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => ReferenceEquals (this, other);
		public override int GetHashCode () => base.GetHashCode ();
		public override string ToString () => name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
			=> Engine.Instantiate ((GameObject)original, position, rotation);

		public static void Destroy (Object obj, float t = 0f) => Engine.Destroy (obj, t);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool asset;
		/// <summary>
		/// Any string can be set as the tag in this stub; Unity throws when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach (new Transform ());
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (activeSelf == value) {
				return;
			}
			activeSelf = value;
			if (value) {
				Engine.Awaken (this);
			} else {
				Engine.StopCoroutinesOfInactive ();
			}
		}

		public bool CompareTag (string value) => tag == value;

		public Component GetComponent (string type) => components.Find (c => c.GetType ().Name == type);

		public T GetComponent<T> () where T : Component => (T)components.Find (c => c is T);

		public T AddComponent<T> () where T : Component, new()
		{
			T component = Attach (new T ());
			Engine.AwakeAdded (component);
			return component;
		}

		internal T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName) => Engine.Send (this, methodName, null, true);

		public void SendMessage (string methodName, object value) => Engine.Send (this, methodName, value, true);

		/// <summary>
		/// Matches only an exact name in this stub, while Unity also reads a name holding slashes
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
			=> Engine.scene.Find (go => go.name == name && !go.destroyed && go.activeInHierarchy);
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();

		public Component GetComponent (string type) => gameObject.GetComponent (type);

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		// A copy for Instantiate: same field values, not yet awoken or started.
		internal Component Copy ()
		{
			Component copy = (Component)MemberwiseClone ();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);

		public void StartCoroutine (string methodName) => Engine.Call (this, methodName, null);

		public void StartCoroutine (string methodName, object value) => Engine.Call (this, methodName, value);

		public void Invoke (string methodName, float time) => Engine.Invoke (this, methodName, time);
	}

	// Positions are kept local; the world position follows the parents' positions and scales.
	// Rotation is kept as set and does not move children.
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				// Keeps the world position and scale, as Unity does.
				Vector3 worldPosition = position, worldScale = lossyScale;
				SetParent (value, false);
				position = worldPosition;
				localScale = value == null ? worldScale : Vector3.Divide (worldScale, value.lossyScale);
			}
		}

		public void SetParent (Transform value, bool worldPositionStays)
		{
			if (worldPositionStays) {
				parent = value;
				return;
			}
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform == null ? value : Vector3.Divide (value - parentTransform.position, parentTransform.lossyScale);
		}

		/// <summary>
		/// Looks only at direct children by exact name in this stub; Unity's child look-up also
		/// takes a slash-separated path to deeper descendants.
		/// </summary>
		public Transform FindChild (string name) => children.Find (child => child.name == name);

		public IEnumerator GetEnumerator () => children.ToArray ().GetEnumerator ();
	}
}
