// Stand-in for UnityEngine.ParticleSystem: a looping emitter whose particle count follows the clock.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public float startLifetime = 5f;
		public bool isPlaying;
		float emittingSince;

		public int particleCount
		{
			get { return isPlaying ? (int)(System.Math.Min(Time.time - emittingSince, startLifetime) * emissionRate) : 0; }
		}

		public void Play()
		{
			if (isPlaying) return;
			isPlaying = true;
			emittingSince = Time.time;
		}

		public void Clear() { emittingSince = Time.time; }
	}
}
