// Stand-in for the Unity engine: time, input, screen, application, saved preferences, logging, resources,
// device facts and the phone's Java side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum UserAuthorization { WebCam = 1, Microphone = 2 }
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		/// <summary>
		/// The fixed step is a constant here and cannot be set; Unity's defaults to the same value
		/// but can be changed.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; timeScale = 1f; }
		/// <summary>
		/// Each frame advances all clocks by one fixed step of 1 / targetFrameRate, or 1/60 when
		/// unset. Unlike Unity, realtimeSinceStartup also follows this step rather than the wall
		/// clock.
		/// </summary>
		internal static void BeginFrame()
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			unscaledDeltaTime = 1f / fps;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static HashSet<int> queuedMouse = new HashSet<int>(), mouseDown = new HashSet<int>();
		internal static bool queuedTouch, touching;
		public static Vector3 mousePosition;
		public static Gyroscope gyro = new Gyroscope();

		internal static void Reset()
		{
			queuedKeys.Clear(); keysDown.Clear(); queuedMouse.Clear(); mouseDown.Clear();
			queuedTouch = touching = false;
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			gyro = new Gyroscope();
		}
		internal static void BeginFrame()
		{
			keysDown = new HashSet<KeyCode>(queuedKeys); queuedKeys.Clear();
			mouseDown = new HashSet<int>(queuedMouse); queuedMouse.Clear();
			touching = queuedTouch; queuedTouch = false;
		}

		static KeyCode Parse(string name)
		{
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(Parse(name)); }
		/// <summary>
		/// All three mouse queries read the same set, so a button queued for a frame reads as held,
		/// pressed and released in that frame. In Unity, press and release come on separate frames.
		/// </summary>
		public static bool GetMouseButton(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseDown.Contains(button); }
		public static int touchCount { get { return touching ? 1 : 0; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool lockCursor;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		internal static void Reset() { width = 1280; height = 720; lockCursor = false; orientation = ScreenOrientation.LandscapeLeft; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is always true, whatever the device, unlike Unity, which reports the hardware.
		/// </summary>
		public static bool supportsGyroscope { get { return true; } }
	}

	public static class Application
	{
		/// <summary>The build target; the GAME_PLATFORM setting names another (such as IPhonePlayer).</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static int loadedLevel = -1;
		public static string loadedLevelName = string.Empty;
		public static bool isPlaying { get { return true; } }

		internal static void Reset()
		{
			string p = Environment.GetEnvironmentVariable("GAME_PLATFORM");
			platform = string.IsNullOrEmpty(p) ? RuntimePlatform.Android : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), p, true);
			targetFrameRate = -1; loadedLevel = -1; loadedLevelName = string.Empty;
		}

		public static void LoadLevel(string name) { Engine.QueueLoad(name); }
		public static void LoadLevel(int index) { Engine.QueueLoad(Engine.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name); }
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Engine.Log("[OpenURL] " + url); }
		public static void Quit()
		{
			if (Engine.HasQuit) return;
			Engine.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			Engine.HasQuit = true;
			Engine.Log("[Application] quit");
		}
		/// <summary>
		/// Permission is granted at once for any mode, with no prompt, unlike Unity on a device.
		/// </summary>
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation { isDone = true, progress = 1f }; }
		public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
	}

	/// <summary>Preferences kept in a plain-text file (GAME_PREFS setting, else PlayerPrefs.txt in the working folder).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static string FilePath
		{
			get { string p = Environment.GetEnvironmentVariable("GAME_PREFS"); return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p; }
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t')
					.Append(Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("[Log] " + message); }
		public static void LogWarning(object message) { Engine.Log("[Warning] " + message); }
		public static void LogError(object message) { Engine.Log("[Error] " + message); }
		public static void LogException(Exception e) { Engine.Log("[Exception] " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Textures from the blank placeholder art in Resources/ beside the build, and prefabs the host registers.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Texture2D> art = new Dictionary<string, Texture2D>();

		public static void Register(string path, Object asset) { registered[path] = asset; }

		public static Object Load(string path)
		{
			Object o;
			if (registered.TryGetValue(path, out o)) return o;
			Texture2D tex;
			if (art.TryGetValue(path, out tex)) return tex;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			// The png is never read: each found file gives a 1 by 1 blank texture named after the
			// path, unlike Unity, which loads the image.
			tex = new Texture2D(1, 1);
			tex.name = Path.GetFileName(path);
			art[path] = tex;
			return tex;
		}
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	/// <summary>The phone's side: whether the toy gun is plugged in.</summary>
	public static class Phone
	{
		public static bool GunPlugged;
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		/// <summary>The game's activity methods, answered the way a release phone does.</summary>
		object Answer(string method)
		{
			switch (method)
			{
				case "getInstance": return new AndroidJavaObject(className);
				case "DeviceInitialise": return Phone.GunPlugged ? 0 : -1;
				case "GetDebugValue": return 0;
				case "IsDebugEnmy": return false;
				case "ClickReturn": Application.Quit(); return null;
			}
			throw new Exception("java.lang.NoSuchMethodError: " + method);
		}
		/// <summary>
		/// Arguments are ignored; only the method name picks the answer in Answer.
		/// </summary>
		public T Call<T>(string method, params object[] args) { return (T)Answer(method); }
		public void Call(string method, params object[] args) { Answer(method); }
		public T CallStatic<T>(string method, params object[] args) { return (T)Answer(method); }
		public void CallStatic(string method, params object[] args) { Answer(method); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
