/*
 * Reaches the Menu through the Loading scene, then calls GameAnalytic.action.EndSession with
 * chosen coin and height values and reads the labels back from the newest EndSession event held by
 * Analytic's main instance. Play time runs from StartPlayTime to EndSession while Host.Run moves
 * the clock, so every duration check must call StartPlayTime before the stretch it measures.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// GameAnalytic's session report through Analytic to the Countly instances set up by Loading.
public class AnalyticTests
{
	static Dictionary<string, string> EndSession(int coin, int height)
	{
		GameAnalytic.action.EndSession(coin, height);
		// Last picks the newest EndSession, so each call reads the report it just caused; it
		// throws if no EndSession was recorded at all.
		return Analytic.instance.mainInstance.events.Last(e => e.Key == "EndSession").Segmentation;
	}

	static void ToMenu()
	{
		Host.Boot("Loading");
		Host.Run(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CoinHeightAndDurationBucketsAtTheirEdges()
	{
		ToMenu();
		// Pairs of coin count and expected label, taken at bucket edges: 10 is the top of "1 -
		// 10", 11 opens "11 - 20", and 0 has a label of its own.
		string[][] coins = { new[] { "0", "0" }, new[] { "10", "1 - 10" }, new[] { "11", "11 - 20" }, new[] { "50", "21 - 50" }, new[] { "100", "51 - 100" }, new[] { "101", "101 - 150" } };
		foreach (string[] c in coins)
			Assert.Equal(c[1], EndSession(int.Parse(c[0]), 0)["roundedCoin"]);
		// Heights fall in 200-wide buckets: 200 stays in "0 - 200", 201 opens the next, and 3001
		// passes the last bucket into the open-ended label, which starts with a space.
		string[][] heights = { new[] { "200", "0 - 200" }, new[] { "201", "201 - 400" }, new[] { "3000", "2801 - 3000" }, new[] { "3001", " > 3001" } };
		foreach (string[] h in heights)
			Assert.Equal(h[1], EndSession(0, int.Parse(h[0]))["roundedHeight"]);

		GameAnalytic.action.StartPlayTime();
		// 60.1 s is reported as 60 whole seconds, the top of "31 - 60"; the 120.1 s run below
		// likewise lands at the top of "61 - 120".
		Host.Run(60.1f);
		Assert.Equal("31 - 60", EndSession(0, 0)["roundedDuration"]);
		GameAnalytic.action.StartPlayTime();
		Host.Run(120.1f);
		Assert.Equal("61 - 120", EndSession(0, 0)["roundedDuration"]);
	}

	[Fact]
	public void EachSessionReportsItsOwnDuration()
	{
		ToMenu();
		GameAnalytic.action.StartPlayTime();
		Host.Run(3.1f);
		Assert.Equal("3", EndSession(5, 5)["duration"]);
		// Two seconds pass with no StartPlayTime, yet the next session still reports 3, so timing
		// restarts at StartPlayTime and not at the previous EndSession.
		Host.Run(2);
		GameAnalytic.action.StartPlayTime();
		Host.Run(3.1f);
		Assert.Equal("3", EndSession(5, 5)["duration"]);
		// A run left through the pause menu's exit ends with no EndSession; the next start counts afresh.
		GameAnalytic.action.StartPlayTime();
		Host.Run(2);
		GameAnalytic.action.StartPlayTime();
		Host.Run(3.1f);
		Assert.Equal("3", EndSession(5, 5)["duration"]);
	}
}
