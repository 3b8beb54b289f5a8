// Stand-in for the engine's PlayerPrefs: saved at once to a file under the data folder, so values last to the next launch.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, string> s_values;

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
		}

		private static Dictionary<string, string> Values {
			get {
				if (s_values == null) {
					s_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			string value;
			return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		private static void Set(string key, string value) {
			Values[key] = value;
			// Unity writes preferences to disk only on Save or when the application quits; this
			// stub rewrites the whole file on every set call.
			Save();
		}
	}
}
