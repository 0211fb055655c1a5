// Stand-ins for UnityEngine's Renderer, SpriteRenderer, Collider, Collider2D, Animation and
// Collision: the switches and sizes the scripts read; drawing and physics are the device's.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		/// <summary>Size in world units (pixels); the box is centred on the object.</summary>
		public Vector3 size;

		public Bounds bounds {
			get { return new Bounds(transform.position, size); }
		}
	}

	public class SpriteRenderer : Renderer {
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collider2D : Behaviour {
	}

	public class Animation : Behaviour {
		public string playing;

		public bool Play(string animation) {
			playing = animation;
			return true;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}
}
