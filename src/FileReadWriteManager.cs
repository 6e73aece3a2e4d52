// Text file helper (files under persistentDataPath, Resources as fallback).
using UnityEngine;
using System.IO;

public class FileReadWriteManager
{
	/// <summary>
	/// Prefers a saved copy at persistentDataPath/name.txt. Otherwise it loads the Resources asset
	/// name, given without an extension, as a TextAsset, and returns null when neither exists.
	/// </summary>
	public string ReadTextFile (string name)
	{
		string path = Path.Combine (Application.persistentDataPath, name + ".txt");
		if (File.Exists (path)) {
			return File.ReadAllText (path);
		}
		TextAsset asset = Resources.Load (name) as TextAsset;
		if (asset == null) {
			return null;
		}
		return asset.text;
	}

	public void WriteTextFile (string name, string text)
	{
		// Creates the folder first. WriteAllText then replaces any earlier file, and ReadTextFile
		// prefers that file from then on.
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllText (Path.Combine (Application.persistentDataPath, name + ".txt"), text);
	}
}
