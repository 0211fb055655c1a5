// Stand-ins for UnityEngine's Camera, Screen, Ray, RaycastHit, Physics, Input, Touch and
// TouchPhase. The camera is orthographic and maps one screen pixel to one world unit, with the
// screen's centre at the world's origin. A tap or touch that the player makes names the object
// under the pointer, which Physics.Raycast hits only while it is active and its collider is on.
namespace UnityEngine {
	public class Camera : Behaviour {
		private static Camera _main;

		public static Camera main {
			get {
				if (_main == null) {
					_main = new GameObject("Main Camera").AddComponent<Camera>();
					_main.tag = "MainCamera";
				}
				return _main;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1));
		}
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			GameObject target = Engine.pointerTarget;
			if (target == null || !target.activeInHierarchy || target.collider == null || !target.collider.enabled) {
				return false;
			}
			hit.transform = target.transform;
			hit.collider = target.collider;
			return true;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.pointer; } }
		public static int touchCount { get { return Engine.touch.HasValue ? 1 : 0; } }

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.mouseDown;
		}

		public static Touch GetTouch(int index) {
			return Engine.touch.Value;
		}
	}
}
