// Stand-in for the Unity engine: PlayerPrefs, kept in one JSON file (FILL_PREFS_PATH, default ./playerprefs.json).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => System.Environment.GetEnvironmentVariable("FILL_PREFS_PATH") ?? "playerprefs.json";

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
				{
					return values;
				}
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (var pair in JObject.Parse(File.ReadAllText(FilePath)))
					{
						switch (pair.Value.Type)
						{
							case JTokenType.Integer: values[pair.Key] = pair.Value.Value<int>(); break;
							case JTokenType.Float: values[pair.Key] = pair.Value.Value<float>(); break;
							case JTokenType.String: values[pair.Key] = pair.Value.Value<string>(); break;
						}
					}
				}
				return values;
			}
		}

		internal static void Reload()
		{
			values = null;
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each set, and each DeleteKey, rewrites the whole file at once; Unity keeps changes
			// in memory until Save or quit.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void Save()
		{
			var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}
}
