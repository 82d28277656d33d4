// Stand-in for the Unity engine's runtime services: Time, Input, Debug, Application, Resources,
// TextAsset, WWW, PlayerPrefs (kept in a file in persistentDataPath) and the two attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static bool held, down;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only the left button (0) ever reads as pressed here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		internal static void Press(Vector3 position)
		{
			mousePosition = position;
			held = down = true;
		}

		internal static void Release() { held = down = false; }
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();

		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }

		public static void LogException(Exception exception)
		{
			Player.errors.Add(exception);
			Write("Exception: " + exception);
		}

		static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			lines.Add(line);
			if (lines.Count > 2000) lines.RemoveRange(0, 1000);
			if (!quiet) Console.WriteLine(line);
		}

		internal static bool quiet;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get
			{
				string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>
		/// Only logs the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void LoadLevel(int index) { Player.pendingScene = index; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}
	}

	public sealed class WWW
	{
		/// <summary>
		/// Reads a local file at once and never goes to the network, while Unity's WWW downloads
		/// the URL asynchronously. So a web address, like a missing file, gives no bytes and a 404
		/// error here.
		/// </summary>
		public WWW(string url)
		{
			string file = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(file)) bytes = File.ReadAllBytes(file);
			else
			{
				bytes = new byte[0];
				error = "404 Not Found: " + url;
			}
		}

		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		/// <summary>
		/// The Encoding argument is ignored.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return store;
				foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
				{
					var v = p.Value.EnumerateObject().First();
					store[p.Key] = v.Name == "i" ? v.Value.GetInt32() : v.Name == "f" ? v.Value.GetSingle() : (object)v.Value.GetString();
				}
				return store;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Store.TryGetValue(key, out v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteAll() { Store.Clear(); }

		public static void Save()
		{
			var data = Store.ToDictionary(p => p.Key, p => (object)new Dictionary<string, object>
			{
				{ p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Value }
			});
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { }
}
