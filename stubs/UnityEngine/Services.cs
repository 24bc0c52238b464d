// Stand-in for Unity 4's global services: Time, Input, Application, PlayerPrefs (kept in a plain
// text file), Debug and Screen, with the enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		static float levelLoadTime;

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			levelLoadTime = 0;
			timeScale = 1;
			realtimeSinceStartup = 0;
			frameCount = 0;
		}

		internal static void BeginFrame()
		{
			deltaTime = EngineHost.FrameTime * timeScale;
			time += deltaTime;
			// Like Unity's, this ignores timeScale, but it advances by the host's frame time
			// rather than by real elapsed time.
			realtimeSinceStartup += EngineHost.FrameTime;
			frameCount++;
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = time;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Escape = 27,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(Vector2 position, TouchPhase phase)
		{
			fingerId = 0;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysDown.Clear();
			keysHeld.Clear();
			touchList = new List<Touch>();
		}

		internal static void Press(int button) { buttonsDown.Add(button); }
		internal static void Release(int button) { buttonsUp.Add(button); }
		internal static void KeyDown(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }
		internal static void KeyUp(KeyCode key) { keysHeld.Remove(key); }

		/// <summary>
		/// A press or release is seen only in the frame it happens.
		/// </summary>
		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysDown.Clear();
		}

		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get; internal set; }

		static Application()
		{
			loadedLevelName = string.Empty;
			// Stays the Windows editor until set, where Unity reports the platform actually
			// running.
			platform = RuntimePlatform.WindowsEditor;
		}

		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static bool isWebPlayer { get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; } }

		/// <summary>
		/// Loads at the end of the frame: the scene's objects are removed, then the host builds it.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	/// <summary>
	/// Saved values, one a line as "key TAB kind TAB value" (i int, s string), so a saved game
	/// outlives the run. Without a file they live in memory only.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3)
				{
					values[Unescape(parts[0])] = parts[1] + Unescape(parts[2]);
				}
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					b.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : s[i]));
				}
				else
				{
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static void Save()
		{
			if (file == null)
			{
				return;
			}
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
			{
				b.Append(Escape(pair.Key)).Append('\t').Append(pair.Value[0]).Append('\t').Append(Escape(pair.Value.Substring(1))).Append('\n');
			}
			File.WriteAllText(file, b.ToString(), new UTF8Encoding(false));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return values.TryGetValue(key, out v) && v[0] == 'i' && int.TryParse(v.Substring(1), out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = "i" + value;
			// Each set writes the whole file at once, whereas Unity keeps changes in memory until
			// Save is called or the application quits.
			Save();
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = "s" + value;
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.log("Error: " + message); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields here, whereas Unity's Screen.width and height are
		/// read-only and report the real screen size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
