// The stand-in's own host: it plays Unity's part of running a scene. Builders registered by name
// make a scene's objects in code; Run plays frames of fixed length with Unity's message order:
// Start (pending), FixedUpdate, physics step, Update, LateUpdate, OnGUI, Invoke and Destroy
// timers, then a scene load asked for during the frame. Exceptions thrown by scripts are logged
// and kept in Errors, and the frame goes on, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class GuiDraw
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Texture;
		public MonoBehaviour Owner;
		public override string ToString() { return Kind + " " + (Text ?? Texture) + " " + Rect; }
	}

	public static class Host
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		static string pendingScene;
		static float fixedAccumulator;

		public static int Frame { get; private set; }
		public static readonly List<string> LoadedScenes = new List<string>();
		public static string ActiveScene { get; private set; }
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static List<GuiDraw> Draws = new List<GuiDraw>();
		internal static MonoBehaviour drawing;

		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static string PersistentDataPath;

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		public static void Reset(int seed = 1)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); destroys.Clear(); invokes.Clear();
			LoadedScenes.Clear(); Log.Clear(); Errors.Clear(); Draws = new List<GuiDraw>();
			pendingScene = null; ActiveScene = null; Frame = 0; fixedAccumulator = 0f;
			Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset();
			Random.InitState(seed);
			SetScreen(1280, 720);
			Platform = RuntimePlatform.LinuxPlayer;
			PersistentDataPath = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(PersistentDataPath);
		}

		// ---- input, for the next frame ----
		public static Vector3 Acceleration;
		public static Vector3 MousePosition;
		public static void KeyDown(KeyCode key) { Input.Press(key); }
		public static void KeyUp(KeyCode key) { Input.Release(key); }
		public static void Tap(KeyCode key) { Input.Press(key); Run(1); Input.Release(key); }
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
		public static void MouseDown(int button) { Input.Press(KeyCode.Mouse0 + button); }
		public static void MouseUp(int button) { Input.Release(KeyCode.Mouse0 + button); }

		// ---- GUI clicks, for the next frame's OnGUI ----
		public static void Click(float x, float y) { GUI.pendingClick = new Vector2(x, y); }
		public static bool ClickButton(string textOrTexture)
		{
			foreach (GuiDraw d in Draws)
				if (d.Kind == "Button" && (d.Text == textOrTexture || d.Texture == textOrTexture))
				{ Click(d.Rect.center.x, d.Rect.center.y); return true; }
			return false;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// ---- scenes ----
		internal static void RequestScene(string name) { pendingScene = name; }

		public static void LoadScene(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Log.Add("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			int first = objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			LoadedScenes.Add(name);
			ActiveScene = name;
			Log.Add("Loaded scene " + name);
			foreach (GameObject go in objects.ToArray()) Refresh(go);
		}

		// ---- objects ----
		internal static void Register(GameObject go) { objects.Add(go); Changed(); }
		// Counts changes of what is in the scene, so physics can keep its collider list between them.
		internal static int Version { get; private set; }
		internal static void Changed() { Version++; }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.ToArray(); }
		// Every object in the scene (not prefabs, not destroyed), in creation order.
		public static List<GameObject> Objects() { return new List<GameObject>(objects); }

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			MarkAsset(go);
			return go;
		}

		static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			Changed();
			foreach (Transform c in go.transform.children) MarkAsset(c.gameObject);
		}

		internal static void Reparented(GameObject go)
		{
			Transform p = go.transform.parent;
			if (p != null && p.gameObject.isAsset && !go.isAsset) MarkAsset(go);
			else Refresh(go);
		}

		// Delivers Awake/OnEnable/OnDisable so that each behaviour matches its object's state.
		internal static void Refresh(GameObject go)
		{
			Changed();
			if (loading || go.isAsset || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
				bool runs = active && b.isEnabled && !b.destroyed && !go.destroyed;
				if (runs && !b.enableSent) { b.enableSent = true; Send(b, "OnEnable"); }
				else if (!runs && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add((obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			Changed();
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour b && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
				if (c is Behaviour b2 && b2.awoken) Send(b2, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		// Instantiate: clones the whole hierarchy; references into the original point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform)) CopyFields((Component)pair.Key, c, map);
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag; copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.m_localPosition = source.transform.m_localPosition;
			copy.transform.m_localRotation = source.transform.m_localRotation;
			copy.transform.m_localScale = source.transform.m_localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = Create(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CloneObject(child.gameObject, map);
				cc.transform.m_parent = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		// Makes a component. Unity throws when a script reads the screen size in its constructor
		// or field initializers, and so does the stand-in.
		static bool constructing;
		internal static Component Create(Type type)
		{
			constructing = true;
			try { return (Component)Activator.CreateInstance(type, true); }
			finally { constructing = false; }
		}
		internal static int ScreenSize(int value, string name)
		{
			if (constructing) throw new InvalidOperationException("Screen." + name + " may not be read in a MonoBehaviour constructor or field initializer; read it in Awake or Start");
			return value;
		}

		// Scripts: public fields, as Unity serializes them; the stand-in's own
		// components: all their state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool own = from.GetType().Assembly == typeof(Host).Assembly;
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					bool internalState = type == typeof(Behaviour) && f.Name != "isEnabled";
					if (internalState) continue;
					// For scripts, only public fields are copied. Private fields marked
					// SerializeField are skipped, unlike Unity's Instantiate, which copies them.
					// Plain class objects held in fields are shared with the original, since Remap
					// hands them back as they are. Unity instead gives the copy its own instances
					// of serializable classes.
					bool serialized = own || type == typeof(Behaviour) || f.IsPublic;
					if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) { Object c; return map.TryGetValue(o, out c) ? c : value; }
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is System.Collections.IList l && value.GetType().IsGenericType)
			{
				System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
				if (m != null) break;
			}
			methods[(type, name)] = m;
			return m;
		}

		internal static bool Send(Component target, string message, object argument = null)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null) return false;
			MonoBehaviour previous = drawing;
			drawing = target as MonoBehaviour;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Errors.Add(inner);
				Log.Add("Exception in " + target + "." + message + ": " + inner.GetType().Name + ": " + inner.Message);
			}
			finally { drawing = previous; }
			return true;
		}

		// Sends a message to every component of an object (Unity's SendMessage to a GameObject).
		internal static void SendToObject(GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray()) if (!c.destroyed) Send(c, message, argument);
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.isEnabled && !b.destroyed) list.Add(b);
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Running()) if (!b.destroyed && b.Runs) Send(b, message);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay) { invokes.Add((target, method, Time.time + delay)); }
		internal static void CancelInvokes(MonoBehaviour target, string method) { invokes.RemoveAll(c => c.target == target && c.method == method); }

		// ---- the frame loop ----
		public static void Run(int frames = 1) { for (int i = 0; i < frames; i++) RunFrame(); }
		public static void RunSeconds(float seconds) { Run((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		// Start runs before an object's first Update, and for one made during the frame before its LateUpdate and OnGUI.
		static void StartNew()
		{
			foreach (Behaviour b in Running())
				if (!b.started && !b.destroyed && b.Runs) { b.started = true; Send(b, "Start"); }
		}

		static void RunFrame()
		{
			Frame++;
			Input.BeginFrame();
			Time.BeginFrame(FrameTime);
			StartNew();
			fixedAccumulator += FrameTime * Time.timeScale;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			Broadcast("Update");
			StartNew();
			Broadcast("LateUpdate");
			StartNew();
			Draws = new List<GuiDraw>();
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			foreach (var call in invokes.ToArray())
			{
				if (call.due > Time.time + 1e-5f || !invokes.Contains(call)) continue;
				invokes.Remove(call);
				if (call.target.destroyed) continue;
				MethodInfo m = FindMethod(call.target.GetType(), call.method);
				if (m == null) { Log.Add("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called."); continue; }
				Send(call.target, call.method);
			}
			foreach (var d in destroys.ToArray())
			{
				if (d.due > Time.time + 1e-5f) continue;
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Inside FixedUpdate this still reads the frame's time, whereas Unity returns
		/// Time.fixedTime there.
		/// </summary>
		public static float time { get; private set; }
		public static float timeScale = 1f;
		internal static bool inFixedStep;
		static float frameDelta;

		internal static void Reset() { time = 0f; timeScale = 1f; frameDelta = 0f; inFixedStep = false; }
		internal static void BeginFrame(float frame)
		{
			// Every frame lasts exactly Host.FrameTime (0.02 s) times timeScale, so deltaTime
			// never varies with load, unlike Unity, where it is the measured time of the last
			// frame. With timeScale 0, time stops and no fixed step runs.
			frameDelta = frame * timeScale;
			time += frameDelta;
		}
	}

	public static class Screen
	{
		static int w = 1280, h = 720;
		public static int width { get { return Host.ScreenSize(w, "width"); } internal set { w = value; } }
		public static int height { get { return Host.ScreenSize(h, "height"); } internal set { h = value; } }
	}

	/// <summary>
	/// Only four platforms exist in this stub, while Unity's RuntimePlatform has many more.
	/// </summary>
	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Platform; } }
		/// <summary>
		/// This is always false in this stub, even when Host.Platform is set to WindowsEditor,
		/// whereas Unity answers true inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Each Host.Reset makes a new temporary folder for this path, unlike Unity, where the path
		/// stays the same for an application from run to run.
		/// </summary>
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only the by-name load exists in this stub; Unity's SceneManager also loads by build index
	/// and takes a LoadSceneMode.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
	}
}
