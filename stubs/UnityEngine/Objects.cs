// Stand-in for the Unity engine (4.x API as src/ uses it): objects, components, behaviours and
// transforms. The scene is a plain list; Engine.cs runs its frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>Copies a whole hierarchy with its components; the copy enters the running scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The rotation argument is ignored here; Unity gives the copy that rotation.
			GameObject copy = ((GameObject)original).Copy (null);
			copy.transform.position = position;
			copy.Wake ();
			return copy;
		}

		/// <summary>
		/// Removes the object at once here, where Unity destroys it later in the frame. Only a
		/// GameObject can be passed here, while Unity also destroys a single component.
		/// </summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).Remove ();
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		/// <summary>Every object of the running scene, children included, in creation order.</summary>
		internal static List<GameObject> scene = new List<GameObject> ();

		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, kept, destroyed;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public void SetActive (bool value) {
			active = value;
			Wake ();
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy)
				component.Wake ();
			return component;
		}

		/// <summary>
		/// A message that no behaviour has is ignored here; Unity by default logs an error for it.
		/// </summary>
		public void SendMessage (string methodName, params object[] args) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (behaviour, methodName, args);
		}

		/// <summary>Awakes the behaviours of this hierarchy that are active and not awake yet.</summary>
		internal void Wake () {
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToList ())
				component.Wake ();
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.Wake ();
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component component in components) {
				// A shallow copy here: fields pointing into the hierarchy keep pointing at the
				// original, and arrays are shared. Unity instead points such references at the
				// copy and copies serialized arrays.
				Component clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		internal void Remove () {
			destroyed = true;
			scene.Remove (this);
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.Remove ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal virtual void Wake () {
		}

		internal virtual Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	/// <summary>Positions only: no rotation or scale. A child keeps its offset from its parent.</summary>
	public class Transform : Component {
		internal Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public Transform FindChild (string name) {
			return children.Find (child => child.gameObject.name == name);
		}

		/// <summary>
		/// Returns the direction unchanged here; Unity turns it by the transform's rotation.
		/// </summary>
		public Vector3 TransformDirection (Vector3 direction) {
			return direction;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		internal override void Wake () {
			if (awake)
				return;
			awake = true;
			Engine.Call (this, "Awake");
		}

		internal override Component Clone () {
			MonoBehaviour clone = (MonoBehaviour)base.Clone ();
			clone.awake = clone.started = false;
			return clone;
		}

		/// <summary>Calls the method after delay seconds of scaled time.</summary>
		public void Invoke (string methodName, float delay) {
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, at = Time.time + delay });
		}

		public bool IsInvoking (string methodName) {
			return Engine.timers.Exists (timer => timer.owner == this && timer.method == methodName);
		}

		public void CancelInvoke (string methodName) {
			Engine.timers.RemoveAll (timer => timer.owner == this && timer.method == methodName);
		}

		/// <summary>Runs the routine up to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}
}
