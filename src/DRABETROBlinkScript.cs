// Script that blinks a warning sign.
using UnityEngine;
using System.Collections;

public class DRABETROBlinkScript : MonoBehaviour {
	private const float delay = 0.1f;

	/// <summary>
	/// Flips the renderer's visibility every 0.1 s with no exit, so it runs until the coroutine is
	/// stopped or the object is deactivated.
	/// </summary>
	IEnumerator Blink() {
		while (true) {
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(delay);
		}
	}

	public void StartColorAnim() {
		StartCoroutine(Blink());
	}
}
