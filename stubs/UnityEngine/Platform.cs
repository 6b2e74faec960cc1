// Stands in for the Unity player's platform services: Application, Time, Screen, Input, Debug (to stderr),
// PlayerPrefs (a file under persistentDataPath) and the Android bridge (the device stand-in, printing
// "device: <method> <args>").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		static string dataFolder, assetsFolder;
		public static string persistentDataPath
		{
			// Unity picks a per-application folder chosen by the platform; here it is one fixed
			// folder under the system temp path, created again on every read.
			get { dataFolder ??= Path.Combine(Path.GetTempPath(), "unity-player-data"); Directory.CreateDirectory(dataFolder); return dataFolder; }
			internal set => dataFolder = value;
		}
		// The repository's Assets folder (found upwards from the program unless the host sets it).
		public static string dataPath
		{
			get
			{
				if (assetsFolder != null) return assetsFolder;
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return assetsFolder = Path.Combine(d.FullName, "Assets");
				return assetsFolder = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
			internal set => assetsFolder = value;
		}
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		/// <summary>
		/// Fixed here, while Unity reports the language set on the device.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.Chinese;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		// The scene is rebuilt through the player's builders at the end of the frame.
		[Obsolete] public static void LoadLevel(int index) => Load(Loop.scenes.Find(s => s.index == index), index.ToString());
		[Obsolete] public static void LoadLevel(string name) => Load(Loop.scenes.Find(s => s.name == name), name);
		static void Load(Loop.Scene s, string what)
		{
			if (s == null) Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
			else Loop.pendingScene = s;
		}

		public static void Quit() { Host.Print("device: quit"); Loop.quit = true; }
		public static void OpenURL(string url) => Host.Print("device: openURL " + url);
	}

	public enum SystemLanguage { Chinese, English }

	public static class Time
	{
		public static float deltaTime => (float)Loop.FrameTime;
		public static float time => (float)Loop.time;
		/// <summary>
		/// Unity's realtimeSinceStartup is wall-clock time that also moves on within a frame; here
		/// it is the same frame clock as time.
		/// </summary>
		public static float realtimeSinceStartup => (float)Loop.time;
		public static int frameCount => Loop.frame;
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed portrait size here, while Unity reports the real screen or window size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class TouchScreenKeyboard
	{
		public static bool hideInput { get; set; }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// No finger is ever on the screen; the back key is the `back` command.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Loop.escapeFrame == Loop.frame;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static Vector3 mousePosition => Vector3.zero;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("exception: " + exception);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		internal static void Reload() => prefs = null;

		// One line a key: type (s, i, f), tab, key, tab, value; tabs, newlines and backslashes escaped.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File, Encoding.UTF8))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						var inv = System.Globalization.CultureInfo.InvariantCulture;
						prefs[key] = p[0] == "i" ? int.Parse(v, inv) : p[0] == "f" ? float.Parse(v, inv) : (object)v;
					}
				return prefs;
			}
		}

		public static void Save()
		{
			var lines = Prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t"
				+ Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
			System.IO.File.WriteAllLines(File, lines, Encoding.UTF8);
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Unity keeps changes in memory until Save or a normal quit; here every set, delete and
		/// delete-all rewrites the whole file at once.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}

	// The device stand-in: each call is printed; a call with a return value returns null/default, except
	// that an object asked for (such as currentActivity) is another device object and getStatusBarHeight
	// answers this screen's status bar height, 0 (the player's screen has no status bar).
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) => Host.Print(Line(methodName, args));
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Host.Print(Line(methodName, args));
			if (methodName == "getStatusBarHeight" && "0" is ReturnType none) return none;
			return Result<ReturnType>();
		}
		public FieldType GetStatic<FieldType>(string fieldName) => Result<FieldType>();
		static T Result<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
		static string Line(string method, object[] args) =>
			"device: " + method + string.Concat((args ?? new object[0]).Select(a => " " + (a ?? "null")));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
