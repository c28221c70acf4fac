// Stand-in for NGUI's Localization: texts from Localization.csv (KEY column, then one column per language).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	static readonly Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>();
	static List<string> header = new List<string>();
	static string current;
	static int column;

	static Localization()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Localization.csv");
		List<List<string>> rows = File.Exists(path) ? ReadCsv(File.ReadAllText(path)) : new List<List<string>>();
		if (rows.Count > 0) header = rows[0];
		for (int i = 1; i < rows.Count; i++)
			if (rows[i][0] != "") texts[rows[i][0]] = rows[i];
		Select("English");
		Engine.OnReset += () => Select("English");
	}

	static void Select(string name) { current = name; column = header.IndexOf(name); }

	// Setting another language sends OnLocalize to every live behaviour.
	public static string language
	{
		get { return current; }
		// The chosen language is not saved here, so every start and every engine reset returns to
		// English; NGUI instead stores the selected language in PlayerPrefs.
		set { if (value == current) return; Select(value); Engine.SendToAll("OnLocalize"); }
	}

	public static bool HasLanguage(string name) { return header.IndexOf(name) > 0; }

	public static string Get(string key)
	{
		List<string> row;
		return column > 0 && texts.TryGetValue(key, out row) && column < row.Count ? row[column] : key;
	}

	public static string Format(string key, params object[] parameters) { return string.Format(Get(key), parameters); }

	// CSV: fields in double quotes may hold commas, line breaks and "" for a quote.
	static List<List<string>> ReadCsv(string s)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') field.Append(s[++i]);
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',' || c == '\n') { row.Add(field.ToString()); field.Clear(); if (c == '\n') { rows.Add(row); row = new List<string>(); } }
			else if (c != '\r') field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}
