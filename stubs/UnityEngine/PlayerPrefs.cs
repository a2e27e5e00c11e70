// Stand-in for the Unity engine (not Unity's code): PlayerPrefs kept in memory and saved to a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Read lazily on first use from $PLAYERPREFS_FILE, else AppContext.BaseDirectory/playerprefs.json;
	/// Save writes both tables there. A key holds one type: setting it as the other type replaces it.
	/// </summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}

		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		static bool loaded;

		static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : p;
			}
		}

		static void EnsureLoaded()
		{
			if (loaded) return;
			loaded = true;
			string path = FilePath;
			if (!File.Exists(path)) return;
			try
			{
				Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
				if (s?.ints != null) foreach (KeyValuePair<string, int> kv in s.ints) ints[kv.Key] = kv.Value;
				if (s?.strings != null) foreach (KeyValuePair<string, string> kv in s.strings) strings[kv.Key] = kv.Value;
			}
			catch (JsonException e) { Debug.LogWarning("PlayerPrefs file " + path + " is unreadable, starting empty: " + e.Message); }
		}

		public static void SetInt(string key, int value) { EnsureLoaded(); strings.Remove(key); ints[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { EnsureLoaded(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetString(string key, string value) { EnsureLoaded(); ints.Remove(key); strings[key] = value ?? ""; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { EnsureLoaded(); return strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { EnsureLoaded(); return ints.ContainsKey(key) || strings.ContainsKey(key); }

		public static void Save()
		{
			EnsureLoaded();
			string path = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, JsonSerializer.Serialize(new Store { ints = ints, strings = strings }, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>Reset: empty tables that count as loaded, so the file is not read again (nor deleted).</summary>
		internal static void Forget() { ints.Clear(); strings.Clear(); loaded = true; }
	}
}
