// Stand-in for UnityEngine.Application, RuntimePlatform and NetworkReachability.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Fixed values here, where Unity reports the real platform, network state and per-app data
		/// folder.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) { Engine.QueueLoad(index, false); }
		public static void LoadLevel(string name) { Engine.QueueLoad(Engine.SceneIndex(name), false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(Engine.SceneIndex(name), true); }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.Broadcast("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}
}
