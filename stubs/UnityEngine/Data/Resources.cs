// Stand-in for the Unity engine: Resources, read from src/Resources copied beside the build, and TextAsset.
// A ScriptableObject comes from "<path>.json", a TextAsset from "<path>.txt"; clips, sprites and textures are
// blank placeholders named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }

		internal TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly Dictionary<Object, string> paths = new Dictionary<Object, string>(ReferenceEqualityComparer.Instance);

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue((path, systemTypeInstance), out var cached))
			{
				return cached;
			}
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset;
			if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
			{
				if (!File.Exists(file + ".json"))
				{
					return null;
				}
				asset = ScriptableObject.CreateInstance(systemTypeInstance);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
			}
			else if (systemTypeInstance == typeof(TextAsset))
			{
				if (!File.Exists(file + ".txt"))
				{
					return null;
				}
				asset = new TextAsset(File.ReadAllText(file + ".txt"));
			}
			else
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance);
			}
			asset.name = Path.GetFileName(path);
			loaded[(path, systemTypeInstance)] = asset;
			paths[asset] = path;
			return asset;
		}

		internal static string PathOf(Object asset) => paths.TryGetValue(asset, out var path) ? path : null;
	}
}
