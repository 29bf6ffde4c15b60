// Stand-in for the Unity engine's services (Time, Application, Screen, Input, Debug, PlayerPrefs,
// Resources, SystemInfo, QualitySettings, RenderSettings), written for this project from the
// calls its scripts make. Input is a device that the host sets through Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23
	}
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Mouse0 = 323, Mouse1 = 324
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Time
	{
		internal static float frameTime, fixedTime, deltaTimeValue, levelLoadTime;
		internal static bool inFixedStep;
		public static float unscaledTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get { return Host.frameCount; } }
		internal static void Reset()
		{
			frameTime = fixedTime = deltaTimeValue = levelLoadTime = 0;
			unscaledTime = 0;
			inFixedStep = false;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int startFrame;
		internal string sceneName;
		/// <summary>
		/// Every load here takes this fixed number of frames, whatever the scene. In Unity the time
		/// depends on what is loaded. Over these frames progress climbs 0, 0.3, 0.6, 0.9, and it
		/// becomes 1 when the load is done.
		/// </summary>
		internal const int Frames = 4;
		/// <summary>Loading takes a few frames; the scene switches at the end of the frame it is done.</summary>
		public bool isDone { get { return Host.frameCount >= startFrame + Frames; } }
		public float progress { get { return isDone ? 1 : Math.Min(0.9f, (Host.frameCount - startFrame) * 0.9f / (Frames - 1)); } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		/// <summary>
		/// This is always true here, whereas in Unity's editor it is false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string dataPath { get { return Path.GetFullPath("Assets"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { startFrame = Host.frameCount, sceneName = name };
			Host.AddLoad(op);
			return op;
		}
		public static void Quit()
		{
			// The program keeps running, because this only logs and sets Host.QuitRequested; in
			// Unity, Quit shuts the player down.
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable values here. In Unity, Screen.width and Screen.height are
		/// read-only and report the actual display.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
		public static bool fullScreen = true;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is a fixed figure here, whereas Unity reports the device's memory.
		/// </summary>
		public static int systemMemorySize = 2048;
	}

	public static class QualitySettings
	{
		public static string[] names = { "MobileLow", "MobileMedium", "MobileHigh", "Desktop" };
		static int level = 1;
		public static int masterTextureLimit;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
		/// <summary>
		/// The applyExpensiveChanges argument is ignored in this stub, and nothing changes beyond
		/// the stored index. Unity applies the settings of the chosen level.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance = 0, fogEndDistance = 300, fogDensity = 0.01f;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static Vector3 mouse, mouseBefore;
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static Dictionary<int, Vector2> fingersBefore = new Dictionary<int, Vector2>();
		static Touch[] touchList = new Touch[0];
		public static Vector3 acceleration;

		internal static void Reset()
		{
			held.Clear(); previous.Clear(); once.Clear(); down.Clear(); axes.Clear();
			Array.Clear(buttons, 0, 3); Array.Clear(buttonsBefore, 0, 3);
			mouse = mouseBefore = Vector3.zero;
			fingers.Clear(); fingersBefore.Clear();
			touchList = new Touch[0];
			acceleration = Vector3.zero;
		}

		internal static void SetKey(KeyCode key, bool pressed, bool oneFrame)
		{
			if (pressed)
				held.Add(key);
			else
				held.Remove(key);
			if (oneFrame)
				once.Add(key);
		}
		internal static void SetMouse(Vector2 position, bool? button)
		{
			mouse = position;
			if (button.HasValue)
				buttons[0] = button.Value;
			if (Application.isMobilePlatform)
				SetFinger(0, position, buttons[0]);
		}
		internal static void SetFinger(int id, Vector2 position, bool touching)
		{
			if (touching)
				fingers[id] = position;
			else if (fingers.ContainsKey(id))
				fingers.Remove(id);
			lastPositions[id] = position;
		}
		static readonly Dictionary<int, Vector2> lastPositions = new Dictionary<int, Vector2>();

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(held);
			down.ExceptWith(previous);
			List<Touch> list = new List<Touch>();
			foreach (KeyValuePair<int, Vector2> f in fingers)
			{
				Vector2 before;
				bool had = fingersBefore.TryGetValue(f.Key, out before);
				list.Add(new Touch { fingerId = f.Key, position = f.Value, deltaPosition = had ? f.Value - before : Vector2.zero, tapCount = 1, phase = !had ? TouchPhase.Began : f.Value != before ? TouchPhase.Moved : TouchPhase.Stationary });
			}
			foreach (KeyValuePair<int, Vector2> f in fingersBefore)
				if (!fingers.ContainsKey(f.Key))
					list.Add(new Touch { fingerId = f.Key, position = lastPositions[f.Key], phase = TouchPhase.Ended, tapCount = 1 });
			touchList = list.ToArray();
			fingersBefore = new Dictionary<int, Vector2>(fingers);
		}

		internal static void EndFrame()
		{
			previous.Clear();
			previous.UnionWith(held);
			foreach (KeyCode k in once)
				held.Remove(k);
			once.Clear();
			Array.Copy(buttons, buttonsBefore, 3);
			mouseBefore = mouse;
		}

		static KeyCode Parse(string name)
		{
			name = name.Trim().ToLowerInvariant();
			if (name.Length == 1 && char.IsDigit(name[0]))
				return KeyCode.Alpha0 + (name[0] - '0');
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z')
				return KeyCode.A + (name[0] - 'a');
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
			}
			KeyCode k;
			if (Enum.TryParse(name, true, out k))
				return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
		public static KeyCode KeyFromName(string name) { return Parse(name); }

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !buttonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsBefore[button]; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		/// <summary>Axes that the host set; "Mouse X" and "Mouse Y" otherwise follow the mouse's movement.</summary>
		public static float GetAxis(string name)
		{
			float v;
			if (axes.TryGetValue(name, out v))
				return v;
			if (name == "Mouse X")
				return (mouse.x - mouseBefore.x) * 0.1f;
			if (name == "Mouse Y")
				return (mouse.y - mouseBefore.y) * 0.1f;
			// An axis that neither the host set nor is a mouse axis gives 0 here, whereas Unity
			// throws an ArgumentException for an axis that is not set up.
			return 0;
		}
	}

	public static class Debug
	{
		static void Write(string line, bool error)
		{
			if (error)
				Host.Errors.Add(line);
			if (Host.EchoLog)
				Console.WriteLine(line);
			Host.RaiseLogged(line);
		}
		public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture), false); }
		/// <summary>
		/// The context object is ignored here; Unity uses it to point at that object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message, false); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message, true); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Write("Exception: " + e, true); }
		/// <summary>
		/// These draw nothing in this stub, whereas Unity draws the line in the editor's Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>Kept in memory; Save writes them to one file, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		/// <summary>The file Save writes; the PLAYERPREFS variable names it, by default PlayerPrefs.txt in the working folder. Null keeps them in memory only.</summary>
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (path != null && File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							string[] p = line.Split('\t');
							if (p.Length < 3)
								continue;
							string key = Unescape(p[1]), v = Unescape(p[2]);
							if (p[0] == "i")
								values[key] = int.Parse(v, CultureInfo.InvariantCulture);
							else
								values[key] = v;
						}
				}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					b.Append(s[i]);
			}
			return b.ToString();
		}

		/// <summary>Forgets what is in memory, so the next read loads the file again.</summary>
		public static void Reload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		/// <summary>
		/// Only this call writes the file here, whereas Unity also writes preferences when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			if (path == null)
				return;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : "s";
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			File.WriteAllText(path, b.ToString());
		}
	}

	public class TextAsset : Object
	{
		internal byte[] data;
		public byte[] bytes { get { return data; } }
		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
	}

	/// <summary>Reads Assets/Resources, found upward from the working folder or the program's folder; prefabs are the host's.</summary>
	public static class Resources
	{
		static string root;
		static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

		public static string RootFolder
		{
			get
			{
				if (root == null)
					foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && root == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
								root = Path.Combine(d.FullName, "Assets", "Resources");
				return root;
			}
			set { root = value; }
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			path = path.Replace('\\', '/');
			Object prefab;
			if (Host.prefabs.TryGetValue(path, out prefab) && type.IsInstanceOfType(prefab))
				return prefab;
			string dir = Path.GetDirectoryName(Path.Combine(RootFolder ?? ".", path));
			if (!Directory.Exists(dir))
				return null;
			string wanted = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(file) != wanted)
					continue;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object asset = null;
				if (Array.IndexOf(TextExtensions, ext) >= 0)
					asset = new TextAsset { data = File.ReadAllBytes(file) };
				else if (Array.IndexOf(ImageExtensions, ext) >= 0)
					asset = Texture2D.Placeholder(File.ReadAllBytes(file));
				if (asset != null && type.IsInstanceOfType(asset))
				{
					asset.name = wanted;
					return asset;
				}
			}
			return null;
		}
	}
}
