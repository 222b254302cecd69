// Stand-in for the Unity engine: the player loop (lifecycle, frames, timers, coroutines, scene loads, cloning)
// and a small host-facing part that is not Unity's: register scenes, run frames, press keys and deliver messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public string methodName; public object wait; public Coroutine handle; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Action> nextFrame = new List<Action>();
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static Queue<AsyncOperation> loads = new Queue<AsyncOperation>();
		static Dictionary<FieldInfo, object> staticSnapshot;
		static int building;

		/// <summary>Where Debug output goes; tests may swap it.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Every address Application.OpenURL was asked to open.</summary>
		public static List<string> OpenedUrls = new List<string>();
		public static bool HasQuit { get; internal set; }

		/// <summary>Clears the world and the engine's clocks and input; the game's static fields go back to their first values.</summary>
		public static void Reset(params Assembly[] gameAssemblies)
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
			nextFrame.Clear(); pendingStart.Clear(); sceneNames.Clear(); sceneBuilders.Clear(); loads.Clear();
			OpenedUrls.Clear(); Resources.registered.Clear(); Physics.touching.Clear();
			building = 0; HasQuit = false; Phone.GunPlugged = false;
			Time.Reset(); Input.Reset(); Application.Reset(); AudioListener.volume = 1f; Screen.Reset();
			PlayerPrefs.Load();
			// The first Reset only records the game's static fields. Each later Reset writes those
			// recorded values back, so the first call has to come before the game changes any
			// static.
			if (staticSnapshot == null)
			{
				staticSnapshot = new Dictionary<FieldInfo, object>();
				foreach (Assembly a in gameAssemblies)
					foreach (Type t in a.GetTypes())
						if (!t.ContainsGenericParameters)
							foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								if (!f.IsLiteral && !f.IsInitOnly) staticSnapshot[f] = f.GetValue(null);
			}
			else
				foreach (KeyValuePair<FieldInfo, object> kv in staticSnapshot) kv.Key.SetValue(null, kv.Value);
		}

		public static void RegisterScene(string name, Action build) { sceneNames.Add(name); sceneBuilders[name] = build; }
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }

		/// <summary>Builds objects the way a scene file would: Awake and OnEnable run once all of them exist.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Refresh(g);
		}

		/// <summary>Loads a registered scene now (as the player does at start-up).</summary>
		public static void LoadScene(string name) { DoLoad(name, false); }

		public static void Frame()
		{
			foreach (Action a in Take(nextFrame)) Guard(a);
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			Physics.Step();
			RunAll("Update");
			// what Update spawned starts this frame, before its first Update
			RunStarts();
			RunInvokes();
			RunRoutines();
			RunAll("LateUpdate");
			GUI.BeginFrame();
			RunAll("OnGUI");
			RunDestroys();
			if (loads.Count > 0)
			{
				// A load queued through QueueLoad finishes at the end of the next Frame, and only
				// one finishes per frame. Unity's asynchronous loads can take several frames.
				AsyncOperation op = loads.Dequeue();
				DoLoad(op.sceneName, true);
				op.isDone = true;
				op.progress = 1f;
			}
		}

		/// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds - 1e-4f;
			while (Time.realtimeSinceStartup < end && !HasQuit) Frame();
		}

		public static void NextFrame(Action a) { nextFrame.Add(a); }

		public static void PressKey(KeyCode key) { Input.queuedKeys.Add(key); }
		public static void ClickMouse(int button, Vector3 position) { Input.queuedMouse.Add(button); Input.mousePosition = position; }
		public static void Touch() { Input.queuedTouch = true; Input.queuedMouse.Add(0); }
		public static void SetGyro(Quaternion attitude) { Input.gyro.attitude = attitude; }

		/// <summary>Delivers a message to a root object by name, as the phone's UnitySendMessage does.</summary>
		public static bool SendToRoot(string rootName, string method, object value)
		{
			// This returns whether a behaviour on the first root with that name had the method,
			// which the phone's UnitySendMessage does not report. Later roots with the same name
			// receive nothing.
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && g.name == rootName) return Deliver(g, method, value);
			return false;
		}

		public static List<GameObject> Roots() { return objects.FindAll(g => g.transform.parent == null); }

		// ---- internals ----

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static List<GameObject> ActiveObjects() { return objects.FindAll(g => !g.destroyed && g.activeInHierarchy); }

		internal static List<Object> FindActive(Type type)
		{
			List<Object> l = new List<Object>();
			if (type == typeof(GameObject)) { foreach (GameObject g in ActiveObjects()) l.Add(g); return l; }
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) l.Add(c);
			return l;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType("UnityEngine." + name) ?? a.GetType(name);
				if (t != null) return t;
			}
			throw new ArgumentException("No component type " + name);
		}

		/// <summary>Brings every behaviour under the object in line with its active and enabled state.</summary>
		internal static void Refresh(GameObject g)
		{
			if (building > 0 || g.destroyed) return;
			bool active = g.activeInHierarchy;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
				bool shouldLive = active && b.enabled && !b.destroyed;
				if (shouldLive && !b.live)
				{
					b.live = true;
					Call(b, "OnEnable", null);
					if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
				}
				else if (!shouldLive && b.live)
				{
					b.live = false;
					Call(b, "OnDisable", null);
				}
			}
			if (!active) routines.RemoveAll(r => r.owner.go == g);
			foreach (Transform ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
		}

		static void RunAll(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && b.started && !b.destroyed) Call(b, method, null);
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
				foreach (MonoBehaviour b in Take(pendingStart))
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = true;
						object r = Call(b, "Start", null);
						if (r is IEnumerator) StartRoutine(b, (IEnumerator)r, "Start");
					}
		}

		static List<T> Take<T>(List<T> l) { List<T> copy = new List<T>(l); l.Clear(); return copy; }

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a method by name as the engine does; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is string && type != typeof(string)) return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			if (type.IsPrimitive) return System.Convert.ChangeType(value, type);
			return value;
		}

		static void Report(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

		internal static bool Deliver(GameObject g, string method, object value)
		{
			bool any = false;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || FindMethod(b.GetType(), method) == null) continue;
				any = true;
				Call(b, method, value);
			}
			return any;
		}

		internal static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && !b.destroyed) Call(b, method, value);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = b, method = method, at = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method, null);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e, string name)
		{
			Routine r = new Routine { owner = b, routine = e, methodName = name, handle = new Coroutine() };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { routines.Remove(r); r.handle.done = true; return; }
			object w = r.routine.Current;
			if (w is WaitForSeconds) ((WaitForSeconds)w).until = Time.time + ((WaitForSeconds)w).seconds;
			if (w is IEnumerator) w = StartRoutine(r.owner, (IEnumerator)w, null);
			r.wait = w;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed) { routines.Remove(r); continue; }
				object w = r.wait;
				if (w is WaitForSeconds && Time.time < ((WaitForSeconds)w).until) continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				Step(r);
			}
		}

		internal static void QueueDestroy(Object o, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> kv in destroyQueue.ToArray())
				if (Time.time >= kv.Value || kv.Value - Time.time < 1e-5f)
				{
					destroyQueue.Remove(kv);
					if (!kv.Key.destroyed) DestroyNow(kv.Key);
				}
		}

		internal static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				g.transform.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
				return;
			}
			Component comp = o as Component;
			if (comp == null) { o.destroyed = true; return; }
			MonoBehaviour b = comp as MonoBehaviour;
			if (b != null)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
				behaviours.Remove(b);
				invokes.RemoveAll(i => i.owner == b);
				routines.RemoveAll(r => r.owner == b);
			}
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		internal static AsyncOperation QueueLoad(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			loads.Enqueue(op);
			return op;
		}

		static void DoLoad(string name, bool notify)
		{
			Action build;
			if (!sceneBuilders.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.persistent && !g.destroyed) DestroyNow(g);
			Application.loadedLevel = sceneNames.IndexOf(name);
			Application.loadedLevelName = name;
			Build(build);
			if (notify) Broadcast("OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			building++;
			try
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
				copy.transform.position = position ?? src.transform.position;
				copy.transform.rotation = rotation ?? src.transform.rotation;
				copy.transform.localScale = src.transform.lossyScale;
			}
			finally { building--; }
			if (building == 0) Refresh(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.activeFlag = src.activeFlag;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null)
			{
				g.transform.parentT = parent;
				parent.children.Add(g.transform);
			}
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, g.transform, map);
			return g;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		/// <summary>As Unity's serializer leaves a script: no serialized array, list or string is null.</summary>
		internal static void Deserialize(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsInitOnly || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : v; }
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
