// Stand-in for Unity's PlayerPrefs: kept in memory and written through to the file the host names.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, KeyValuePair<char, string>> _prefs = new Dictionary<string, KeyValuePair<char, string>>();
		static string _file;

		// When set, the file's prefs (if it exists) replace those in memory, and every change is written to it:
		// one "key<TAB>type<TAB>value" line per key, type i (int), f (float) or s (string).
		public static string FilePath
		{
			get { return _file; }
			set
			{
				_file = value;
				_prefs.Clear();
				if (value == null || !File.Exists(value)) return;
				foreach (var line in File.ReadAllLines(value))
				{
					var p = line.Split('\t');
					if (p.Length == 3 && p[1].Length == 1) _prefs[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, 'i', out string v) ? int.Parse(v) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's', out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static bool HasKey(string key) { return _prefs.ContainsKey(key); }
		public static void DeleteAll() { _prefs.Clear(); Save(); }

		static void Save()
		{
			if (_file != null)
				File.WriteAllLines(_file, _prefs.Select(p => Escape(p.Key) + "\t" + p.Value.Key + "\t" + Escape(p.Value.Value)));
		}

		internal static void Clear() { _prefs.Clear(); _file = null; }

		static bool Get(string key, char type, out string v)
		{
			v = null;
			if (!_prefs.TryGetValue(key, out var e) || e.Key != type) return false;
			v = e.Value;
			return true;
		}
		static void Set(string key, char type, string value) { _prefs[key] = new KeyValuePair<char, string>(type, value); Save(); }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 'n' ? '\n' : c == 't' ? '\t' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
	}
}
