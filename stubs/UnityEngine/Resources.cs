// Stands in for Unity's UnityEngine.Resources and TextAsset. Prefabs are not written here: a GameObject
// loaded by path is a supplied, empty template outside the scene (the same one for the same path), which
// Instantiate copies into the scene. A TextAsset is read from the program's Resources folder
// (Resources/<path>.txt, .json, .csv or .bytes beside the program); a missing one is null. Other assets
// (sprites, textures, materials, audio) are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes" };
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				return LoadText(path);
			}
			if (loaded.TryGetValue((path, systemTypeInstance), out Object asset) && !asset.IsDestroyed())
			{
				return asset;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
			{
				asset = new GameObject(name, null, true, true);
			}
			else
			{
				asset = (Object)Host.Create(systemTypeInstance);
				asset.name = name;
			}
			loaded[(path, systemTypeInstance)] = asset;
			return asset;
		}

		static TextAsset LoadText(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string extension in textExtensions)
			{
				string file = Path.Combine(folder, path + extension);
				if (File.Exists(file))
				{
					TextAsset text = new TextAsset(File.ReadAllBytes(file));
					text.name = Path.GetFileName(path);
					return text;
				}
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] content;

		internal TextAsset(byte[] content)
		{
			this.content = content;
		}

		public string text
		{
			get { return new UTF8Encoding(false).GetString(content).TrimStart('\uFEFF'); }
		}
	}
}
