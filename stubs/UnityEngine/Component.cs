// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject, the
// scripts among them with coroutines, Invoke and messages run by the frame loop (Engine).
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		private GameObject owner;

		internal void Attach(GameObject go) {
			owner = go;
		}

		public GameObject gameObject { get { return owner; } }
		public virtual Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name {
			get { return owner != null ? owner.name : base.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : class {
			return owner.GetComponent<T>();
		}

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Camera camera { get { return owner.camera; } }

		public void SendMessage(string methodName, object value = null) {
			owner.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it runs no OnEnable or OnDisable, unlike Unity, where the enabled
		/// property sends them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null) {
			IEnumerator routine = Engine.Invoke(this, methodName, value) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.StopCoroutine(this, routine);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time) {
			Engine.ScheduleInvoke(this, methodName, time);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal bool stopped;
		internal object waitingOn;
		internal int resumeFrame;
		internal float resumeTime;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute {
		/// <summary>
		/// The item name is ignored, whereas in Unity it labels an entry in the component's
		/// inspector menu.
		/// </summary>
		public ContextMenu(string itemName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}
