// Stand-in for Unity: PlayerPrefs, kept in the file PlayerPrefs.json in EngineHost.dataFolder (written on each Set).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Values are int or string.
		static Dictionary<string, object> s_Values;

		static string FilePath
		{
			get { return Path.Combine(EngineHost.dataFolder, "PlayerPrefs.json"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
					Load();
				return s_Values;
			}
		}

		// Reads the file (each entry stored as its type and value).
		internal static void Load()
		{
			s_Values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return;
			Dictionary<string, JsonElement> stored = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
			foreach (KeyValuePair<string, JsonElement> entry in stored)
			{
				string type = entry.Value.GetProperty("type").GetString();
				JsonElement value = entry.Value.GetProperty("value");
				if (type == "int")
					s_Values[entry.Key] = value.GetInt32();
				else
					s_Values[entry.Key] = value.GetString();
			}
		}

		public static void Save()
		{
			Dictionary<string, object> stored = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> entry in Values)
			{
				string type = entry.Value is int ? "int" : "string";
				stored[entry.Key] = new Dictionary<string, object> { { "type", type }, { "value", entry.Value } };
			}
			Directory.CreateDirectory(EngineHost.dataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Unity writes prefs to disk only on Save or at quit; this stub writes on every Set.
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}
	}
}
