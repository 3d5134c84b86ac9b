// A plain stand-in for the Unity engine (not a rebuilt engine): the scene's objects and their components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Instantiate accepts only a GameObject here and throws on anything else. Unity also
			// clones components and other objects.
			GameObject copy = ((GameObject)original).Copy ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destroy acts at once here, removing the object from Engine.objects. Unity waits until
		/// the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				Engine.objects.Remove (gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			// A destroyed component stays in its object's list here, so GetComponent still returns
			// it. Unity removes it.
			obj.destroyed = true;
		}

		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		GameObject () {}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find (component => type.IsInstanceOfType (component));
		}

		public Component GetComponent (string type) {
			return components.Find (component => component.GetType ().Name == type);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		// Calls the method of that name on each behaviour of this object, as the physics engine does for OnTriggerEnter and OnCollisionEnter.
		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray ())
				Engine.Call (component as MonoBehaviour, methodName, value);
		}

		internal GameObject Copy () {
			GameObject copy = new GameObject { name = name, tag = tag };
			foreach (Component component in components) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).started = false;
			}
			copy.transform = copy.GetComponent<Transform> ();
			Engine.objects.Add (copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal new object MemberwiseClone () {
			return base.MemberwiseClone ();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) {
			Console.WriteLine (message);
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}
	}

	public class Camera : Behaviour {}

	public class Collider : Component {}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		// One physics step of 0.02 s for a mass of 1.
		public void AddForce (float x, float y, float z) {
			velocity = velocity + new Vector3 (x, y, z) * 0.02f;
		}
	}

	public class Animation : Behaviour {
		public string blended = string.Empty;

		public void Blend (string animation) {
			blended += animation + " ";
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void Pause () {
			isPlaying = false;
		}
	}
}
