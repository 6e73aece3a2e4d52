// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip: a current clip and a queue, timed by Time.time.
using System.Collections;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	[System.Serializable]
	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		public float length;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		AnimationState[] states = new AnimationState[0];
		int current = -1;
		int[] queue = new int[0];
		float syncedAt;

		public AnimationState this[string name]
		{
			get { int i = IndexOf(name); return i < 0 ? null : states[i]; }
		}

		public bool isPlaying { get { Sync(); return current >= 0; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState[] a = new AnimationState[states.Length + 1];
			states.CopyTo(a, 0);
			a[states.Length] = new AnimationState { name = newName, length = clip.length };
			states = a;
		}

		public bool IsPlaying(string name)
		{
			Sync();
			return current >= 0 && states[current].name == name;
		}

		public void Play(string name)
		{
			queue = new int[0];
			PlayQueued(name, QueueMode.PlayNow);
		}

		public void PlayQueued(string name) { PlayQueued(name, QueueMode.CompleteOthers); }

		public void PlayQueued(string name, QueueMode mode)
		{
			int i = IndexOf(name);
			if (i < 0) return;
			Sync();
			if (mode == QueueMode.PlayNow || current < 0) Begin(i, 0f);
			else
			{
				int[] q = new int[queue.Length + 1];
				queue.CopyTo(q, 0);
				q[queue.Length] = i;
				queue = q;
			}
		}

		public IEnumerator GetEnumerator()
		{
			Sync();
			return states.GetEnumerator();
		}

		int IndexOf(string name)
		{
			for (int i = 0; i < states.Length; i++)
				if (states[i].name == name) return i;
			return -1;
		}

		void Begin(int i, float time)
		{
			current = i;
			states[i].time = time;
		}

		/// <summary>
		/// Time advances only when a member calls this, not every frame as in Unity. There is no
		/// wrapMode, so every state stops at its length, including clips that would loop in Unity.
		/// </summary>
		void Sync()
		{
			float dt = Time.time - syncedAt;
			syncedAt = Time.time;
			if (current < 0) return;
			AnimationState s = states[current];
			s.time += dt * s.speed;
			while (s.time >= s.length)
			{
				float over = (s.time - s.length) / (s.speed > 0f ? s.speed : 1f);
				if (queue.Length == 0) { current = -1; return; }
				int next = queue[0];
				int[] q = new int[queue.Length - 1];
				System.Array.Copy(queue, 1, q, 0, q.Length);
				queue = q;
				Begin(next, over * states[next].speed);
				s = states[next];
			}
		}
	}
}
