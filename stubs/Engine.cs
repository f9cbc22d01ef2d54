// Stand-in for the engine's player loop, input, time, saved values and application (not the engine
// itself): it holds the scene that the start builds, runs frames as shared/engine.md says, and
// gives the start and the tests its commands (frames, keys, click, touch, part, set, show).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Engine {
		const float fixedStep = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Collider[]> contacts = new List<Collider[]>();
		static readonly Stopwatch clock = new Stopwatch();
		static Action buildScene;
		static float fixedTime, lastFrame;
		internal static bool loadLevel;
		/// <summary>Game time in scaled seconds since the start.</summary>
		internal static float time;
		public static bool quit;

		/// <summary>Starts anew: builds the scene with the builder, which LoadLevel(0) calls again.</summary>
		public static void Start(Action builder) {
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Time.timeScale = 1;
			QualitySettings.vSyncCount = 1;
			Input.next.Clear();
			Input.held.Clear();
			GUI.drawn.Clear();
			GUI.clicked = false;
			time = fixedTime = 0;
			lastFrame = 1 / 60f;
			quit = false;
			buildScene = builder;
			Load();
		}

		static void Load() {
			objects.Clear();
			behaviours.Clear();
			contacts.Clear();
			doomed.Clear();
			loadLevel = false;
			buildScene();
		}

		public static void Frames(int count) {
			for(int i = 0; i < count && !quit; i++) {
				Frame();
			}
		}

		static void Frame() {
			clock.Restart();
			// With vSyncCount 1 or more, every frame lasts exactly 1/60 s times timeScale, unlike
			// Unity, where deltaTime is the measured frame time.
			Time.deltaTime = (QualitySettings.vSyncCount >= 1 ? 1 / 60f : lastFrame) * Time.timeScale;
			time += Time.deltaTime;
			Input.NextFrame();
			foreach(MonoBehaviour b in Live()) {
				Wake(b);
				if(!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			// Inside FixedUpdate, Time.deltaTime keeps the frame's value, unlike Unity, which
			// gives fixedDeltaTime there. At 1/60 s a frame, the first frame runs no step and the
			// second runs one, leaving 0.0133.
			for(fixedTime += Time.deltaTime; fixedTime >= fixedStep; fixedTime -= fixedStep) {
				Each("FixedUpdate");
				PhysicsStep();
			}
			Each("Update");
			GUI.drawn = new List<Drawn>();
			// OnGUI is sent once a frame, unlike Unity, which calls it for each GUI event.
			Each("OnGUI");
			GUI.clicked = false;
			foreach(Object o in doomed.ToArray()) {
				Remove(o);
			}
			doomed.Clear();
			if(loadLevel) {
				Load();
			}
			lastFrame = Math.Max((float)clock.Elapsed.TotalSeconds, 1e-6f);
		}

		static IEnumerable<MonoBehaviour> Live() { return behaviours.ToArray().Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy); }

		static void Each(string message) {
			foreach(MonoBehaviour b in Live()) {
				Send(b, message);
			}
		}

		internal static void Wake(MonoBehaviour b) {
			if(!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		static void Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null) {
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			}
		}

		static void Remove(Object o) {
			o.destroyed = true;
			if(o is GameObject g) {
				foreach(Transform child in g.transform.children.ToArray()) {
					Remove(child.gameObject);
				}
				g.transform.parent = null;
				objects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
				behaviours.RemoveAll(b => b.gameObject == g);
			}
			else if(o is Component c) {
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
			}
			contacts.RemoveAll(pair => !pair[0] || !pair[1]);
		}

		static void PhysicsStep() {
			// Bodies never collide here: contacts come only from the touch and part commands,
			// unlike Unity's physics.
			foreach(GameObject g in objects.ToArray().Where(g => g.activeInHierarchy)) {
				foreach(Rigidbody body in g.components.OfType<Rigidbody>().ToArray()) {
					body.Step(fixedStep);
				}
			}
			foreach(Collider[] pair in contacts.ToArray()) {
				Contact(pair, "Stay");
			}
		}

		/// <summary>Sends the contact message to the scripts of both objects, each told of the other.</summary>
		static void Contact(Collider[] pair, string phase) {
			if(!pair[0].enabled || !pair[1].enabled) {
				return;
			}
			bool trigger = pair[0].isTrigger || pair[1].isTrigger;
			for(int i = 0; i < 2; i++) {
				Collider self = pair[i], other = pair[1 - i];
				foreach(MonoBehaviour b in Live().Where(b => b.gameObject == self.gameObject)) {
					Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)other : new Collision(self, other));
				}
			}
		}

		public static GameObject Find(string name) { return objects.Find(g => g.name == name); }

		static Collider ColliderOf(string name) {
			GameObject g = Find(name) ?? throw new ArgumentException("no object " + name);
			return g.GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");
		}

		/// <summary>From the next frame on these keys (KeyCode names, or up, down, left, right) are held.</summary>
		public static void Keys(params string[] names) {
			Input.next.Clear();
			foreach(string n in names) {
				Input.next.Add(Input.Key(n));
			}
		}

		/// <summary>The mouse clicks at that point in the next frame.</summary>
		public static void Click(float x, float y) {
			GUI.clicked = true;
			GUI.clickX = x;
			GUI.clickY = y;
		}

		public static void Touch(string a, string b) {
			Collider[] pair = { ColliderOf(a), ColliderOf(b) };
			contacts.Add(pair);
			Contact(pair, "Enter");
		}

		public static void Part(string a, string b) {
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			foreach(Collider[] pair in contacts.Where(p => p.Contains(ca) && p.Contains(cb)).ToArray()) {
				contacts.Remove(pair);
				Contact(pair, "Exit");
			}
		}

		/// <summary>Sets OBJECT.Component.member to a number, true/false, text, or x,y,z for a Vector3.</summary>
		public static void Set(string path, string value) {
			string[] parts = path.Split('.');
			object target = ComponentAt(parts);
			MemberInfo member = Member(target, parts[2]);
			Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
			object v = value;
			if(type == typeof(Vector3)) {
				float[] xyz = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				v = new Vector3(xyz[0], xyz[1], xyz[2]);
			}
			else if(type != typeof(string)) {
				v = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			if(member is FieldInfo field) {
				field.SetValue(target, v);
			}
			else {
				((PropertyInfo)member).SetValue(target, v);
			}
		}

		/// <summary>The public fields and properties of OBJECT, OBJECT.Component or OBJECT.Component.member.</summary>
		public static string Show(string path) {
			string[] parts = path.Split('.');
			if(parts.Length == 1) {
				GameObject g = Find(parts[0]) ?? throw new ArgumentException("no object " + parts[0]);
				return g.name + (g.active ? "" : " (inactive)") + " at " + g.transform.position + ": " + string.Join(", ", g.components.Select(c => c.GetType().Name)) + "\n";
			}
			object target = ComponentAt(parts);
			IEnumerable<MemberInfo> members = parts.Length > 2 ? new[] { Member(target, parts[2]) }
				: target.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
					.Where(m => (m is FieldInfo || m is PropertyInfo) && m.DeclaringType.IsSubclassOf(typeof(Component)) && m.DeclaringType != typeof(MonoBehaviour));
			StringBuilder shown = new StringBuilder();
			foreach(MemberInfo m in members) {
				object v = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
				shown.Append(parts[0] + "." + parts[1] + "." + m.Name + " = " + Format(v) + "\n");
			}
			return shown.ToString();
		}

		static object ComponentAt(string[] parts) {
			GameObject g = Find(parts[0]) ?? throw new ArgumentException("no object " + parts[0]);
			return (object)g.components.Find(c => c.GetType().Name == parts[1]) ?? throw new ArgumentException(parts[0] + " has no " + parts[1]);
		}

		static MemberInfo Member(object target, string name) {
			return target.GetType().GetMember(name, BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo)
				?? throw new ArgumentException(target.GetType().Name + " has no " + name);
		}

		static string Format(object v) {
			if(v is Object o) {
				return o ? o.name : "null";
			}
			if(v is System.Collections.IEnumerable list && !(v is string)) {
				return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
			}
			return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		/// <summary>Every control drawn in the last frame, then each active GUIText.</summary>
		public static string ScreenText() {
			StringBuilder screen = new StringBuilder();
			foreach(Drawn d in GUI.drawn) {
				screen.Append(d + "\n");
			}
			foreach(GameObject g in objects.Where(g => g.activeInHierarchy)) {
				foreach(GUIText t in g.components.OfType<GUIText>().Where(t => t.enabled)) {
					screen.Append("GUIText " + g.name + " \"" + t.text + "\"\n");
				}
			}
			return screen.ToString();
		}

		/// <summary>The controls drawn in the last frame.</summary>
		public static IReadOnlyList<Drawn> Controls() { return GUI.drawn; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class QualitySettings {
		public static int vSyncCount = 1;
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 1024 × 768, unlike Unity, which reports the real window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application {
		public static bool isEditor { get { return false; } }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		/// <summary>
		/// The index is ignored; the one built scene is rebuilt after this frame, unlike Unity,
		/// which loads the level with that index.
		/// </summary>
		public static void LoadLevel(int index) { Engine.loadLevel = true; }
	}

	public enum KeyCode {
		A, C, D, E, H, J, Q, R, S, W, Space, Escape, F2, UpArrow, DownArrow, LeftArrow, RightArrow,
		Keypad2, Keypad4, Keypad5, Keypad6, Keypad8, Mouse0, Mouse1
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();

		internal static void NextFrame() {
			before = held;
			held = new HashSet<KeyCode>(next);
		}

		internal static KeyCode Key(string name) {
			switch(name) {
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			return Enum.Parse<KeyCode>(name, true);
		}

		static float Held(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1); }
		/// <summary>
		/// The button name is ignored and only Space counts, unlike Unity's named input buttons.
		/// </summary>
		public static bool GetButton(string buttonName) { return GetKey(KeyCode.Space); }

		/// <summary>
		/// The axis jumps straight to -1, 0 or 1 with no smoothing, and any name but Horizontal
		/// reads the vertical keys.
		/// </summary>
		public static float GetAxis(string axisName) {
			return axisName == "Horizontal" ? Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow)
				: Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow);
		}
	}

	/// <summary>Saved values, written as plain text to PlayerPrefs.txt in folder whenever one changes.</summary>
	public static class PlayerPrefs {
		public static string folder = ".";
		static Dictionary<string, string> values;
		static string readFrom;

		static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if(readFrom != folder) {
					readFrom = folder;
					values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0; }
		public static void SetInt(string key, int value) { Save(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Save(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		/// <summary>
		/// Each change rewrites the whole file at once, unlike Unity, which writes on
		/// PlayerPrefs.Save or on quitting.
		/// </summary>
		static void Save(string key, string value) {
			if(Values.TryGetValue(key, out string old) && old == value) {
				return;
			}
			values[key] = value;
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
