// GUI base class that gives its buttons a pulse when pressed.
using UnityEngine;
using System.Collections.Generic;

public class MonoWithGUIButtonScale : MonoBehaviour {
	/// <summary>
	/// Slot of the next button in the current GUI pass. It must be set back to 0 before each pass,
	/// since GetScalableRect only ever increments it.
	/// </summary>
	protected int easingIndex;

	private List<Rect> cachedRects = new List<Rect>();
	private List<float> pulseStart = new List<float>();
	private int lastIndex;

	private const float pulseTime = 0.3f;
	private const float pulseScale = 0.1f;

	/// <summary>
	/// Pads both lists up to the current slot; a start of -0.3 s means a new button begins
	/// unscaled. Call this before GetScalableRect for the same button.
	/// </summary>
	protected void CacheRect(Rect r) {
		while (cachedRects.Count <= easingIndex) {
			cachedRects.Add(new Rect());
			pulseStart.Add(-pulseTime);
		}
		cachedRects[easingIndex] = r;
	}

	/// <summary>
	/// Reads the slot CacheRect filled and moves on to the next slot. It scales around the centre
	/// by 1 + 0.1·sin(πt) over 0.3 s of unscaled time: at t = 0.5 a 100×40 rect becomes 110×44,
	/// shifted by -5 and -2.
	/// </summary>
	protected Rect GetScalableRect() {
		lastIndex = easingIndex;
		easingIndex++;
		Rect r = cachedRects[lastIndex];
		float t = (Time.realtimeSinceStartup - pulseStart[lastIndex]) / pulseTime;
		float scale = t < 1f ? 1f + pulseScale * (float)System.Math.Sin(t * System.Math.PI) : 1f;
		float w = r.width * scale;
		float h = r.height * scale;
		return new Rect(r.x + (r.width - w) / 2f, r.y + (r.height - h) / 2f, w, h);
	}

	/// <summary>
	/// Starts the pulse for the button most recently returned by GetScalableRect, so call it right
	/// after that button reports a press.
	/// </summary>
	protected void DoScalingEffect() {
		pulseStart[lastIndex] = Time.realtimeSinceStartup;
	}
}
