// Stand-in for the Unity engine (not Unity's code): the player loop that a host drives. It holds
// the build list of scenes, runs Awake, Start, Update, invokes, coroutines, triggers and OnGUI
// frame by frame, copies prefabs, destroys at the end of the frame and tells what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame lasts exactly this long before Time.timeScale is applied, so Time.deltaTime
		/// never varies with load as it does in Unity.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
		static List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Repeating> invokes = new List<Repeating>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static bool building;
		static int frame;
		static object pendingLevel;

		public static bool quitting;

		class Repeating { public MonoBehaviour owner; public string method; public float next, rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; public int frame; }

		// The build list: scene index i is the i-th scene added.
		public static void AddScene(string name, Action build) { buildList.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Load(object level)
		{
			int index = level is int ? (int)level : buildList.FindIndex(s => s.Key == (string)level);
			if (index < 0 || index >= buildList.Count) { Debug.Log("Level '" + level + "' is not in the build list"); return; }
			foreach (GameObject g in objects) Kill(g);
			objects = new List<GameObject>();
			toDestroy.Clear(); invokes.Clear(); routines.Clear();
			Physics.pairs.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList[index].Key;
			building = true;
			try { buildList[index].Value(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) AwakeHierarchy(g);
		}

		internal static void RequestLoad(object level) { pendingLevel = level; }

		// Marks a template: never found, never updated, only copied by Instantiate.
		public static GameObject Prefab(GameObject root)
		{
			root.isPrefab = true;
			foreach (Transform child in root.transformComponent.children) Prefab(child.owner);
			return root;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static IEnumerable<GameObject> Live()
		{
			for (int i = 0; i < objects.Count; i++)
				if (!objects[i].destroyed && !objects[i].isPrefab) yield return objects[i];
		}

		internal static IEnumerable<T> LiveComponents<T>() where T : Component
		{
			foreach (GameObject g in Live())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is T && !c.destroyed) yield return (T)c;
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return types[name] = t;
			throw new ArgumentException("No component type named " + name);
		}

		// --- lifecycle

		internal static void Added(Component c)
		{
			if (!building && !c.owner.isPrefab && c.owner.activeInHierarchy) Awake(c);
		}

		internal static void AwakeHierarchy(GameObject g)
		{
			if (building || g.isPrefab || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (!c.awoken) Awake(c);
			foreach (Transform child in g.transformComponent.children.ToArray()) AwakeHierarchy(child.owner);
		}

		static void Awake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null);
		}

		// Calls the most-derived method of that name, of any access; false when there is none.
		internal static bool Call(Component c, string name, object argument)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Debug.Log("Exception in " + c.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message
					+ Environment.NewLine + inner.StackTrace);
			}
			return true;
		}

		// Calls the method on every script of the object; false when none has it.
		internal static bool Deliver(GameObject g, string method, object argument)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Call(c, method, argument);
			return received;
		}

		static bool Ready(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && !b.owner.isPrefab && b.owner.activeInHierarchy;
		}

		// One frame of FrameTime seconds, scaled by Time.timeScale.
		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = LiveComponents<MonoBehaviour>().ToArray();
			// Scripts made by another script's Start start too, before the physics step.
			for (bool starting = true; starting; )
			{
				starting = false;
				foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>().ToArray())
					if (Ready(b) && !b.started) { b.started = starting = true; Call(b, "Start", null); }
			}
			Physics.Step();
			// Only Start, Update and OnGUI are ever called. FixedUpdate and LateUpdate, which
			// Unity also calls, never are, and trigger messages come once a frame from
			// Physics.Step.
			foreach (MonoBehaviour b in scripts)
				if (Ready(b) && b.started) Call(b, "Update", null);
			RunInvokes();
			RunRoutines();
			GUI.BeginFrame();
			foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>().ToArray())
				if (Ready(b) && b.started) Call(b, "OnGUI", null);
			GUI.EndFrame();
			foreach (Object o in toDestroy.ToArray()) Kill(o);
			toDestroy.Clear();
			Input.EndFrame();
			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// --- the host's input

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !quitting; i++) Frame();
		}

		public static void Click(float x, float y) { Drag(x, y, x, y); }

		// Press, then release a frame later.
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Input.mousePosition = new Vector3(x1, y1, 0);
			Input.buttonDown = true;
			Frame();
			Input.mousePosition = new Vector3(x2, y2, 0);
			Input.buttonUp = true;
			Frame();
		}

		// Presses the OnGUI button with that label in the next frame; false when none was drawn.
		public static bool Press(string label)
		{
			GUI.pressed = label;
			Frame();
			bool found = GUI.pressed == null;
			GUI.pressed = null;
			return found;
		}

		// --- objects

		internal static void Destroy(Object o)
		{
			if ((object)o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (c != null)
			{
				// Destroying a Transform removes its whole GameObject here, while Unity refuses
				// and logs an error.
				if (c is Transform) { Kill(c.owner); return; }
				c.owner.components.Remove(c);
				c.destroyed = true;
				return;
			}
			Transform t = g.transformComponent;
			if (t.parentTransform != null && !t.parentTransform.destroyed) t.parentTransform.children.Remove(t);
			foreach (Transform child in t.children.ToArray()) Kill(child.owner);
			foreach (Component k in g.components) k.destroyed = true;
			g.destroyed = true;
		}

		// Copies the hierarchy and its components, names the copy Name(Clone), points every field
		// that referred inside the original at the copy's counterpart, and wakes it at once.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			original.Check();
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).owner;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, copies);
			copy.objectName = source.objectName + "(Clone)";
			Transform t = copy.transformComponent;
			if (position.HasValue) { t.localPositionValue = position.Value; t.localRotationValue = rotation.Value; }
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			AwakeHierarchy(copy);
			return copies[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject g = new GameObject(source.objectName);
			g.tagName = source.tagName;
			g.activeSelf = source.activeSelf;
			copies[source] = g;
			Transform from = source.transformComponent, to = g.transformComponent;
			copies[from] = to;
			to.localPositionValue = from.localPositionValue;
			to.localRotationValue = from.localRotationValue;
			to.localScaleValue = from.localScaleValue;
			to.parentTransform = parent;
			if (parent != null) parent.children.Add(to);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.owner = g;
				g.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in from.children) CopyTree(child.owner, to, copies);
			return g;
		}

		// Copies what Unity would keep in a prefab: public fields, and the engine's own state.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField are skipped, unlike Unity, which copies
					// them. A List or other non-array object is shared with the original, while
					// Unity gives the copy its own.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || t.Assembly == typeof(Object).Assembly)) continue;
					f.SetValue(to, Remap(f.GetValue(from), copies));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object o = value as Object;
			if (o != null) return copies.ContainsKey(o) ? copies[o] : o;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), copies), i);
			return copy;
		}

		// --- invokes and coroutines, on scaled time

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Repeating { owner = owner, method = method, next = Time.time + time, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (Repeating r in invokes.ToArray())
			{
				if (r.owner.destroyed) { invokes.Remove(r); continue; }
				if (Time.time < r.next) continue;
				r.next += r.rate;
				Call(r.owner, r.method, null);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { Debug.Log("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = Time.time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.owner.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.frame < frame && Time.time >= r.until) Step(r);
			}
		}

		// --- the screen, as text

		public static string Screen()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("scene: " + Application.loadedLevelName + (Time.timeScale == 0 ? " (paused)" : ""));
			foreach (string item in GUI.drawn) s.AppendLine(item);
			foreach (TextMesh m in LiveComponents<TextMesh>())
				if (!string.IsNullOrEmpty(m.text)) s.AppendLine("text " + m.owner.objectName + ": " + m.text.Replace("\n", " "));
			foreach (GUIText m in LiveComponents<GUIText>())
				if (m.enabled) s.AppendLine("guitext " + m.owner.objectName + ": " + m.text);
			foreach (Camera cam in LiveComponents<Camera>())
			{
				if (!cam.enabled) continue;
				foreach (Collider c in LiveComponents<Collider>())
				{
					Vector3 p;
					if (!c.isTrigger && cam.Shows(c.transform.position, out p))
						s.AppendLine("object " + c.owner.objectName + " [" + c.owner.tagName + "] at " + Math.Round(p.x) + " " + Math.Round(p.y));
				}
			}
			return s.ToString();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Player.RequestLoad(name); }
		public static void LoadLevel(int index) { Player.RequestLoad(index); }
		/// <summary>
		/// Only sets the flag that stops Player.Run after the current frame; unlike in a Unity
		/// build, nothing shuts down.
		/// </summary>
		public static void Quit() { Player.quitting = true; }

		// Every scene is local, so it is always fully streamed.
		public static float GetStreamProgressForLevel(string levelName) { return 1f; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 screen, where Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input
	{
		internal static bool buttonDown, buttonUp;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 can ever read as pressed, since the host has no way to press 1 or 2, which
		/// Unity reports.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

		internal static void EndFrame() { buttonDown = buttonUp = false; }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, not to Unity's Console and log file.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
