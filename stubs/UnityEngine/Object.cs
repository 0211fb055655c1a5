// Stand-in for UnityEngine.Object, the engine's base of every scene object, component and asset.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		private string _name;
		internal bool destroyed;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		// The engine treats a destroyed object as null.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed;
			bool bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) {
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o is Object u ? this == u : (o == null && destroyed);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			// Only the name is returned, whereas Unity's ToString adds the type in parentheses.
			return name;
		}

		public static void Destroy(Object obj, float t = 0f) {
			if (obj) {
				Engine.ScheduleDestroy(obj, t);
			}
		}

		public static Object FindObjectOfType(System.Type type) {
			foreach (GameObject go in Engine.Objects()) {
				if (go.activeInHierarchy) {
					Component c = go.GetComponent(type);
					if (c != null) {
						return c;
					}
				}
			}
			return null;
		}
	}
}
