// Stand-in for UnityEngine's PlayerPrefs (not Unity's code): kept in a file under Application.persistentDataPath,
// written on every change so that it survives between runs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		// Loaded on first use and again whenever the host moves persistentDataPath.
		static Dictionary<string, object> Prefs
		{
			get
			{
				string path = FilePath;
				if (prefs != null && loadedFrom == path) return prefs;
				prefs = new Dictionary<string, object>();
				loadedFrom = path;
				if (File.Exists(path)) {
					// each value is stored as [type, text]: "i" int, "f" float, "s" string
					var stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
					foreach (KeyValuePair<string, string[]> kv in stored) {
						string text = kv.Value[1];
						prefs[kv.Key] = kv.Value[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
							: kv.Value[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture)
							: (object)text;
					}
				}
				return prefs;
			}
		}

		public static void Save()
		{
			var stored = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, object> kv in Prefs) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				stored[kv.Key] = new[] { type, string.Format(CultureInfo.InvariantCulture, "{0:R}", kv.Value) };
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Save();
		}

		// A key stored with another type reads as the default, as in Unity.
		static T Get<T>(string key, T defaultValue)
		{
			return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
	}
}
