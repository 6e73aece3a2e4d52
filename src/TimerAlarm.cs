// Helper that runs an action after a delay.
using UnityEngine;
using System.Collections;

public class TimerAlarm : MonoBehaviour {

	/// <summary>
	/// Runs the action once on a new object that survives scene loads, then destroys that object.
	/// The wait uses scaled time, so a timeScale of 0 holds it back.
	/// </summary>
	public static void LazyTimer(float seconds, System.Action action) {
		GameObject go = new GameObject("TimerAlarm");
		DontDestroyOnLoad(go);
		TimerAlarm alarm = go.AddComponent<TimerAlarm>();
		alarm.StartCoroutine(alarm.Run(seconds, action));
	}

	IEnumerator Run(float seconds, System.Action action) {
		yield return new WaitForSeconds(seconds);
		action();
		Destroy(gameObject);
	}
}
