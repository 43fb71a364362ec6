// Stands in for the Unity engine's services: time, log, application, saved preferences, resources, input, scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// deltaTime always comes from Host.DeltaTime in this stub, rather than from a real frame clock
	/// as in Unity.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get { return Host.DeltaTime; } }
	}

	// one line to Host.Output, then Application.logMessageReceived
	public static class Debug
	{
		public static void Log(object message) { Write(message, "", LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, "", LogType.Warning, "Warning: "); }
		public static void LogError(object message) { Write(message, "", LogType.Error, "Error: "); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception, "Exception: "); }

		static void Write(object message, string stackTrace, LogType type, string prefix)
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Output(prefix + text);
			Application.Raise(text, stackTrace, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Raise(string condition, string stackTrace, LogType type)
		{
			LogCallback handlers = logMessageReceived;
			if (handlers != null) handlers(condition, stackTrace, type);
		}
		internal static void ClearHandlers() { logMessageReceived = null; }

		/// <summary>
		/// In this stub this is always Android, unlike Unity, which reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// saves the preferences and ends the run
		public static void Quit() { PlayerPrefs.Save(); Host.Quit = true; }
		/// <summary>
		/// In this stub the address is only written to the output, while Unity hands it to the
		/// system to open.
		/// </summary>
		public static void OpenURL(string url) { Host.Output("OpenURL: " + url); }
	}

	// kept in the Host.PrefsPath file: one "key<TAB>type<TAB>value" a line
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }

		public static void Save()
		{
			if (Host.PrefsPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(Escape(kv.Key) + "\t" + type + "\t" + Escape(text));
			}
			File.WriteAllLines(Host.PrefsPath, lines);
		}

		internal static void Load(string path)
		{
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]), text = Unescape(parts[2]);
				int i; float f;
				if (parts[1] == "int" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
				else if (parts[1] == "float" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
				else if (parts[1] == "string") values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	// a registered prefab, else a TextAsset from Host.DataPath + path + ".txt" or ".bytes", else null
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
			foreach (string ext in new string[] { ".txt", ".bytes" })
			{
				string file = Path.Combine(Host.DataPath, path + ext);
				if (!File.Exists(file)) continue;
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName(path);
				asset.bytes = File.ReadAllBytes(file);
				return asset;
			}
			return null;
		}
		/// <summary>
		/// This does nothing in this stub, unlike Unity, which unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	// keys come from Host.KeyUp and last one frame
	public static class Input
	{
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}
}

namespace UnityEngine.SceneManagement
{
	// applied at the end of the frame
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
	}
}
