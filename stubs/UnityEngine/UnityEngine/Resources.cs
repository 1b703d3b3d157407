// Stand-in for Unity's Resources: files the game ships under a folder named Resources (copied
// beside the program) are real; any other path gives a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();

		private static string root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = shipped(path);
			// A shipped file is read into a new TextAsset on every call; Unity returns the same
			// loaded asset.
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return textAsset(file);
			if (systemTypeInstance == typeof(TextAsset))
				return null;
			Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
			string key = type.Name + ":" + path;
			Object blank;
			if (!_placeholders.TryGetValue(key, out blank))
			{
				blank = placeholder(path, type);
				_placeholders[key] = blank;
			}
			return blank;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string dir = Path.Combine(root, path);
				List<T> found = new List<T>();
				if (Directory.Exists(dir))
				{
					string[] files = Directory.GetFiles(dir);
					Array.Sort(files, StringComparer.Ordinal);
					foreach (string f in files)
						found.Add(textAsset(f) as T);
				}
				return found.ToArray();
			}
			// Other types give one placeholder for the path, where Unity loads every asset of that
			// type in the folder.
			return new T[] { Load<T>(path) };
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void reset()
		{
			_placeholders.Clear();
		}

		private static string shipped(string path)
		{
			string full = Path.Combine(root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full))
					return f;
			return null;
		}

		private static TextAsset textAsset(string file)
		{
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileNameWithoutExtension(file);
			asset.text = File.ReadAllText(file);
			return asset;
		}

		private static Object placeholder(string path, Type type)
		{
			Object blank;
			if (type == typeof(GameObject))
			{
				GameObject go = new GameObject(path, false);
				go.placeholder = true;
				blank = go;
			}
			else
				blank = (Object)Activator.CreateInstance(type, true);
			blank.name = path;
			return blank;
		}
	}
}
