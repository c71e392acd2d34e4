// Stands in for Easy Save 2's ES2: saves and loads values in files. An identifier is a file name,
// optionally followed by "?tag=NAME"; a relative name is a file in Application.persistentDataPath.
// A file holds any number of tagged entries (no tag is the tag ""); saving a tag replaces that
// entry and keeps the others. Each entry keeps the name of the saved type, so LoadObject can
// rebuild it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class ES2
{
	class Entry
	{
		public string tag;
		public string type;
		public byte[] data;
	}

	public static void Save<T>(T data, string identifier)
	{
		string tag;
		string path = Locate(identifier, out tag);
		Type type = data == null ? typeof(T) : data.GetType();
		MemoryStream stream = new MemoryStream();
		new ES2Writer(stream).WriteValue(type, data);
		List<Entry> entries = new List<Entry>();
		if (File.Exists(path))
		{
			try
			{
				entries = ReadFile(path);
			}
			catch (Exception)
			{
				// Not a file this writer made: it is replaced.
			}
		}
		entries.RemoveAll(e => e.tag == tag);
		entries.Add(new Entry { tag = tag, type = type.AssemblyQualifiedName, data = stream.ToArray() });
		WriteFile(path, entries);
	}

	public static T Load<T>(string identifier)
	{
		return (T)LoadObject(identifier);
	}

	public static object LoadObject(string identifier)
	{
		string tag;
		string path = Locate(identifier, out tag);
		Entry entry = ReadFile(path).Find(e => e.tag == tag);
		if (entry == null)
			throw new KeyNotFoundException("ES2: no tag \"" + tag + "\" in " + path);
		return new ES2Reader(new MemoryStream(entry.data)).ReadValue(ES2Format.ResolveType(entry.type));
	}

	public static bool Exists(string identifier)
	{
		string tag;
		string path = Locate(identifier, out tag);
		if (!File.Exists(path))
			return false;
		if (!identifier.Contains("?"))
			return true;
		try
		{
			return ReadFile(path).Exists(e => e.tag == tag);
		}
		catch (Exception)
		{
			return false;
		}
	}

	public static void Delete(string identifier)
	{
		string tag;
		string path = Locate(identifier, out tag);
		if (!File.Exists(path))
			return;
		if (!identifier.Contains("?"))
		{
			File.Delete(path);
			return;
		}
		List<Entry> entries = ReadFile(path);
		entries.RemoveAll(e => e.tag == tag);
		WriteFile(path, entries);
	}

	public static void Rename(string identifier, string newName)
	{
		string tag;
		File.Move(Locate(identifier, out tag), Locate(newName, out tag), true);
	}

	static string Locate(string identifier, out string tag)
	{
		tag = string.Empty;
		string file = identifier;
		int query = identifier.IndexOf('?');
		if (query >= 0)
		{
			file = identifier.Substring(0, query);
			foreach (string part in identifier.Substring(query + 1).Split('&'))
			{
				if (part.StartsWith("tag="))
					tag = part.Substring(4);
			}
		}
		return Path.IsPathRooted(file) ? file : Path.Combine(Application.persistentDataPath, file);
	}

	static List<Entry> ReadFile(string path)
	{
		List<Entry> entries = new List<Entry>();
		using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				Entry entry = new Entry { tag = reader.ReadString(), type = reader.ReadString() };
				entry.data = reader.ReadBytes(reader.ReadInt32());
				entries.Add(entry);
			}
		}
		return entries;
	}

	static void WriteFile(string path, List<Entry> entries)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		using (BinaryWriter writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
		{
			writer.Write(entries.Count);
			foreach (Entry entry in entries)
			{
				writer.Write(entry.tag);
				writer.Write(entry.type);
				writer.Write(entry.data.Length);
				writer.Write(entry.data);
			}
		}
	}
}
