// Stand-in for UnityEngine.AudioSource and AudioClip: sounds show as lines in the output.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying;

		public void Play()
		{
			if (clip == null) return;
			System.Console.WriteLine("Play " + clip.name);
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) System.Console.WriteLine("PlayOneShot " + oneShot.name);
		}

		public void Stop() { isPlaying = false; }
	}
}
