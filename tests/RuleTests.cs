/*
 * Builds single situations inside a started run and checks the player's status, score, stock and
 * printed analytics lines after the next frame. Situations are pieces of a chosen GroundScript
 * status placed on the player, or the player dropped below the camera. StartRun turns the map off
 * so only the arranged pieces touch the player. The map test instead drives MapControlScript frame
 * by frame and destroys each new chunk to read its name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules beneath play: GroundScript's statuses by the player's state, the thruster's revival, the parachute count,
// the booster's distance, MapControlScript's chunk choice and PlayerData's best distance.
public class RuleTests
{
	static PlayerControllerScript p { get { return PlayerControllerScript.action; } }
	static int score { get { return GameProjectorScript.action.score; } set { GameProjectorScript.action.score = value; } }

	// A run under way with the map chunks out of the way, so only the arranged pieces touch the player.
	static void StartRun()
	{
		Host.ToPlay();
		Host.TapToStart();
		MapControlScript.action.gameObject.SetActive(false);
	}

	// A piece of the given status placed on the player; the next frame's trigger pass hands it to the player.
	static void Touch(GroundScript.Status status, float jumpForce = 25)
	{
		GameObject go = new GameObject("Piece");
		go.AddComponent<BoxCollider>().isTrigger = true;
		GroundScript ground = go.AddComponent<GroundScript>();
		ground.status = status;
		ground.jumpForce = jumpForce;
		go.transform.position = p.transform.position;
		Engine.Step();
	}

	static void Fall()
	{
		// ScreenToWorldPoint of the screen's corner gives the bottom edge in world y; 5 below it
		// counts as a fall on the next frame.
		p.transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(Vector3.zero).y - 5, 0);
		Engine.Step();
	}

	[Fact]
	public void BarrierMagnetAndBoosterProtectFromHazards()
	{
		StartRun();
		// The blowup piece gives the barrier: status blow for 3 s and a UseExtra line in the log.
		Touch(GroundScript.Status.blowup);
		Assert.Equal(PlayerControllerScript.Status.blow, p.currentStatus);
		Assert.Equal(3f, p.delayBlowUp);
		Assert.Contains("UseExtra:(Ice Barrier)", Host.Printed);
		score = 20;
		// Under the barrier, neither a ufo nor an obstacle kills, and the score stays at 20.
		Touch(GroundScript.Status.ufo);
		Touch(GroundScript.Status.obstacle);
		Assert.False(p.die);
		Assert.Equal(20, score);

		// The magnet replaces the barrier: status back to normal, with the magnet extra for 3 s.
		Touch(GroundScript.Status.magnet);
		Assert.Equal(PlayerControllerScript.Status.normal, p.currentStatus);
		Assert.Equal(PlayerControllerScript.Extra.magnet, p.currentExtras);
		Assert.Equal(3f, p.delayMagnet);
		Assert.Contains("UseExtra:(Ice Vaccum)", Host.Printed);
		// An obstacle under the magnet does not kill but uses the magnet up and hides its prefab.
		Touch(GroundScript.Status.obstacle);
		Assert.False(p.die);
		Assert.Equal(PlayerControllerScript.Extra.normal, p.currentExtras);
		Assert.False(p.MagetPrefab.gameObject.activeSelf);

		p.boost = true;
		// Under the booster, an obstacle with jump force 45 does not kill and adds 4 (20 → 24),
		// the same gain as the item with 45 in the next test.
		Touch(GroundScript.Status.obstacle, 45);
		Assert.False(p.die);
		Assert.Equal(24, score);
	}

	[Fact]
	public void ItemsAndHazardsWithoutProtection()
	{
		StartRun();
		score = 100;
		p.isParachuting = true;
		// An item with jump force 45 adds 4 (100 → 104) and ends the parachute.
		Touch(GroundScript.Status.item, 45);
		Assert.Equal(104, score);
		Assert.False(p.isParachuting);

		Touch(GroundScript.Status.ufo);
		// Unprotected, a ufo takes between 10 and 49 off the score without killing.
		Assert.InRange(score, 104 - 49, 104 - 10);
		Assert.False(p.die);
		p.isParachuting = true;
		// While parachuting, a ufo only ends the parachute.
		Touch(GroundScript.Status.ufo);
		Assert.False(p.isParachuting);
		Assert.False(p.die);

		p.isParachuting = true;
		// An obstacle kills even while parachuting, marks the player as hit and ends the
		// parachute.
		Touch(GroundScript.Status.obstacle);
		Assert.True(p.die && p.behit);
		Assert.False(p.isParachuting);

		p.die = p.behit = false;
		score = 5;
		// With only 5 left, the ufo's loss takes the score to 0, where it stays, and the player
		// dies.
		Touch(GroundScript.Status.ufo);
		Assert.Equal(0, score);
		Assert.True(p.die && p.behit);
	}

	[Fact]
	public void ThrusterRevivesOnce()
	{
		StartRun();
		// With the thruster armed and one in stock, the fall below the screen does not kill.
		p.used_thruster = true;
		PlayerData.action.all_thruster = 1;
		Fall();
		Assert.False(p.die);
		Host.Run(0.5f);
		// 0.5 s later the thruster is on, the armed flag is cleared, the use is logged and the
		// stock pref reaches 0.
		Assert.True(p.thruster);
		Assert.False(p.used_thruster);
		Assert.Contains("UseExtra:(Thruster)", Host.Printed);
		Assert.Equal(0, PlayerPrefs.GetInt("all_thruster"));

		Host.Run(3);
		// Three seconds on, nothing is armed, so the same fall kills, and the results show within
		// 0.5 s.
		Fall();
		Assert.True(p.die);
		Host.Run(0.5f);
		Assert.True(GUIResultScript.action.show);
	}

	[Fact]
	public void ParachuteCountSpentUntilTheLastOne()
	{
		StartRun();
		p.used_para = true;
		// Each row is the count set before the frame, the count expected after it and 1 if the
		// parachute must be open; e.g. 2 → 1 with the parachute opened.
		int[][] cases = { new[] { 2, 1, 1 }, new[] { 1, 2001, 1 }, new[] { 2001, 2001, 0 }, new[] { 0, 0, 1 }, new[] { -2, 0, 1 } };
		foreach (int[] c in cases) {
			p.parachuteCount = c[0];
			p.isParachuting = false;
			// Each pass resets the conditions the opening needs: parachute armed, not yet open,
			// falling at -13.
			p.booScreenPosY = true;
			p.moveDirection.y = -13;
			Engine.Step();
			Assert.Equal(c[1], p.parachuteCount);
			Assert.Equal(c[2] == 1, p.isParachuting);
		}
	}

	[Fact]
	public void BoosterEndsAtItsDistance()
	{
		StartRun();
		int start = p.distance;
		p.boost = true;
		// The booster must stay on exactly while the distance gained since StartBooster is under
		// 10; the loop gives it at most 50 frames.
		p.StartBooster(10);
		for (int i = 0; i < 50 && p.boost; i++) {
			Engine.Step();
			Assert.Equal(p.distance - start < 10, p.boost);
		}
		Assert.False(p.boost);
		// When it ends, the first booster effect is hidden too.
		Assert.False(p.BoosterEffect[0].gameObject.activeSelf);
	}

	[Fact]
	public void MapChoosesGroupsByZoneAndAvoidsRecentChunks()
	{
		Host.ToPlay();
		MapControlScript map = MapControlScript.action;
		// Removes the starting chunks so each later frame's new chunk is the last child of
		// MapGroup.
		foreach (Transform chunk in map.MapGroup)
			Object.Destroy(chunk.gameObject);
		// Expected groups by distance: A alone below 40, B from 40, C from 80, at 200 D replaces
		// A, at 300 E replaces B, and at 400 all five can come.
		var bands = new Dictionary<int, string> { { 39, "A" }, { 40, "AB" }, { 80, "ABC" }, { 199, "ABC" }, { 200, "BCD" }, { 300, "CDE" }, { 400, "ABCDE" } };
		int spawned = map.MaximumMapCount;
		foreach (var band in bands) {
			p.distance = band.Key;
			HashSet<char> groups = new HashSet<char>();
			for (int i = 0; i < 60; i++) {
				// Copies the ring of recent chunk numbers before the frame, because the spawn
				// writes into map.indx.
				int[] ring = (int[])map.indx.Clone();
				// One fewer counted chunk lets the map spawn exactly one chunk on the next frame,
				// which the test then destroys.
				map.mapCount--;
				Engine.Step();
				Transform chunk = map.MapGroup.Cast<Transform>().Last();
				Object.Destroy(chunk.gameObject);
				// Names start like "GroupA0": the first six characters must equal difficulty's
				// name, index 5 is the group letter and index 7 is read as a one-digit chunk
				// number.
				int number = chunk.name[7] - '0';
				// The new chunk's number must not be among the recent ones held in the ring.
				Assert.DoesNotContain(number, ring);
				// The number must go into the next ring slot: spawned starts at MaximumMapCount
				// and wraps by the ring length, so the ring is filled round and round in spawn
				// order.
				Assert.Equal(number, map.indx[spawned++ % ring.Length]);
				Assert.Equal(map.difficulty.ToString(), chunk.name.Substring(0, 6));
				groups.Add(chunk.name[5]);
			}
			// 60 spawns per band are relied on to show every allowed group; the sorted letters
			// must match exactly.
			Assert.Equal(band.Value, new string(groups.OrderBy(g => g).ToArray()));
		}
	}

	[Fact]
	public void PlayerDataKeepsTheLargerDistance()
	{
		Host.ToPlay();
		// Stock and best distance set before the start are read in by the run: items show 3, 0 and
		// 2, and 95 reaches GUIControllerScript.
		PlayerPrefs.SetInt("all_parachute", 3);
		PlayerPrefs.SetInt("all_thruster", 2);
		PlayerPrefs.SetFloat("maxDistance", 95);
		Host.TapToStart();
		Assert.Equal(new[] { 3, 0, 2 }, FlappyShopScript.action.items.Select(i => i.amount));
		Assert.Equal(95f, GUIControllerScript.action.maxDistance);
		Assert.Equal(95f, PlayerPrefs.GetFloat("maxDistance"));

		// No thruster is armed, so the fall kills, and within 0.5 s the larger distance, 120,
		// replaces 95 in the prefs.
		p.used_thruster = false;
		p.distance = 120;
		Fall();
		Host.Run(0.5f);
		Assert.Equal(120f, PlayerPrefs.GetFloat("maxDistance"));
	}
}
