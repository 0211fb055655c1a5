// The engine's part of loading a scene. Each scene of the game is a short table (a subclass of
// this one, in Scenes/) of its objects and their components, the names the code looks up or
// compares, array contents, assets, tags, starting states and the buttons with the handlers
// they call. Build() makes the objects and then fills every serialized field of every script by
// reflection: the object of the field's name (the table's spelling where a listed name matches
// it case-insensitively), else the scene's one script of that type, else a new object named
// after the field with that component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class SceneTable {
	private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public readonly string Name;
	public readonly List<string> Panels = new List<string>();
	public readonly List<string> Views = new List<string>();
	public readonly List<object> LoadedAssets = new List<object>();
	public readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
	public readonly Dictionary<string, int> Depths = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
	public readonly List<string> Blockers = new List<string>();
	public readonly HashSet<string> Unprinted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	public string UiRoot = "NGUI Root";

	private readonly List<KeyValuePair<string, Type[]>> declared = new List<KeyValuePair<string, Type[]>>();
	private readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
	private readonly Dictionary<string, int> lengths = new Dictionary<string, int>();
	private readonly Dictionary<string, string> binds = new Dictionary<string, string>();
	private readonly Dictionary<string, string> assets = new Dictionary<string, string>();
	private readonly Dictionary<string, object> values = new Dictionary<string, object>();
	private readonly List<Action> after = new List<Action>();
	private readonly List<GameObject> made = new List<GameObject>();
	// Lookups by path or name once the scene is built: the player asks for the same panels every frame.
	private Dictionary<string, GameObject> lookups;

	protected SceneTable(string name) {
		Name = name;
	}

	// ---- the table ----

	/// <summary>An object at a path ("NGUI Root/Joint"), with these components.</summary>
	protected void Obj(string path, params Type[] components) {
		declared.Add(new KeyValuePair<string, Type[]>(path, components));
	}

	/// <summary>Names the code looks up or compares, as plain objects (or the objects of fields of that name).</summary>
	protected void Names(params string[] names) {
		foreach (string n in names) {
			Obj(n);
		}
	}

	protected void Under(string parent, params string[] names) {
		foreach (string n in names) {
			Obj(parent + "/" + n);
		}
	}

	/// <summary>Close-up panels, resting off the screen until the code moves one to the centre.</summary>
	protected void Panel(params string[] names) {
		foreach (string n in names) {
			Obj(n);
			Pos(n, 0, 2000 + 200 * Panels.Count);
			Panels.Add(n);
		}
	}

	/// <summary>The room's views, the first at the centre and the others beside the screen.</summary>
	protected void View(params string[] names) {
		foreach (string n in names) {
			Obj(n);
			Pos(n, 1000 * Views.Count, 0);
			Views.Add(n);
		}
	}

	/// <summary>The objects of an array field; the key is the field's name or the end of its path ("box.st01_box").</summary>
	protected void Array(string key, params string[] names) {
		arrays[key] = names;
	}

	/// <summary>The length of an array field of plain values.</summary>
	protected void Length(string key, int n) {
		lengths[key] = n;
	}

	/// <summary>The object a field holds, where its name is not the field's.</summary>
	protected void Bind(string key, string name) {
		binds[key] = name;
	}

	protected void Asset(string key, string file) {
		assets[key] = file;
	}

	protected void Set(string key, object value) {
		values[key] = value;
	}

	protected void Inactive(params string[] names) {
		Each(names, go => go.SetActive(false));
	}

	protected void Tag(string tag, params string[] names) {
		Each(names, go => go.tag = tag);
	}

	/// <summary>Renderer and colliders off: the object is there but not seen nor tappable.</summary>
	protected void Hidden(params string[] names) {
		Each(names, go => {
			go.renderer.enabled = false;
			Untappable(go);
		});
	}

	/// <summary>Renderer off, colliders on.</summary>
	protected void Unseen(params string[] names) {
		Each(names, go => go.renderer.enabled = false);
	}

	protected void Untappable(params string[] names) {
		Each(names, Untappable);
	}

	private static void Untappable(GameObject go) {
		go.collider.enabled = false;
		go.collider2D.enabled = false;
	}

	/// <summary>UI widgets that start switched off.</summary>
	protected void Disabled(params string[] names) {
		Each(names, go => {
			foreach (UIWidget w in go.GetComponents<UIWidget>()) {
				w.enabled = false;
			}
		});
	}

	/// <summary>UI widgets and tk2d sprites that start with this alpha (0 = clear, so not shown).</summary>
	protected void Alpha(float alpha, params string[] names) {
		Each(names, go => {
			foreach (UIWidget w in go.GetComponents<UIWidget>()) {
				w.color = new Color(w.color.r, w.color.g, w.color.b, alpha);
			}
			tk2dSprite t = go.GetComponent<tk2dSprite>();
			if (t != null) {
				t.color = new Color(t.color.r, t.color.g, t.color.b, alpha);
			}
		});
	}

	protected void Sprite(string name, string sprite) {
		Each(new[] { name }, go => {
			tk2dSprite t = go.GetComponent<tk2dSprite>();
			if (t != null) {
				t.SetSprite(sprite);
			}
			UISprite u = go.GetComponent<UISprite>();
			if (u != null) {
				u.spriteName = sprite;
			}
		});
	}

	protected void Pos(string name, float x, float y) {
		Each(new[] { name }, go => go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z));
	}

	/// <summary>The size in world units (pixels) of the object's renderer and of its tk2d sprite, if any.</summary>
	protected void Size(string name, float w, float h) {
		Each(new[] { name }, go => {
			go.renderer.size = new Vector3(w, h, 0);
			tk2dSprite t = go.GetComponent<tk2dSprite>();
			if (t != null) {
				t.size = go.renderer.size;
			}
		});
	}

	/// <summary>A button: tapping it calls these handlers in order, "Object.Method" or "Object.Method(arg)".</summary>
	protected void Button(string name, params string[] handlers) {
		Buttons[name] = handlers;
	}

	/// <summary>Full-screen colliders that catch taps meant for what lies below them (depth 100 unless set).</summary>
	protected void Blocker(params string[] names) {
		Blockers.AddRange(names);
	}

	/// <summary>UI sprites whose looks the player doesn't print, as other lines say them.</summary>
	protected void Unprint(params string[] names) {
		Unprinted.UnionWith(names);
	}

	/// <summary>Drawing order for blockers: a higher depth lies on top.</summary>
	protected void Depth(int depth, params string[] names) {
		foreach (string n in names) {
			Depths[n] = depth;
		}
	}

	/// <summary>
	/// GameManager with the managers it reads and its UI (tool bars, dialogue, character, menu and
	/// joint), spelt as every scene that holds one spells them.
	/// </summary>
	protected void GameManagerParts() {
		Obj("GameManager", typeof(GameManager));
		Obj("SubManager", typeof(SubManager));
		Obj("CharacterManager", typeof(CharacterManager));
		Obj("ItemManager", typeof(ItemManager));
		Obj("BtnManager", typeof(BtnManager));
		Obj("NGUI Root/Fade", typeof(NGUIFade));
		Under("NGUI Root/TopToolbar", "MenuBtn");
		Under("NGUI Root/BottomToolbar", "LeftBtn", "RightBtn", "BottomBtnBase");
		Under("NGUI Root", "BtnTap", "UpscreenCloseBtn", "SerifuFrame", "Character/Kii", "Character/Aya", "Character/CharaNameLeft",
			"Character/CharaNameRight");
		Under("NGUI Root/Menu", "MenuClose", "MenuStNum");
		Under("NGUI Root/Joint", "JointStNum");
		Obj("NGUI Root/SerifuFrame/SerifuLabel", typeof(UILabel));
		Array("UiBtn", "LeftBtn", "RightBtn");
		// The arrows follow the panels, and the say lines tell the dialogue's frame, faces and names.
		Unprint("LeftBtn", "RightBtn", "SerifuFrame", "Kii", "Aya", "CharaNameLeft", "CharaNameRight");
		Bind("MenuOpen", "MenuBtn");
		Bind("MenuObj", "Menu");
		Bind("JointObj", "NGUI Root/Joint");
		Bind("NGUIRoot", "NGUI Root");
		Bind("fade_sprt", "NGUI Root/Fade");
		Bind("CharacterObj", "Character");
		Bind("SerifuFrameObj", "SerifuFrame");
		Bind("kii_sprt", "Kii");
		Bind("aya_sprt", "Aya");
		Bind("CharaNameLeft_sprt", "CharaNameLeft");
		Bind("CharaNameRight_sprt", "CharaNameRight");
		Inactive("NGUI Root/Menu", "NGUI Root/Joint");
	}

	/// <summary>BarManager with the nend banner (640x100, on the bottom edge) and the ad views it places.</summary>
	protected void BarManagerParts() {
		Obj("BarManager", typeof(BarManager));
		Obj("NendAdBanner", typeof(tk2dSprite));
		Size("NendAdBanner", 640, 100);
		Pos("NendAdBanner", 0, -518);
		Obj("AdViewTop", typeof(AdView));
		Obj("AdViewBottom", typeof(AdView));
		Obj("AdWebViewIcon", typeof(AdView));
	}

	private void Each(string[] names, Action<GameObject> act) {
		after.Add(() => {
			foreach (string n in names) {
				GameObject go = Get(n, false);
				if (go == null) {
					throw new InvalidOperationException(Name + ": no object " + n);
				}
				act(go);
			}
		});
	}

	/// <summary>Declares the scene; called once before it is built.</summary>
	protected abstract void Table();

	// ---- building ----

	public void Build() {
		Table();
		foreach (KeyValuePair<string, Type[]> d in declared) {
			GameObject go = Get(d.Key, true);
			foreach (Type t in d.Value) {
				Add(go, t);
			}
		}
		HashSet<Component> filled = new HashSet<Component>();
		for (bool more = true; more; ) {
			more = false;
			foreach (GameObject go in made.ToArray()) {
				foreach (Component c in go.GetComponents<MonoBehaviour>()) {
					if (filled.Add(c)) {
						Fill(c, c.GetType().Name, c.GetType());
						more = true;
					}
				}
			}
		}
		foreach (Action a in after) {
			a();
		}
		lookups = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// An object by path or, failing that, by name (case-insensitive); with create, only the path
	/// counts and a missing object is made there.
	/// </summary>
	public GameObject Get(string path, bool create) {
		GameObject go;
		if (create || lookups == null) {
			return Search(path, create);
		}
		if (!lookups.TryGetValue(path, out go)) {
			lookups[path] = go = Search(path, false);
		}
		return go;
	}

	private GameObject Search(string path, bool create) {
		GameObject found = null;
		foreach (GameObject go in made) {
			if (Path(go).Equals(path, StringComparison.OrdinalIgnoreCase)) {
				return go;
			}
			if (found == null && !create && go.name.Equals(path, StringComparison.OrdinalIgnoreCase)) {
				found = go;
			}
		}
		if (found != null || !create) {
			return found;
		}
		int slash = path.LastIndexOf('/');
		GameObject obj = Make(slash < 0 ? path : path.Substring(slash + 1));
		if (slash >= 0) {
			obj.transform.parent = Get(path.Substring(0, slash), true).transform;
		}
		return obj;
	}

	private static string Path(GameObject go) {
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			p = t.name + "/" + p;
		}
		return p;
	}

	private GameObject Make(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>();
		go.AddComponent<Collider2D>();
		made.Add(go);
		return go;
	}

	private static Component Add(GameObject go, Type type) {
		Component c = type == typeof(GameObject) ? null : go.GetComponent(type);
		if (c == null && type != typeof(GameObject)) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				Add(go, r.type);
			}
			c = go.AddComponent(type);
		}
		return c;
	}

	private static bool Serialized(FieldInfo f) {
		if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("<")) {
			return false;
		}
		return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
	}

	private void Fill(object target, string path, Type type) {
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly)) {
				if (Serialized(f)) {
					string key = path + "." + f.Name;
					object value = Value(key, f.Name, f.FieldType, f.GetValue(target));
					f.SetValue(target, value);
				}
			}
		}
	}

	private object Value(string key, string field, Type type, object current) {
		string given;
		if (Lookup(values, key, out object set)) {
			return set;
		}
		if (type == typeof(TextList) || type == typeof(TextSetting)) {
			if (!Lookup(assets, key, out given)) {
				return current;
			}
			object asset = Assets.Load(type, given);
			LoadedAssets.Add(asset);
			return asset;
		}
		if (IsObject(type)) {
			return Resolve(key, field, type);
		}
		if (type.IsArray) {
			Type e = type.GetElementType();
			if (IsObject(e)) {
				string[] names;
				if (!Lookup(arrays, key, out names)) {
					int n = current == null ? 0 : ((System.Array)current).Length;
					names = new string[n];
					for (int i = 0; i < n; i++) {
						names[i] = field + "_" + i;
					}
				}
				System.Array a = System.Array.CreateInstance(e, names.Length);
				for (int i = 0; i < names.Length; i++) {
					a.SetValue(Resolve(null, names[i], e), i);
				}
				return a;
			}
			if (Lookup(lengths, key, out int length)) {
				return System.Array.CreateInstance(e, length);
			}
			return current ?? System.Array.CreateInstance(e, 0);
		}
		if (type == typeof(string)) {
			return current ?? string.Empty;
		}
		if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && !type.IsEnum && !typeof(Delegate).IsAssignableFrom(type)
			&& type.Namespace != "UnityEngine" && (type.Namespace == null || !type.Namespace.StartsWith("System"))) {
			object inner = current ?? Activator.CreateInstance(type, true);
			Fill(inner, key, type);
			return inner;
		}
		return current;
	}

	private static bool IsObject(Type t) {
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
	}

	/// <summary>Keys match a field's path from its end: "upscreen_obj", "box.st01_box" or "ManagerSt01.box.st01_box".</summary>
	private static bool Lookup<T>(Dictionary<string, T> table, string path, out T value) {
		if (path != null) {
			foreach (KeyValuePair<string, T> kv in table) {
				if (path == kv.Key || path.EndsWith("." + kv.Key, StringComparison.Ordinal)) {
					value = kv.Value;
					return true;
				}
			}
		}
		value = default(T);
		return false;
	}

	private object Resolve(string key, string field, Type type) {
		GameObject go = null;
		if (Lookup(binds, key, out string bound)) {
			go = Get(bound, false) ?? Get(bound, true);
		}
		if (go == null) {
			go = Get(field, false);
		}
		if (go == null && type != typeof(GameObject) && !typeof(UIWidget).IsAssignableFrom(type) && !type.Name.StartsWith("tk2d")
			&& typeof(MonoBehaviour).IsAssignableFrom(type)) {
			foreach (GameObject o in made) {
				Component c = o.GetComponent(type);
				if (c != null) {
					return c;
				}
			}
		}
		if (go == null) {
			go = Get(field, true);
		}
		return type == typeof(GameObject) ? (object)go : Add(go, type);
	}
}
