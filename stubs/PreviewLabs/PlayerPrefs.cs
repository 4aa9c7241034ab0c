// Stand-in for PreviewLabs.PlayerPrefs (file-based player preferences): typed values kept in
// memory, read lazily from "PlayerPrefs.txt" under Application.persistentDataPath (again when that
// path changes or the host resets) and written back by Flush. A missing key gives 0 or null.
// File format: one "key:type:value" line per entry; '\', ':' and line breaks are escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		// A new run of the game (Host.Reset) reads the file again.
		static PlayerPrefs() { UnityEngine.Host.Resetting += () => values = null; }

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, object>();
					loadedFrom = FilePath;
					if (File.Exists(loadedFrom))
					{
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							List<string> parts = Split(line);
							if (parts.Count != 3) continue;
							if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							else if (parts[1] == "string") values[parts[0]] = parts[2];
						}
					}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : null;
		}

		public static void Flush()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "int" : "string";
				text.Append(Escape(pair.Key)).Append(':').Append(type).Append(':').Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace(":", "\\c").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		// Splits a line at the unescaped ':' and undoes the escapes in each part.
		static List<string> Split(string line)
		{
			List<string> parts = new List<string>();
			StringBuilder part = new StringBuilder();
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == ':')
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else if (c == '\\' && i + 1 < line.Length)
				{
					char e = line[++i];
					part.Append(e == 'n' ? '\n' : e == 'r' ? '\r' : e == 'c' ? ':' : e);
				}
				else part.Append(c);
			}
			parts.Add(part.ToString());
			return parts;
		}
	}
}
