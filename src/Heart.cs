// Lives (battery) keeper: hearts, bonus hearts and their regeneration.
using UnityEngine;

public class Heart
{
	/// <summary>
	/// Created on first access and shared by every caller; the state lives only here and in
	/// PlayerPrefs.
	/// </summary>
	private static Heart _instance;

	public static Heart instance {
		get {
			if (_instance == null) {
				_instance = new Heart ();
			}
			return _instance;
		}
	}

	public int max_heart = 5;
	public int hearth;
	public bool allowBonusHeart;
	public int bonusHearth;
	public int maxBonusHearth;
	public int regen_time = 1200;

	/// <summary>
	/// Time.time at which the next heart is due; it only matters while hearth is below max_heart.
	/// </summary>
	private float regenEnd;

	/// <summary>
	/// Must run before the other methods rely on regenEnd. With no saved time it starts full;
	/// otherwise it credits offline time. Example: regen_time 1200, left 300 and 2000 s elapsed
	/// leave 1700 after the first heart, so it adds 1 + 1700/1200 = 2 hearts and sets left to 1200
	/// - 500 = 700.
	/// </summary>
	public void RestoreHeart ()
	{
		string savedTime = PlayerPrefs.GetString ("HeartSaveTime");
		if (savedTime == "") {
			hearth = max_heart;
			bonusHearth = 0;
			regenEnd = Time.time + regen_time;
			Save ();
			return;
		}
		hearth = PlayerPrefs.GetInt ("HeartCount");
		bonusHearth = PlayerPrefs.GetInt ("HeartBonus");
		float left = PlayerPrefs.GetFloat ("HeartRegenLeft");
		if (hearth < max_heart) {
			// The saved time is UTC ticks stored as text, as written by SaveHeartRegenTime.
			float elapsed = (float)(System.DateTime.UtcNow - new System.DateTime (long.Parse (savedTime), System.DateTimeKind.Utc)).TotalSeconds;
			if (elapsed >= left) {
				elapsed -= left;
				hearth += 1 + (int)(elapsed / regen_time);
				left = regen_time - elapsed % regen_time;
			} else {
				left -= elapsed;
			}
			// Caps at max_heart and resets the timer to a full period; bonus hearts are never
			// regenerated.
			if (hearth >= max_heart) {
				hearth = max_heart;
				left = regen_time;
			}
		}
		regenEnd = Time.time + left;
		Save ();
	}

	/// <summary>
	/// Nothing here adds a heart when this reaches 0; only RestoreHeart or RefillHearth does.
	/// </summary>
	public float GetRegenTime ()
	{
		if (hearth >= max_heart) {
			return 0;
		}
		float left = regenEnd - Time.time;
		return left > 0 ? left : 0;
	}

	/// <summary>
	/// Adds one heart and restarts a full period; unlike AddHearth, it does not check max_heart.
	/// </summary>
	public void RefillHearth ()
	{
		hearth++;
		regenEnd = Time.time + regen_time;
		Save ();
	}

	/// <summary>
	/// Spends regular hearts first, then bonus hearts, and ignores a count beyond both. Leaving a
	/// full bar starts the timer, since the timer does not run at the cap.
	/// </summary>
	public void SpendHearth (int count)
	{
		for (int i = 0; i < count; i++) {
			if (hearth > 0) {
				if (hearth >= max_heart) {
					regenEnd = Time.time + regen_time;
				}
				hearth--;
			} else if (bonusHearth > 0) {
				bonusHearth--;
			}
		}
		Save ();
	}

	/// <summary>
	/// Fills regular hearts to max_heart, then bonus hearts to maxBonusHearth but only when
	/// allowBonusHeart is set; any remaining count is dropped and the timer is untouched.
	/// </summary>
	public void AddHearth (int count)
	{
		for (int i = 0; i < count; i++) {
			if (hearth < max_heart) {
				hearth++;
			} else if (allowBonusHeart && bonusHearth < maxBonusHearth) {
				bonusHearth++;
			}
		}
		Save ();
	}

	/// <summary>
	/// A timer that has already run out is stored as 0, so the next RestoreHeart credits that heart
	/// at once.
	/// </summary>
	public void SaveHeartRegenTime ()
	{
		PlayerPrefs.SetInt ("HeartCount", hearth);
		PlayerPrefs.SetInt ("HeartBonus", bonusHearth);
		PlayerPrefs.SetFloat ("HeartRegenLeft", hearth < max_heart ? GetRegenTime () : regen_time);
		PlayerPrefs.SetString ("HeartSaveTime", System.DateTime.UtcNow.Ticks.ToString ());
	}

	void Save ()
	{
		SaveHeartRegenTime ();
		PlayerPrefs.Save ();
	}
}
