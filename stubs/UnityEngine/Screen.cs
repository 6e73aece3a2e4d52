// Stand-in for UnityEngine.Screen and SleepTimeout: a 480x800 portrait screen the host can resize.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
