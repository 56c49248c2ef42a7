// Stand-in for UnityEngine (engine): PlayerPrefs kept in a text file, one key a line: type (i/f/s), key and value separated by tabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static string path = DefaultPath();
		static Dictionary<string, object> prefs;

		static string DefaultPath()
		{
			string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			return string.IsNullOrEmpty(env) ? "playerprefs.txt" : env;
		}

		// Setting it drops the values in memory: the next use reads the new file.
		public static string FilePath
		{
			get { return path; }
			set { path = value; prefs = null; }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null) Reload();
				return prefs;
			}
		}

		public static void Reload()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				string key = Unescape(part[1]), value = Unescape(part[2]);
				if (part[0] == "i") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (part[0] == "f") prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else prefs[key] = value;
			}
		}

		/// <summary>
		/// Only this call writes the file. Unity also writes preferences when the application
		/// quits, which this stub does not do.
		/// </summary>
		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string value = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder o = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { o.Append(s[i]); continue; }
				char c = s[++i];
				o.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return o.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void DeleteAll() { Prefs.Clear(); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
	}
}
