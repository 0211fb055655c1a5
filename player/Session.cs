// The player: it registers every scene table, loads the first scene, runs the frames and turns
// typed commands into taps, swipes, drags and waits, printing what the screen would show: scene
// loads, dialogue lines with their speaker, labels as they change, panels opened and closed, the
// room's view, items got and used (sounds, ads and opened URLs are printed by their stand-ins).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps what was printed last, so each frame prints only what changed: the panels on screen, the
/// current view, the held items and every watched object's look.
/// </summary>
public class Session {
	public SceneTable Scene { get; private set; }
	private readonly Action<string> output;
	private HashSet<string> openPanels = new HashSet<string>();
	private string view;
	private string[] items = new string[0];
	/// <summary>
	/// Null until the first WatchLooks after a load; while it is null, that pass only records a
	/// baseline and prints nothing.
	/// </summary>
	private Dictionary<GameObject, (bool shown, string sprite)> looks;

	public Session(Action<string> output) {
		this.output = output;
		Engine.Output = output;
		// Each non-abstract SceneTable subclass is made once only to read its Name; the loader it
		// registers makes and builds a fresh table on every load, so a reloaded scene starts from
		// a new table.
		foreach (Type t in typeof(Session).Assembly.GetTypes()) {
			if (t.IsSubclassOf(typeof(SceneTable)) && !t.IsAbstract) {
				SceneTable probe = (SceneTable)Activator.CreateInstance(t);
				Engine.RegisterScene(probe.Name, () => {
					SceneTable table = (SceneTable)Activator.CreateInstance(t);
					Scene = table;
					table.Build();
				});
			}
		}
		// A load clears the diff state, so the first Watch in the new scene prints every open
		// panel, the view and each held item as new; WatchLooks here, with looks null, only
		// records the baseline.
		Engine.SceneLoaded = name => {
			openPanels = new HashSet<string>();
			view = null;
			items = new string[0];
			looks = null;
			WatchLooks();
			output("scene: " + name);
		};
		UILabel.TextChanged = Changed;
	}

	/// <summary>Starts the game at this scene, as the editor plays one scene.</summary>
	public void Start(string scene) {
		// Reset comes before the load so that no object or prefs state from an earlier Start
		// carries into this game.
		Engine.Reset();
		Application.LoadLevel(scene);
		Frame();
	}

	private void Changed(UILabel label) {
		if (Scene == null || label == null) {
			return;
		}
		// A text found as a dialogue line in the scene's assets prints with its speaker; any other
		// text prints as a plain label change under the label's name.
		string speaker = Assets.Speaker(Scene.LoadedAssets, label.text);
		output(speaker != null ? "say " + speaker + ": " + label.text : "label " + label.name + ": " + label.text);
	}

	public void Frame() {
		Engine.Step();
		Watch();
	}

	public void Wait(float seconds) {
		// The seconds are rounded to whole frames, so a wait shorter than half a frame runs none,
		// and a negative wait also runs none.
		int frames = (int)Math.Round(seconds / Engine.DeltaTime);
		for (int i = 0; i < frames; i++) {
			Frame();
		}
	}

	private void Watch() {
		if (Scene == null) {
			return;
		}
		// A panel counts as open only while it is active and its position lies on the screen; a
		// panel missing from the scene counts as closed.
		HashSet<string> open = new HashSet<string>(Scene.Panels.Where(p => OnScreen(Scene.Get(p, false))));
		foreach (string p in openPanels.Except(open)) {
			output("panel closed: " + p);
		}
		foreach (string p in open.Except(openPanels)) {
			output("panel opened: " + p);
		}
		openPanels = open;
		// The view is the first listed view on screen; when none is, nothing prints, but view
		// becomes null, so the same view prints again when it comes back.
		string now = Scene.Views.FirstOrDefault(v => OnScreen(Scene.Get(v, false)));
		if (now != view && now != null) {
			output("view: " + now);
		}
		view = now;
		ItemManager im = Find<ItemManager>();
		// Items are compared as sets, so only additions and removals print, never a change of
		// order; with no ItemManager, every held item prints as used.
		string[] bar = im == null ? new string[0] : im.item_state.ToArray();
		foreach (string i in items.Except(bar)) {
			output("item used: " + i);
		}
		foreach (string i in bar.Except(items)) {
			output("item got: " + i);
		}
		items = bar;
		WatchLooks();
	}

	/// <summary>Scene objects and UI sprites shown or hidden, and sprites changed, since the last frame.</summary>
	private void WatchLooks() {
		Dictionary<GameObject, (bool shown, string sprite)> now = new Dictionary<GameObject, (bool shown, string sprite)>();
		foreach (GameObject go in Engine.Objects()) {
			// Objects without a renderer are skipped, and so are the panels and views themselves,
			// whose changes Watch reports instead.
			if (go.renderer == null || IsFrame(go)) {
				continue;
			}
			(bool shown, string sprite) look;
			if (IsUi(go)) {
				// A UISprite is preferred over a UI2DSprite; a UI object with neither, or named in
				// Unprinted, is not watched; a missing sprite component counts as the sprite name
				// "".
				UIWidget w = go.GetComponent<UISprite>() ?? (UIWidget)go.GetComponent<UI2DSprite>();
				if (w == null || Scene.Unprinted.Contains(go.name)) {
					continue;
				}
				UISprite ui = w as UISprite;
				look = (go.activeInHierarchy && Seen(w), ui == null ? "" : ui.spriteName);
			} else {
				tk2dSprite sprite = go.GetComponent<tk2dSprite>();
				look = (go.activeInHierarchy && go.renderer.enabled, sprite == null ? "" : sprite.GetCurrentSpriteDef().name);
			}
			now[go] = look;
			// Only objects seen in both passes are compared, so an object that appears or goes
			// away between frames prints nothing.
			if (looks != null && looks.TryGetValue(go, out (bool shown, string sprite) before)) {
				if (before.shown != look.shown) {
					output((look.shown ? "shown: " : "hidden: ") + go.name);
				}
				if (before.sprite != look.sprite) {
					output("sprite " + go.name + ": " + look.sprite);
				}
			}
		}
		looks = now;
	}

	public static T Find<T>() where T : Component {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	private static bool OnScreen(GameObject go) {
		if (go == null || !go.activeInHierarchy) {
			return false;
		}
		Vector3 p = go.transform.position;
		// Positions are read as centred on the origin: with a 640-wide screen, x from -320 to 320
		// counts as on screen.
		return Math.Abs(p.x) <= Screen.width / 2f && Math.Abs(p.y) <= Screen.height / 2f;
	}

	// ---- what can be tapped ----

	/// <summary>Under the UI root, or a button on its own; a button in the room is a scene object.</summary>
	private bool IsUi(GameObject go) {
		// A button at the top of the hierarchy counts as UI even when it lies outside the UI root.
		if (Scene.Buttons.ContainsKey(go.name) && go.transform.parent == null) {
			return true;
		}
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t.name == Scene.UiRoot) {
				return true;
			}
		}
		return false;
	}

	/// <summary>A panel or a view itself, rather than something in it.</summary>
	private bool IsFrame(GameObject go) {
		return go.transform.parent == null && (Scene.Panels.Contains(go.name) || Scene.Views.Contains(go.name));
	}

	private static bool Below(GameObject go, GameObject root) {
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t == root.transform) {
				return true;
			}
		}
		return false;
	}

	/// <summary>A UI widget is seen while it is enabled and not clear.</summary>
	private static bool Seen(UIWidget w) {
		return w.enabled && w.color.a >= 0.001f;
	}

	/// <summary>Why the object can't be tapped now, or null when it can.</summary>
	private string Refusal(GameObject go) {
		if (!go.activeInHierarchy) {
			return "not shown";
		}
		// Both colliders must be present; after that, UI objects check the 2D collider and scene
		// objects the 3D one.
		if (go.collider == null || go.collider2D == null) {
			return "not tappable";
		}
		if (IsUi(go)) {
			UIWidget w = go.GetComponent<UIWidget>();
			if (!go.collider2D.enabled) {
				return "not tappable now";
			}
			if (w != null && !Seen(w)) {
				return "not shown";
			}
			return null;
		}
		if (!go.collider.enabled) {
			return "not tappable now";
		}
		if (!OnScreen(go)) {
			return "not on the screen";
		}
		// The object must lie under every open panel; with two panels open, a room object outside
		// either is refused.
		foreach (string p in openPanels) {
			if (!Below(go, Scene.Get(p, false))) {
				return "covered by the panel " + p;
			}
		}
		return null;
	}

	private int Depth(GameObject go) {
		int d;
		return Scene.Depths.TryGetValue(go.name, out d) ? d : 0;
	}

	private GameObject BlockerOver(GameObject target) {
		bool ui = IsUi(target);
		GameObject top = null;
		int topDepth = 0;
		foreach (string name in Scene.Blockers) {
			GameObject b = Scene.Get(name, false);
			// The UI lies over the scene: a UI blocker covers both, a scene blocker only the scene.
			if (b == null || b == target || !b.activeInHierarchy || (ui && !IsUi(b))) {
				continue;
			}
			bool on = IsUi(b) ? b.collider2D.enabled : b.collider.enabled;
			// A blocker without a depth entry counts as depth 100, and a target without one as 0,
			// so StageSelect's Fade_SS blocks every button there while its collider is on. A
			// blocker must be strictly deeper than the target, and on equal depths the first
			// listed wins.
			int depth = Scene.Depths.ContainsKey(name) ? Depth(b) : 100;
			if (on && depth > Depth(target) && (top == null || depth > topDepth)) {
				top = b;
				topDepth = depth;
			}
		}
		return top;
	}

	private GameObject Target(string name, out string refusal) {
		refusal = "no such object";
		GameObject first = null;
		foreach (GameObject go in Engine.Objects()) {
			// Names match without regard to case, and the first match that can be tapped wins.
			// Otherwise the refusal shown is that of the first match, or of a later active one
			// when the first was inactive.
			if (go.name.Equals(name, StringComparison.OrdinalIgnoreCase)) {
				string why = Refusal(go);
				if (why == null) {
					return go;
				}
				if (first == null || (go.activeInHierarchy && !first.activeInHierarchy)) {
					first = go;
					refusal = why;
				}
			}
		}
		return null;
	}

	private static Vector3 ScreenPoint(GameObject go) {
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	// ---- commands ----

	/// <summary>A finger's tap lasts a tenth of a second: the frame it lands in and two more.</summary>
	private const float TapTime = 0.1f;

	public void Tap(string name) {
		GameObject go = Target(name, out string refusal);
		if (go == null) {
			output("tap " + name + ": " + refusal);
			Wait(TapTime);
			return;
		}
		GameObject blocker = BlockerOver(go);
		if (blocker != null) {
			output("tap " + name + ": blocked by " + blocker.name);
			// A blocked tap lands on the blocker: its handlers run, and a scene blocker also gets
			// the engine's tap.
			go = blocker;
		}
		string[] handlers;
		// Handlers run in the order the table lists them; CollectionBtn, for example, runs
		// GoCollection before PreCollectionBtn.
		if (Scene.Buttons.TryGetValue(go.name, out handlers)) {
			foreach (string h in handlers) {
				Handle(h);
			}
		}
		// The engine tap comes after the handlers and only for scene objects.
		if (!IsUi(go)) {
			Engine.Tap(go, ScreenPoint(go));
		}
		Wait(TapTime);
	}

	/// <summary>"Object.Method" or "Object.Method(arg)": the button's handler, called as NGUI calls it.</summary>
	private void Handle(string handler) {
		string arg = null;
		int paren = handler.IndexOf('(');
		if (paren > 0) {
			// "Obj.M(3)" gives arg "3" and handler "Obj.M"; the length leaves off the closing
			// parenthesis.
			arg = handler.Substring(paren + 1, handler.Length - paren - 2);
			handler = handler.Substring(0, paren);
		}
		// The last dot splits the object from the method: "StageSelect.GoStage01" sends GoStage01
		// to StageSelect.
		int dot = handler.LastIndexOf('.');
		GameObject target = Scene.Get(handler.Substring(0, dot), false);
		if (target == null) {
			output("error: no object " + handler.Substring(0, dot) + " for a button");
			return;
		}
		object value = null;
		if (arg != null) {
			int i;
			// A whole number is sent as an int, anything else as a string stripped of its outer
			// quotes.
			value = int.TryParse(arg, out i) ? (object)i : arg.Trim('"');
		}
		target.SendMessage(handler.Substring(dot + 1), value);
	}

	public void Swipe(string name, float dx, float dy) {
		GameObject go = Target(name, out string refusal);
		if (go == null) {
			output("swipe " + name + ": " + refusal);
		}
		// A swipe on an unknown name still runs from the screen's centre with no target, over
		// three frames: Began, then Moved with the delta, then Ended.
		Vector2 start = go == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : (Vector2)ScreenPoint(go);
		Vector2 end = new Vector2(start.x + dx, start.y + dy);
		Engine.SetTouch(go, new Touch { position = start, phase = TouchPhase.Began });
		Frame();
		Engine.SetTouch(go, new Touch { position = end, deltaPosition = end - start, phase = TouchPhase.Moved });
		Frame();
		Engine.SetTouch(go, new Touch { position = end, phase = TouchPhase.Ended });
		Frame();
	}

	public void Drag(string name, float x, float y) {
		GameObject go = Target(name, out string refusal);
		if (go == null) {
			output("drag " + name + ": " + refusal);
		} else {
			Engine.Drag(go, new Vector3(x, y, 0));
		}
		Frame();
	}

	public void Show() {
		output("scene: " + Engine.levelName + " at " + Engine.time.ToString("0.0", CultureInfo.InvariantCulture) + " s");
		if (view != null) {
			output("view: " + view);
		}
		foreach (string p in openPanels) {
			output("panel: " + p);
		}
		List<string> labels = new List<string>();
		foreach (GameObject go in Engine.Objects()) {
			UILabel l = go.GetComponent<UILabel>();
			if (l != null && go.activeInHierarchy && l.text.Length > 0) {
				labels.Add(go.name + "=" + l.text);
			}
		}
		output("labels: " + string.Join(", ", labels));
		ItemManager im = Find<ItemManager>();
		if (im != null) {
			output("items: " + string.Join(", ", im.item_state) + " | bar: " + string.Join(", ", im.ItemBar()));
		}
		List<string> buttons = new List<string>();
		List<string> things = new List<string>();
		foreach (GameObject go in Engine.Objects()) {
			// An object is listed when nothing refuses or blocks it and it is not itself a
			// blocker. UI objects are listed only when they are buttons, and scene objects only
			// when they have a parent and are not a panel or view.
			if (Refusal(go) == null && BlockerOver(go) == null && !Scene.Blockers.Contains(go.name)) {
				if (IsUi(go)) {
					if (Scene.Buttons.ContainsKey(go.name)) {
						buttons.Add(go.name);
					}
				} else if (!IsFrame(go) && go.transform.parent != null) {
					things.Add(go.name);
				}
			}
		}
		output("buttons: " + string.Join(", ", buttons.Distinct()));
		output("objects: " + string.Join(", ", things.Distinct()));
	}

	public void Prefs() {
		foreach (KeyValuePair<string, string> kv in PlayerPrefs.All()) {
			output(kv.Key + " = " + kv.Value);
		}
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public bool Command(string line) {
		// A null separator splits on any whitespace; blank lines and lines starting with # do
		// nothing.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return true;
		}
		CultureInfo c = CultureInfo.InvariantCulture;
		switch (w[0]) {
			// A known word with the wrong number of words falls through to the help line; numbers
			// are read in the invariant culture, so they take a decimal point.
			case "tap" when w.Length == 2:
				Tap(w[1]);
				break;
			case "swipe" when w.Length == 4:
				Swipe(w[1], float.Parse(w[2], c), float.Parse(w[3], c));
				break;
			case "drag" when w.Length == 4:
				Drag(w[1], float.Parse(w[2], c), float.Parse(w[3], c));
				break;
			case "wait" when w.Length == 2:
				Wait(float.Parse(w[1], c));
				break;
			case "show":
				Show();
				break;
			case "prefs":
				Prefs();
				break;
			case "quit":
				return false;
			default:
				output("commands: tap NAME | swipe NAME DX DY | drag NAME X Y | wait SECONDS | show | prefs | quit");
				break;
		}
		return true;
	}

	/// <summary>Runs several command lines.</summary>
	public void Play(params string[] lines) {
		// Command's false result is not checked here, so a quit line does not stop the lines after
		// it.
		foreach (string l in lines) {
			Command(l);
		}
	}
}
