// Stand-in for UnityEngine's PlayerPrefs: an int/string store in memory; Save, and a quit, write it to the text file at PlayerPrefs.path (env var EGYXOS_PREFS, null = memory only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("EGYXOS_PREFS");

		static Dictionary<string, object> store;

		// Reset drops the store; the next use reads the file again.
		static PlayerPrefs() { Engine.OnReset += () => store = null; }

		// File lines: type (i or s), key, value; key and value URL-escaped.
		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (path != null && File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 3))
					{
						string v = Uri.UnescapeDataString(p[2]);
						store[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return store;
			}
		}

		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { return Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }

		public static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, Store.Select(e => (e.Value is int ? "i " : "s ") + Uri.EscapeDataString(e.Key) + " " +
				Uri.EscapeDataString(Convert.ToString(e.Value, CultureInfo.InvariantCulture))));
		}
	}
}
