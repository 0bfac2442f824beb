// Stand-in for Unity's PlayerPrefs: typed values kept in memory; the host loads and saves them as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary. Unity writes PlayerPrefs to disk by itself when the
		/// application quits, but here they persist only through SaveTo.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			object v;
			if (!values.TryGetValue(key, out v)) return defaultValue;
			return v is int ? (int)v : 0;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue) {
			object v;
			if (!values.TryGetValue(key, out v)) return defaultValue;
			return v is float ? (float)v : 0f;
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			object v;
			if (!values.TryGetValue(key, out v)) return defaultValue;
			return v as string ?? "";
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			values.Remove(key);
		}

		public static void DeleteAll() {
			values.Clear();
		}

		/// <summary>Reads lines "KEY int|float|string VALUE".</summary>
		public static void LoadFrom(string path) {
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split(new[] { ' ' }, 3);
				if (parts.Length < 2 || line.TrimStart().StartsWith("#")) continue;
				string value = parts.Length > 2 ? parts[2] : "";
				switch (parts[1]) {
				case "int": SetInt(parts[0], int.Parse(value, CultureInfo.InvariantCulture)); break;
				case "float": SetFloat(parts[0], float.Parse(value, CultureInfo.InvariantCulture)); break;
				case "string": SetString(parts[0], value); break;
				}
			}
		}

		public static void SaveTo(string path) {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				// Floats are written in round-trip format, so LoadFrom reads back the same value.
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kv.Key + " " + type + " " + text);
			}
			File.WriteAllLines(path, lines);
		}
	}
}
