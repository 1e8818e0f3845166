// Stand-in for Unity's engine (plain, not Unity rebuilt): Resources, registered prefabs, files of the Resources folder, placeholder art.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A registered prefab (or its component of that type), a TextAsset from the Resources folder,
		/// a blank placeholder for Sprite/Texture types; null when nothing fits.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = EngineHost.Prefab(path);
			if (prefab != null)
			{
				if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
				if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return prefab.GetComponent(systemTypeInstance);
			}
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
				if (Directory.Exists(dir))
					foreach (string file in Directory.GetFiles(dir))
						if (Path.GetFileNameWithoutExtension(file) == name)
						{
							TextAsset text = new TextAsset(File.ReadAllBytes(file));
							text.name = name;
							return text;
						}
			}
			if (typeof(Sprite).IsAssignableFrom(systemTypeInstance) || typeof(Texture).IsAssignableFrom(systemTypeInstance))
			{
				Object art = (Object)Activator.CreateInstance(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance);
				art.name = name;
				return art;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
