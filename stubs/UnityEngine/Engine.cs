// Stand-in for the engine's player loop: it holds the loaded scene's objects and runs the frames
// in the engine's order (pending scene load, Awake and Start of new scripts, Update, taps sent as
// OnMouseDown/OnMouseDrag, Invokes that fall due, coroutines, delayed destroys). The player (or a
// test) registers the scenes, queues the input and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float DeltaTime = 1f / 30f;
		private const float Epsilon = 1e-4f;
		private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Where everything the engine and the stand-ins print goes.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Called after a scene has been built, with its registered name.</summary>
		public static Action<string> SceneLoaded;

		private static readonly Dictionary<string, KeyValuePair<string, Action>> scenes = new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
		private static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		private static string pendingLevel;
		private static bool building;
		private static bool awakePending;
		private static Coroutine running;

		public static string levelName { get; private set; }
		public static int frame { get; private set; }
		public static float time { get { return frame * DeltaTime; } }

		internal static bool mouseDown;
		internal static Vector3 pointer;
		internal static Touch? touch;
		internal static GameObject pointerTarget;
		private static GameObject dragTarget;

		public static void Print(string line) {
			Output(line);
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = new KeyValuePair<string, Action>(name, build);
		}

		internal static void RequestLoad(string name) {
			if (scenes.ContainsKey(name)) {
				pendingLevel = scenes[name].Key;
			} else {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			}
		}

		/// <summary>Empties the scene and the clock; the registered scenes stay.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			levelName = null;
			frame = 0;
			ClearInput();
		}

		public static IEnumerable<GameObject> Objects() {
			return objects.ToArray();
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		// ---- input that the player queues for the next frame ----

		public static void Tap(GameObject target, Vector3 screenPoint) {
			mouseDown = true;
			pointer = screenPoint;
			pointerTarget = target;
		}

		public static void SetTouch(GameObject target, Touch t) {
			touch = t;
			pointerTarget = target;
		}

		public static void Drag(GameObject target, Vector3 screenPoint) {
			pointer = screenPoint;
			dragTarget = target;
		}

		private static void ClearInput() {
			mouseDown = false;
			touch = null;
			pointerTarget = null;
			dragTarget = null;
		}

		// ---- the frame ----

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / DeltaTime);
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		public static void Step() {
			if (pendingLevel != null) {
				LoadPending();
			}
			if (awakePending) {
				awakePending = false;
				foreach (GameObject go in Objects()) {
					AwakeAll(go);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.started && mb.awoken && mb.enabled && Live(mb)) {
					mb.started = true;
					Call(mb, "Start", null, true);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started && mb.enabled && Live(mb)) {
					Call(mb, "Update", null, false);
				}
			}
			// Unity sends the OnMouse messages before Update and finds the collider with a ray
			// from the pointer. Here they go after Update, and Physics.Raycast ignores the empty
			// ray and hits the object that Tap named, if that object is active and its collider is
			// on.
			if (mouseDown && Physics.Raycast(new Ray(), out RaycastHit hit, Mathf.Infinity)) {
				SendMouse(hit.transform.gameObject, "OnMouseDown");
			}
			// Unity sends OnMouseDrag every frame the button stays held after OnMouseDown on that
			// collider. Here it goes once for each queued Drag, to the target that Drag named,
			// with no press needed.
			if (dragTarget != null && dragTarget.activeInHierarchy && dragTarget.collider != null && dragTarget.collider.enabled) {
				SendMouse(dragTarget, "OnMouseDrag");
			}
			ClearInput();
			RunInvokes();
			RunCoroutines();
			RunDestroys();
			frame++;
		}

		private static void LoadPending() {
			string level = pendingLevel;
			pendingLevel = null;
			// No object outlives the load here, since nothing in this loop spares an object the
			// way Unity's DontDestroyOnLoad does.
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) {
					DestroyNow(go);
				}
			}
			int now = frame;
			Reset();
			frame = now;
			levelName = level;
			building = true;
			try {
				scenes[level].Value();
			} finally {
				building = false;
			}
			awakePending = true;
			if (SceneLoaded != null) {
				SceneLoaded(level);
			}
		}

		private static bool Live(Component c) {
			return !c.destroyed && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour mb) {
						list.Add(mb);
					}
				}
			}
			return list;
		}

		private static void SendMouse(GameObject go, string message) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) {
					Call(mb, message, null, true);
				}
			}
		}

		// ---- Awake, activation and destruction ----

		internal static void Added(Component c) {
			if (!building && c is MonoBehaviour mb && Live(mb)) {
				mb.awoken = true;
				// Awake is the only message sent when a script is added or its object is
				// activated; this stub never calls OnEnable, which Unity sends to an enabled
				// script right after Awake.
				Call(mb, "Awake", null, false);
			}
		}

		internal static void Activated(GameObject go) {
			if (!building) {
				AwakeAll(go);
			}
		}

		private static void AwakeAll(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) {
					mb.awoken = true;
					Call(mb, "Awake", null, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				AwakeAll(child.gameObject);
			}
		}

		/// <summary>The engine stops the coroutines of an object that is deactivated.</summary>
		internal static void Deactivated(GameObject go) {
			// Nothing else happens on deactivation here; Unity would also send OnDisable to each
			// enabled script of the object and its children.
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner.gameObject == go || IsBelow(co.owner.transform, go.transform)) {
					Stop(co);
				}
			}
		}

		private static bool IsBelow(Transform t, Transform root) {
			for (Transform p = t.parent; p != null; p = p.parent) {
				if (p == root) {
					return true;
				}
			}
			return false;
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			destroys.Add(new KeyValuePair<float, Object>(time + delay, obj));
		}

		private static void RunDestroys() {
			foreach (KeyValuePair<float, Object> d in destroys.ToArray()) {
				if (d.Key <= time + Epsilon) {
					destroys.Remove(d);
					if (d.Value is GameObject go) {
						DestroyNow(go);
					} else if (d.Value is Component c && !c.destroyed) {
						DestroyComponent(c);
					}
				}
			}
		}

		private static void DestroyNow(GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToArray()) {
				if (!(c is Transform)) {
					DestroyComponent(c);
				}
			}
			go.destroyed = true;
			go.transform.destroyed = true;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c) {
			if (c is MonoBehaviour mb) {
				foreach (Coroutine co in coroutines.ToArray()) {
					if (co.owner == mb) {
						Stop(co);
					}
				}
				invokes.RemoveAll(i => i.Value.Key == mb);
				// Only OnDestroy is sent, and only to a script that got Awake; Unity first sends
				// OnDisable to a script that is enabled.
				if (mb.awoken) {
					Call(mb, "OnDestroy", null, false);
				}
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// ---- Invoke ----

		internal static void ScheduleInvoke(MonoBehaviour mb, string method, float delay) {
			invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(time + delay, new KeyValuePair<MonoBehaviour, string>(mb, method)));
		}

		private static void RunInvokes() {
			List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> due = invokes.FindAll(i => i.Key <= time + Epsilon);
			due.Sort((a, b) => a.Key.CompareTo(b.Key));
			foreach (KeyValuePair<float, KeyValuePair<MonoBehaviour, string>> i in due) {
				invokes.Remove(i);
				if (!i.Value.Key.destroyed) {
					Call(i.Value.Key, i.Value.Value, null, false);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (!Live(owner)) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == owner && (name == null || co.name == name)) {
					Stop(co);
				}
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == owner && co.routine == routine) {
					Stop(co);
				}
			}
		}

		private static void Stop(Coroutine co) {
			co.stopped = true;
			if (co != running) {
				Finish(co);
			}
		}

		private static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) {
					continue;
				}
				object wait = co.waitingOn;
				if (wait is Coroutine inner && !inner.done) {
					continue;
				}
				if (wait is WaitForSeconds && time + Epsilon < co.resumeTime) {
					continue;
				}
				if (wait is WWW www && !www.isDone) {
					continue;
				}
				if (wait == null && frame < co.resumeFrame) {
					continue;
				}
				Advance(co);
			}
		}

		private static void Advance(Coroutine co) {
			if (co.done) {
				return;
			}
			Coroutine outer = running;
			running = co;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Report(co.owner, co.name ?? "coroutine", e);
				more = false;
			} finally {
				running = outer;
			}
			if (!more || co.stopped) {
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			co.waitingOn = null;
			co.resumeFrame = frame + 1;
			if (current is WaitForSeconds w) {
				co.waitingOn = w;
				co.resumeTime = time + w.seconds;
			} else if (current is Coroutine c && !c.done) {
				co.waitingOn = c;
			} else if (current is WWW) {
				co.waitingOn = current;
			} else if (current is IEnumerator nested) {
				co.waitingOn = StartCoroutine(co.owner, nested, null);
			}
		}

		private static void Finish(Coroutine co) {
			if (co.done) {
				return;
			}
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine waiter in coroutines.ToArray()) {
				if (waiter.waitingOn == co) {
					waiter.waitingOn = null;
					Advance(waiter);
				}
			}
		}

		// ---- calling scripts by name ----

		/// <summary>
		/// Calls a method of the script by name (private too), with the argument where it takes
		/// one; a returned IEnumerator is started as a coroutine when asked. False when the script
		/// has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour mb, string method, object arg, bool startCoroutine) {
			MethodInfo m = Find(mb.GetType(), method, arg);
			if (m == null) {
				return false;
			}
			object result = InvokeMethod(mb, m, arg);
			if (startCoroutine && result is IEnumerator routine) {
				StartCoroutine(mb, routine, method);
			}
			return true;
		}

		internal static object Invoke(MonoBehaviour mb, string method, object arg) {
			MethodInfo m = Find(mb.GetType(), method, arg);
			if (m == null) {
				Debug.LogError("Coroutine '" + method + "' couldn't be started!");
				return null;
			}
			return InvokeMethod(mb, m, arg);
		}

		private static MethodInfo Find(Type type, string method, object arg) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Methods | BindingFlags.DeclaredOnly)) {
					if (m.Name != method) {
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))) {
						return m;
					}
				}
			}
			return null;
		}

		private static object InvokeMethod(MonoBehaviour mb, MethodInfo m, object arg) {
			try {
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Report(mb, m.Name, e.InnerException);
				return null;
			}
		}

		private static void Report(MonoBehaviour mb, string where, Exception e) {
			string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + where + ") " + at);
		}
	}
}
