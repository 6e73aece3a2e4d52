/*
 * Boots the Demo scene on a fresh data folder and changes Heart.instance through its Spend and Add
 * buttons or direct calls. It then quits, backdates HeartSaveTime (UtcNow ticks) and boots again
 * on the same folder to see what the time away credits.
 */
using System;
using UnityEngine;
using Xunit;

// Hearts (battery) through the Demo scene: HeartController with a 10 s regen, up to 3 bonus hearts.
public class HeartTests
{
	static void Click(string button)
	{
		Host.Click(button);
		Engine.Step();
	}

	[Fact]
	public void SpendRefillBonusAndRestoreAfterRestart()
	{
		string data = Host.NewData();
		Host.Boot("Demo", data);
		Engine.Step();
		// A fresh folder starts with the full five hearts.
		Assert.Equal(5, Heart.instance.hearth);
		Click("Spend");
		Click("Spend");
		Assert.Equal(3, Heart.instance.hearth);
		Assert.True(Host.Shows("Hearth : 3 Bonus : 0"));

		// 9.5 s of running is enough for one heart to come back: 3 → 4.
		Host.Run(9.5f);
		Assert.Equal(4, Heart.instance.hearth);
		// The first Add fills the fifth heart; the second, with normal hearts full, becomes bonus
		// heart 1.
		Click("Add");
		Click("Add");
		Assert.Equal(5, Heart.instance.hearth);
		Assert.Equal(1, Heart.instance.bonusHearth);

		// The spend takes a normal heart (5 → 4) and leaves the bonus, which the restart must
		// keep.
		Click("Spend");
		Engine.Quit();
		// 25 s away is more than the one 10 s regen that the single missing heart needs, so the
		// reboot shows 5 again.
		PlayerPrefs.SetString("HeartSaveTime", DateTime.UtcNow.AddSeconds(-25).Ticks.ToString());
		PlayerPrefs.Save();
		Host.Boot("Demo", data);
		Assert.Equal(5, Heart.instance.hearth);
		Assert.Equal(1, Heart.instance.bonusHearth);
	}

	[Fact]
	public void BonusIsCappedSpentAfterNormalHeartsAndRestoreCreditsWholeRegens()
	{
		string data = Host.NewData();
		Host.Boot("Demo", data);
		// Adding 5 to full hearts sends them all to the bonus, where only 3 stay.
		Heart.instance.AddHearth(5);
		Assert.Equal(3, Heart.instance.bonusHearth);
		// Six spends empty the five normal hearts first and then take one bonus heart: 3 → 2.
		Heart.instance.SpendHearth(6);
		Assert.Equal(0, Heart.instance.hearth);
		Assert.Equal(2, Heart.instance.bonusHearth);
		Host.Run(3);
		// 3 s into the 10 s regen leaves 7 s, compared after rounding to one decimal.
		Assert.Equal(7f, Heart.instance.GetRegenTime(), 1);

		Engine.Quit();
		// The 3 s already run plus 22 s away make 25 s: two whole regens (0 → 2) and 5 s into the
		// third, so 5 s remain.
		PlayerPrefs.SetString("HeartSaveTime", DateTime.UtcNow.AddSeconds(-22).Ticks.ToString());
		PlayerPrefs.Save();
		Host.Boot("Demo", data);
		Assert.Equal(2, Heart.instance.hearth);
		Assert.Equal(5f, Heart.instance.GetRegenTime(), 0);
	}
}
