// Stands in for UnityEngine.PlayerPrefs: values kept in the file UnityStub.Engine.PlayerPrefsPath names,
// read at Engine.Reset, written on Save and on quit. One "kind<TAB>key<TAB>value" line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityStub;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		/// <summary>
		/// Unity always persists its prefs, but with no path set this writes nothing, so values
		/// last only until Engine.Reset reloads.
		/// </summary>
		public static void Save()
		{
			if (string.IsNullOrEmpty(Engine.PlayerPrefsPath)) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in values)
			{
				string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string text = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(Engine.PlayerPrefsPath, sb.ToString());
		}

		internal static void Load()
		{
			values.Clear();
			if (string.IsNullOrEmpty(Engine.PlayerPrefsPath) || !File.Exists(Engine.PlayerPrefsPath)) return;
			foreach (string line in File.ReadAllLines(Engine.PlayerPrefsPath))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), text = Unescape(f[2]);
				if (f[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (f[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
