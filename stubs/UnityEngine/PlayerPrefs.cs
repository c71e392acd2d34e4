// Stands in for Unity's UnityEngine.PlayerPrefs: small saved settings by key. They are kept in the file
// PlayerPrefs.txt in Application.persistentDataPath, written on every change, one "type<TAB>key<TAB>value"
// a line (tabs, newlines and backslashes escaped). A value read as the wrong type gives the default, as
// in Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		// Reads the file again whenever persistentDataPath now points elsewhere.
		static Dictionary<string, object> Values()
		{
			string file = FilePath;
			if (loadedFrom == file)
			{
				return values;
			}
			loadedFrom = file;
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					string[] fields = line.Split('\t');
					if (fields.Length != 3)
					{
						continue;
					}
					string key = Unescape(fields[1]);
					string value = Unescape(fields[2]);
					if (fields[0] == "i")
					{
						values[key] = int.Parse(value, CultureInfo.InvariantCulture);
					}
					else
					{
						values[key] = value;
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Each change is written to the file at once, unlike Unity, which holds changes in memory
		/// until PlayerPrefs.Save is called or the game quits normally.
		/// </summary>
		static void Set(string key, object value)
		{
			Values()[key] = value;
			Save();
		}

		static void Save()
		{
			Dictionary<string, object> all = Values();
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in all)
			{
				string type = pair.Value is int ? "i" : "s";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			string temporary = FilePath + ".tmp";
			File.WriteAllText(temporary, text.ToString(), new UTF8Encoding(false));
			File.Move(temporary, FilePath, true);
		}

		static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string text)
		{
			StringBuilder plain = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\\' && i + 1 < text.Length)
				{
					char next = text[++i];
					plain.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
				}
				else
				{
					plain.Append(c);
				}
			}
			return plain.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values().TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values().TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}
	}
}
