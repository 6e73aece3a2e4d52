// Stand-in for UnityEngine.Time: the simulated clock, one frame = 0.02 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}
}
