// Stand-in for Unity's coroutine scheduler, Coroutine, YieldInstruction and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int yieldFrame;
		internal double resumeAt;
		internal WWW www;
	}

	static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.asset)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running)
				if (c.owner == owner && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Engine.LogException(e);
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			// Only WaitForSeconds and WWW are waited on. Any other yielded value, including a
			// Coroutine or IEnumerator, resumes on the next frame, whereas Unity waits for a
			// yielded coroutine to finish.
			WaitForSeconds w = y as WaitForSeconds;
			c.yieldFrame = Engine.frameCount;
			c.resumeAt = w == null ? 0 : Engine.time + w.seconds;
			c.www = y as WWW;
		}

		internal static void Resume()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Engine.frameCount > c.yieldFrame && Engine.time + 1e-6 >= c.resumeAt && (c.www == null || c.www.isDone)) Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Clear() { running.Clear(); }
	}
}
