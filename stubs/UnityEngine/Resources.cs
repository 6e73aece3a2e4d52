// Stand-in for UnityEngine.Resources: assets the host registered, else text files as TextAssets.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (Engine.resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			string file = Path.Combine(Engine.resourcesFolder ?? "", path + ".txt");
			// Only .txt files load as TextAssets; Unity also accepts extensions like .json.
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file)) return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}
	}
}
