// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines, scenes and
// resources, as far as the game's scripts use them. It draws nothing; the host in example/ builds the scenes
// (Engine.Scenes) and feeds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		/// <summary>
		/// The rotation argument is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
		public static void Destroy(Object obj) { if (!Dead(obj)) Engine.doomed.Add(obj); }
		/// <summary>
		/// For an object with a parent this marks its root as kept, unlike Unity, which works only
		/// on root objects and otherwise warns and keeps nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, asset;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, false) {}
		internal GameObject(string name, bool asset) {
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!asset) Engine.Wake(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : Component {
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform child in t.children) Collect(child, found);
		}
		public static GameObject Find(string name) {
			// Only whole names are compared here; Unity's Find also takes a path with slashes and
			// skips inactive objects.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		Vector3 local;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localPosition { get { return local; } set { local = value; } }
		/// <summary>
		/// World position here is the parents' positions added up, ignoring their rotation and
		/// scale, which Unity applies.
		/// </summary>
		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set {
				Vector3 keep = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = keep;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class YieldInstruction {}
	public class Coroutine : YieldInstruction { internal Engine.Routine routine; }
	public class WaitForEndOfFrame : YieldInstruction {}
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The engine's loop and the host's handle on it.</summary>
	public static class Engine {
		public static TextWriter Out = Console.Out;
		/// <summary>Scene builders by name, filled by the host; Application.LoadLevel runs one.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static float FrameTime = 1f / 30f;
		public static bool QuitRequested { get; internal set; }
		internal static int FrameCount { get; private set; }
		/// <summary>The scene's live objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static string pendingScene;
		static List<Component> sleeping;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
		internal class Routine {
			public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame; public bool done;
		}

		internal static void Say(string line) { Out.WriteLine(line); }

		public static void Reset() {
			objects.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear();
			pendingScene = null; sleeping = null; QuitRequested = false; FrameCount = 0;
			Application.loadedLevelName = null;
			Time.Reset(); Input.Reset(); Resources.cache.Clear(); PlayerPrefs.Reset();
			EZAnimation.running.Clear();
		}

		/// <summary>Runs one frame: Start, Update, invokes, coroutines, EZGUI animations, OnGUI, end of frame, destroys, scene change.</summary>
		public static void Step() {
			FrameCount++;
			Time.Advance(FrameTime);
			Input.BeginFrame();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live) {
				if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
			}
			foreach (MonoBehaviour b in live) if (!b.destroyed) Call(b, "Update");
			foreach (Invocation i in invokes.ToList()) {
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at = Time.time + i.rate;
				Call(i.owner, i.method);
			}
			Resume(false);
			EZAnimation.Tick(Time.unscaledDeltaTime);
			foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) Call(b, "OnGUI");
			Resume(true);
			while (doomed.Count > 0) {
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			if (pendingScene != null) SwapScene();
			Input.EndFrame();
		}

		public static void Run(float seconds) {
			for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Step();
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void SwapScene() {
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToList()) {
				if (!go.destroyed && go.transform.parent == null && !go.kept) Kill(go);
			}
			Application.loadedLevelName = scene;
			Say("scene: " + scene);
			sleeping = new List<Component>();
			Scenes[scene]();
			List<Component> woken = sleeping;
			sleeping = null;
			foreach (Component c in woken) Wake(c);
		}

		static void Kill(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				// Destroying a single MonoBehaviour here calls OnDisable but not OnDestroy, unlike
				// Unity, which calls both.
				if (c is MonoBehaviour) Call(c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) { Call(b, "OnDisable"); Call(b, "OnDestroy"); }
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		/// <summary>Awake and OnEnable of a component that has just come alive (held back while a scene is being built).</summary>
		internal static void Wake(Component c) {
			if (sleeping != null) { sleeping.Add(c); return; }
			if (c is MonoBehaviour) { Call(c, "Awake"); Call(c, "OnEnable"); }
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
		internal static void Call(Component target, string name) {
			Type type = target.GetType();
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, name)] = m;
			}
			if (m == null) return;
			object result = m.Invoke(target, null);
			if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it) {
			Routine r = new Routine { owner = owner, it = it };
			Advance(r);
			if (!r.done) routines.Add(r);
			return new Coroutine { routine = r };
		}

		static void Advance(Routine r) {
			if (!r.it.MoveNext()) { r.done = true; return; }
			r.wait = r.it.Current;
			r.frame = FrameCount;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
		}

		static void Resume(bool endOfFrame) {
			foreach (Routine r in routines.ToList()) {
				if (r.owner.destroyed || !routines.Contains(r)) { routines.Remove(r); continue; }
				bool ready;
				if (endOfFrame) ready = r.wait is WaitForEndOfFrame;
				else if (r.wait is WaitForEndOfFrame) ready = false;
				else if (r.wait is WaitForSeconds) ready = Time.time >= r.until;
				else if (r.wait is Coroutine) ready = ((Coroutine)r.wait).routine.done;
				else ready = FrameCount > r.frame;
				if (!ready) continue;
				Advance(r);
				if (r.done) routines.Remove(r);
			}
		}

		/// <summary>Instantiate: copies the object's whole tree, named "name(Clone)", with references inside the tree pointed at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CopyTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			if (position != null) copy.transform.position = position.Value;
			foreach (Component c in made) Remap(c, map);
			foreach (Component c in made) Wake(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made) {
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.eulerAngles = source.transform.eulerAngles;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private ones too, and leaves lists and other
				// non-Object references shared with the original; Unity's Instantiate gives the
				// copy its own serialized lists and leaves non-serialized fields at their
				// defaults.
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, made);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object o = value as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					Array array = value as Array;
					if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < fresh.Length; i++) {
							o = fresh.GetValue(i) as Object;
							if (o != null && map.TryGetValue(o, out mapped)) fresh.SetValue(mapped, i);
						}
						f.SetValue(c, fresh);
					}
				}
			}
		}
	}

	public static class Application {
		public static string dataPath = FindAssets();
		static string saves = Path.Combine(Path.GetTempPath(), "game-saves");
		/// <summary>The save folder; it is made when first asked for, as Unity's always exists.</summary>
		public static string persistentDataPath { get { Directory.CreateDirectory(saves); return saves; } set { saves = value; } }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Fixed to LinuxPlayer here, while Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The ad stand-in needs no network, so it counts as reachable; WWW still has no network.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void Quit() { Engine.Say("Application.Quit"); Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.Say("OpenURL: " + url); }

		static string FindAssets() {
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
				if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return Path.Combine(d.FullName, "Assets");
			}
			return Path.GetFullPath("Assets");
		}
	}

	/// <summary>Reads Assets/Resources: a .txt file is a TextAsset, a .prefab.json file a prefab, anything else a blank placeholder.</summary>
	public static class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>
		/// Without a type this asks for a GameObject, unlike Unity, whose Load(path) returns
		/// whatever asset is at the path.
		/// </summary>
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type) {
			string key = path + "|" + type.Name;
			Object found;
			if (cache.TryGetValue(key, out found)) return found;
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (File.Exists(file + ".txt") && !typeof(Component).IsAssignableFrom(type)) {
				found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			} else if (type == typeof(TextAsset)) {
				return null;
			} else {
				GameObject go = File.Exists(file + ".prefab.json") ? Prefab(file + ".prefab.json") : Placeholder(path, type);
				found = type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			cache[key] = found;
			return found;
		}
		/// <summary>
		/// Does nothing here, while Unity unloads unreferenced assets.
		/// </summary>
		public static void UnloadUnusedAssets() {}

		static GameObject Placeholder(string path, Type type) {
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			if (type != typeof(GameObject)) go.AddComponent(type);
			return go;
		}

		static GameObject Prefab(string file) {
			List<KeyValuePair<Component, JsonProperty>> fields = new List<KeyValuePair<Component, JsonProperty>>();
			GameObject root = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, fields);
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			foreach (KeyValuePair<Component, JsonProperty> f in fields) {
				Type owner = f.Key.GetType();
				FieldInfo field = owner.GetField(f.Value.Name);
				PropertyInfo property = owner.GetProperty(f.Value.Name);
				Type type = field != null ? field.FieldType : property.PropertyType;
				object value;
				string text = f.Value.Value.ValueKind == JsonValueKind.String ? f.Value.Value.GetString() : null;
				if (text != null && text.StartsWith("@")) {
					GameObject target = root.GetComponentsInChildren<Transform>().First(t => t.name == text.Substring(1)).gameObject;
					value = type == typeof(GameObject) ? (object)target : target.GetComponent(type);
				} else {
					value = f.Value.Value.Deserialize(type, options);
				}
				if (field != null) field.SetValue(f.Key, value); else property.SetValue(f.Key, value);
			}
			return root;
		}

		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonProperty>> fields) {
			GameObject go = new GameObject(e.GetProperty("name").GetString(), true);
			go.transform.parent = parent;
			JsonElement part;
			if (e.TryGetProperty("position", out part)) {
				float[] p = part.Deserialize<float[]>();
				go.transform.localPosition = new Vector3(p[0], p[1], p[2]);
			}
			if (e.TryGetProperty("components", out part)) {
				foreach (JsonElement c in part.EnumerateArray()) {
					string typeName = c.GetProperty("type").GetString();
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
					Component component = go.AddComponent(type);
					foreach (JsonProperty p in c.EnumerateObject()) {
						if (p.Name != "type") fields.Add(new KeyValuePair<Component, JsonProperty>(component, p));
					}
				}
			}
			if (e.TryGetProperty("children", out part)) {
				foreach (JsonElement child in part.EnumerateArray()) Build(child, go.transform, fields);
			}
			return go;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance(float dt) {
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			// Real time here advances by the frame step, not by the wall clock that Unity
			// measures.
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; }
	}

	/// <summary>Fed by the host through Engine's pointer and key calls; the pointer is one finger (touchCount 1 while down).</summary>
	public static class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool pressedMouse, downMouse, held;
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return held ? 1 : 0; } }
		/// <summary>
		/// Only button 0 ever reports a press here, while Unity reports the other mouse buttons
		/// too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && downMouse; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void PointerDown(float x, float y) { mousePosition = new Vector3(x, y, 0); pressedMouse = held = true; }
		public static void PointerMove(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void PointerUp() { held = false; }

		internal static void BeginFrame() {
			down.UnionWith(pressed);
			pressed.Clear();
			downMouse = pressedMouse;
			pressedMouse = false;
		}
		internal static void EndFrame() { down.Clear(); downMouse = false; }
		internal static void Reset() { pressed.Clear(); down.Clear(); pressedMouse = downMouse = held = false; mousePosition = Vector3.zero; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 here, while Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in a file under persistentDataPath, one "key&lt;tab&gt;value" a line.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(File_)) {
					foreach (string line in File.ReadAllLines(File_)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return values;
		}
		public static string GetString(string key) {
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}
		/// <summary>
		/// Every set is written to the file at once here, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetString(string key, string value) {
			Values()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(File_, values.Select(v => v.Key + "\t" + v.Value));
		}
		internal static void Reset() { values = null; }
	}

	/// <summary>file:// addresses read the file; there is no network, so any other address ends in an error.
	/// As in Unity the answer comes in later, here on the next frame; until then texture is a blank placeholder.</summary>
	public class WWW {
		readonly int frame = Engine.FrameCount;
		string error_, text_;
		Texture2D texture_;
		public string error { get { return isDone ? error_ : null; } }
		public string text { get { return isDone ? text_ : null; } }
		public Texture2D texture { get { return isDone ? texture_ : new Texture2D(); } }
		public bool isDone { get { return Engine.FrameCount > frame; } }
		public WWW(string url) {
			if (!url.StartsWith("file://")) { error_ = "no network: " + url; return; }
			string path = url.Substring("file://".Length);
			if (!File.Exists(path)) { error_ = "file not found: " + path; return; }
			text_ = File.ReadAllText(path);
			texture_ = new Texture2D { name = Path.GetFileNameWithoutExtension(path) };
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class TextAsset : Object { public string text; }
	public class Material { public Texture mainTexture; }
	public class Renderer : Component { public Material material = new Material(); }

	public class Camera : Behaviour {
		/// <summary>
		/// Unity's default is 5; with 384 here, ScreenToWorldPoint gives 2 * 384 / 768 = 1 world
		/// unit per pixel.
		/// </summary>
		public float orthographicSize = 384;
		/// <summary>Orthographic: the screen's centre is the camera's position, and 2 * orthographicSize world units span the screen's height.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only a flag is set here; no sound plays, and isPlaying stays true until Pause or Stop,
		/// whereas Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUI {
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) {}
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {}
	}

	public static class Debug {
		public static void Log(object message) { Engine.Say("[log] " + message); }
		public static void LogWarning(object message) { Engine.Say("[warning] " + message); }
		public static void LogError(object message) { Engine.Say("[error] " + message); }
	}
}
