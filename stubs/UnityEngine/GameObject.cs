// Stand-in for UnityEngine.GameObject: a named object of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		/// <summary>
		/// Any string is accepted, whereas Unity throws when a tag is set that is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.active) {
						return false;
					}
				}
				return !destroyed;
			}
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			if (value) {
				if (activeInHierarchy) {
					Engine.Activated(this);
				}
			} else {
				Engine.Deactivated(this);
			}
		}

		public T GetComponent<T>() where T : class {
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class {
			List<T> list = new List<T>();
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			// A renderer of a special kind takes the place of the plain one.
			if (c is Renderer) {
				components.RemoveAll(o => o.GetType() == typeof(Renderer));
			}
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			// Unity sends no messages to an inactive object, but this loop does not check whether
			// the object is active.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb && !c.destroyed && Engine.Call(mb, methodName, value, true)) {
					received = true;
				}
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>A name, or a path "A/B/C" that ends the object's place in the hierarchy; active objects only.</summary>
		public static GameObject Find(string name) {
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.Objects()) {
				if (go.activeInHierarchy && Matches(go.transform, parts)) {
					return go;
				}
			}
			return null;
		}

		private static bool Matches(Transform t, string[] parts) {
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t == null || t.name != parts[i]) {
					return false;
				}
				t = t.parent;
			}
			return true;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.Objects()) {
				if (go.activeInHierarchy && go.tag == tag) {
					return go;
				}
			}
			return null;
		}
	}
}
