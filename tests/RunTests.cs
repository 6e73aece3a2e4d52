/*
 * Plays whole runs in PlayScene through Host and Engine, with real taps, drags and tilts and
 * frames stepped or run for set times. Put turns one of the map's own ice items into a hazard or
 * power-up on the player. Outcomes are read from the scripts' action singletons, PlayerPrefs, what
 * Host shows on screen and the sound and analytics lines in the log, which Count tallies. Three
 * tests also check that a fade or dimming quad keeps the same texture object across frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A run in PlayScene: its start, play, map, hazards, pause, results, the empty battery and the effects.
public class RunTests
{
	static PlayerControllerScript P { get { return PlayerControllerScript.action; } }

	/// <summary>
	/// Splitting on the whole line text gives one more piece than there are matches: two matches
	/// give three pieces and a count of 2, none gives 0.
	/// </summary>
	static int Count(string line) { return Host.Printed.Split(line).Length - 1; }

	// Turns a piece of ice of the map into the given kind and puts it on the player, who touches it next frame.
	static void Put(GroundScript.Status status)
	{
		// Takes the first piece still of status item; First throws when none is left, so Put needs
		// the map's ice in play.
		GroundScript piece = Engine.Components<GroundScript>().First(g => g.status == GroundScript.Status.item);
		piece.status = status;
		piece.transform.position = P.transform.position;
		Engine.Step();
	}

	[Fact]
	public void StartSpendsHeartArmsStockAndAppliesRemoteSettings()
	{
		Host.ToPlay();
		// These values are spoiled before the start, so the asserts after it prove the remote
		// settings overwrote them with 2500, 10000 and "Owlie".
		FlappyShopScript.action.items[2].prise = 1;
		CharacterSelectionScript.action.prices[2] = 1;
		CharacterSelectionScript.action.displayText[2] = "";
		// Stock set before the start: the run arms parachute, thruster and booster, takes one
		// parachute (2 → 1) and uses the booster (1 → 0).
		PlayerPrefs.SetInt("all_parachute", 2);
		PlayerPrefs.SetInt("all_thruster", 1);
		PlayerPrefs.SetInt("all_booster", 1);
		// The tap in TapToStart comes second, while the control choice shows: it starts nothing more.
		Engine.Click(240, 700);
		Host.TapToStart();
		MapLevel level = GameProjectorScript.action.maplevel;
		Assert.Equal(new[] { 200, 2000 }, new[] { level.ZoneA, level.ZoneF });
		Assert.Equal(2500, FlappyShopScript.action.items[2].prise);
		Assert.Equal(10000, CharacterSelectionScript.action.prices[2]);
		Assert.Equal("Owlie", CharacterSelectionScript.action.displayText[2]);
		Assert.True(GameProjectorScript.action.start);
		// Starting spends a heart (5 → 4) and prints "Heart spend!".
		Assert.Equal(4, Heart.instance.hearth);
		// The fade quad's texture is made once, not each OnGUI.
		GUIStyle box = GameProjectorScript.action.startSkin.box;
		Texture2D quad = box.normal.background;
		Engine.Step();
		Assert.Same(quad, box.normal.background);
		Assert.Contains("Heart spend!", Host.Printed);
		Assert.True(P.used_para && P.used_thruster && P.boost);
		Assert.Equal(1, PlayerPrefs.GetInt("all_parachute"));
		Assert.Equal(0, PlayerPrefs.GetInt("all_booster"));
		Assert.True(P.BoosterPrefab.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerBouncesOnIceSteersAndDiesBelowScreen()
	{
		Host.ToPlay();
		Host.TapToStart();
		Host.Run(1.3f);
		// The start jump alone tops out near y 22: higher needs bounces on the ice.
		Assert.True(P.distance > 22, "distance " + P.distance);
		Assert.True(GameProjectorScript.action.score > 0);
		// During the run the MenuLogo sits above the screen, and a tap at the top does not open
		// the menu.
		Assert.True(Host.Find("MenuLogo").rect.yMax <= 0);
		Engine.Click(240, 30);
		Engine.Step();
		Assert.False(MenuGUIScript.action.open);

		float x = P.transform.position.x;
		// Tilting right for 0.2 s moves the player more than 2 units right.
		Engine.Tilt(1);
		Host.Run(0.2f);
		Engine.Tilt(0);
		Engine.Step();
		Assert.True(P.transform.position.x > x + 2);

		x = P.transform.position.x;
		// controlMode 0 is touch; dragging from x 240 to x 40 for 0.3 s moves the player more than
		// 2 units left.
		P.controlMode = 0;
		Engine.MouseDown(240, 400);
		Engine.Step();
		Engine.MouseMove(40, 400);
		Host.Run(0.3f);
		Engine.MouseUp();
		Assert.True(P.transform.position.x < x - 2);

		// A vacuum that runs out 0.3 s after the fall leaves the results to come.
		GameProjectorScript.action.magnetDelay = 1;
		Put(GroundScript.Status.magnet);
		// After 0.7 s of the 1 s vacuum, the fall comes with 0.3 s left.
		Host.Run(0.7f);
		P.transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(Vector3.zero).y - 3, 0);
		Engine.Step();
		Assert.True(P.die);
		// 0.8 s after the death the results show, with playAgainBtn at y 530.
		Host.Run(0.8f);
		Assert.True(GUIResultScript.action.show);
		Assert.Equal(530, Host.Find("playAgainBtn").rect.y);
	}

	[Fact]
	public void MapSpawnsChunksOfTheZoneAndDropsThoseBelow()
	{
		Host.ToPlay();
		Transform[] chunks = MapControlScript.action.MapGroup.Cast<Transform>().ToArray();
		// Before the start the map holds five chunks, all of group A.
		Assert.Equal(5, chunks.Length);
		Assert.All(chunks, c => Assert.StartsWith("GroupA0", c.name));
		Host.TapToStart();
		MapLevel level = GameProjectorScript.action.maplevel;
		// Zones lowered at once, with ZoneC left unchanged, so after 2.2 s new chunks come only
		// from groups B, C and D.
		level.ZoneA = 5;
		level.ZoneB = 10;
		level.ZoneD = 15;
		level.ZoneE = 1000;
		Host.Run(2.2f);
		// The first chunk has been dropped from below, while mapCount is back at 5 and more than 5
		// have been counted.
		Assert.True(chunks[0] == null);
		Assert.Equal(5, MapControlScript.action.mapCount);
		Assert.True(MapControlScript.action.counter > 5);
		Transform[] added = MapControlScript.action.MapGroup.Cast<Transform>().Where(c => c.position.y >= 100).ToArray();
		Assert.NotEmpty(added);
		Assert.All(added, c => Assert.Matches("^Group[BCD]0", c.name));
	}

	[Fact]
	public void MissileAndUfoComeWithWarningsPastTheirZones()
	{
		Host.ToPlay();
		// Delays cut so that both spawners fire almost at once, and warnings last 0.3 s.
		SpawnMeteoriteScript.action.delay = 0;
		SpawnMeteoriteScript.action.delayVariety = 0.1f;
		SpawnUFOScript.action.delay = -9.9f;
		SpawnMeteoriteScript.action.meteoritePrefab.GetComponent<MeteoriteScript>().fogus_Delay = 0.3f;
		SpawnUFOScript.action.meteoritePrefab.GetComponent<UFOScript>().fogus_Delay = 0.3f;
		Host.TapToStart();
		MapLevel level = GameProjectorScript.action.maplevel;
		// Missile and ufo zones at 10: nothing may be spawned while the distance is 10 or less.
		level.ZoneA = level.ZoneC = level.ZoneF = 10;
		MeteoriteScript missile = null;
		UFOScript ufo = null;
		// Steps until both a missile and a ufo exist, at most 100 frames.
		for (int i = 0; i < 100 && (!missile || !ufo); i++) {
			Assert.True(P.distance > 10 || SpawnMeteoriteScript.action.RemoveObjects.childCount == 0);
			Engine.Step();
			missile = missile ?? Engine.Components<MeteoriteScript>().FirstOrDefault();
			ufo = ufo ?? Engine.Components<UFOScript>().FirstOrDefault();
		}
		// Zones pushed out of reach so no further spawns come while these two are watched.
		level.ZoneA = level.ZoneC = level.ZoneF = int.MaxValue;
		Host.Run(0.1f);
		Assert.Contains("PlayOneShot Where is my ice - missile lock detected", Host.Printed);
		Assert.Contains("PlayOneShot Where is my ice - ufo detected", Host.Printed);
		Assert.True(missile.warning.gameObject.activeInHierarchy && ufo.warning.gameObject.activeInHierarchy);
		// After the warnings, both are gone, the launch and flying sounds have played and both
		// move down.
		Host.Run(1.3f);
		Assert.Contains("PlayOneShot Where is my ice - missile launch", Host.Printed);
		Assert.Contains("PlayOneShot Where is my ice - ufo flying", Host.Printed);
		Assert.True(missile.warning == null && ufo.warning == null);
		Assert.True(missile.moveDown && ufo.moveDown);
	}

	// setPosition puts a missile at z -5, in front of the player at z 0; one that meets the player still hits.
	[Fact]
	public void MissileThatMeetsThePlayerHits()
	{
		Host.ToPlay();
		Host.TapToStart();
		Transform missile = (Transform)Object.Instantiate(SpawnMeteoriteScript.action.meteoritePrefab);
		Engine.Step();
		// One frame after it appears, the missile stands at z -5.
		Assert.Equal(-5, missile.position.z);
		GameProjectorScript.action.score = 50;
		// Keeps z -5 but matches the player's x and y; the hit still counts: impact sound and a
		// lower score.
		missile.position = new Vector3(P.transform.position.x, P.transform.position.y, -5);
		Engine.Step();
		Assert.Contains("Where is my ice - polar impact", Host.Printed);
		Assert.True(GameProjectorScript.action.score < 50);
	}

	// The HUD's pause button stops time; resume starts again the power-up the HUD counted down.
	[Fact]
	public void PauseStopsTimeAndResumeRestartsThePowerUp()
	{
		Host.ToPlay();
		Host.TapToStart();
		// Waits 0.6 s into the run before the barrier is placed.
		Host.Run(0.6f);
		Put(GroundScript.Status.blowup);
		Assert.True(Host.Shows("iceBarrierBox"));
		// Taps the spot of the HUD's pause button; time stops at once.
		Engine.Click(450, 770);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Host.Shows("resumeBtn"));
		// The dimming quad's texture is made once, not each OnGUI.
		GUIStyle box = Engine.Components<PauseMenuScript>().First().blankSkin.box;
		Texture2D quad = box.normal.background;
		Vector3 at = P.transform.position;
		Host.Run(0.2f);
		// 0.2 s of frames leave the player exactly where it was.
		Assert.Equal(at, P.transform.position);
		Assert.Same(quad, box.normal.background);
		Host.Click("resumeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Host.Shows("resumeBtn"));
		// Resuming reports the barrier a second time and restarts it at 3; 1.05 s later it shows
		// 2.
		Assert.Equal(2, Count("Anlytic UseExtra:(Ice Barrier)"));
		Assert.Equal(3, P.delayBlowUp);
		Host.Run(1.05f);
		Assert.Equal(2, P.delayBlowUp);

		Put(GroundScript.Status.magnet);
		// 1.1 s into the magnet, so resume restarts it at 2, the value the HUD had counted down
		// to, with a second log line.
		Host.Run(1.1f);
		Engine.Click(450, 770);
		Host.Click("resumeBtn");
		Assert.Equal(2, Count("Anlytic UseExtra:(Ice Vaccum)"));
		Assert.Equal(2, P.delayMagnet);
		Host.Run(1.05f);
		Assert.Equal(1, P.delayMagnet);

		// A booster with 2 left: resume turns its effect back on and sets distanceBooster to 2.
		P.delayBooster = 2;
		Engine.Step();
		Engine.Click(450, 770);
		Host.Click("resumeBtn");
		Assert.True(P.BoosterPrefab.gameObject.activeSelf);
		Assert.Equal(2, P.distanceBooster);
	}

	[Fact]
	public void ResultsPlayAgainAndHomeSaveGoldAndBestDistance()
	{
		string data = Host.NewData();
		Host.ToPlay(data);
		PlayerPrefs.SetInt("gold", 100);
		Host.TapToStart();
		Host.Run(0.6f);
		Put(GroundScript.Status.obstacle);
		Host.Run(0.8f);
		// The run's score and distance are kept so they can be compared with the saved gold and
		// best distance.
		int score = GameProjectorScript.action.score, best = P.distance;
		Host.Click("playAgainBtn");
		// Play again adds this run's score to the 100 gold and saves the best distance before the
		// next run.
		Assert.Equal(100 + score, PlayerPrefs.GetInt("gold"));
		Assert.Equal(best, PlayerPrefs.GetFloat("maxDistance"));
		Host.Run(0.5f);
		Assert.True(GameProjectorScript.action.start);
		// The new run spends another heart: 4 → 3.
		Assert.Equal(3, Heart.instance.hearth);

		Put(GroundScript.Status.obstacle);
		// The second run's score is added too, so the gold checked after the reboot covers both
		// runs.
		score += GameProjectorScript.action.score;
		Host.Run(0.8f);
		Host.Click("homeBtn");
		Host.Run(0.5f);
		Assert.False(GameProjectorScript.action.start);
		Assert.True(Host.Shows("dropDownOpen"));
		// Going home ends the run without spending a heart.
		Assert.Equal(3, Heart.instance.hearth);
		Engine.Quit();

		// Rebooting on the same folder must show the gold and best distance saved.
		Host.Boot("Demo", data);
		Assert.Equal(100 + score, PlayerPrefs.GetInt("gold"));
		Assert.Equal(best, PlayerPrefs.GetFloat("maxDistance"));
	}

	[Fact]
	public void TapWithoutHeartsShowsBatteryPopupThatNoCloses()
	{
		Host.ToPlay();
		// Spends all five hearts, so the tap to start opens the battery popup and freezes the
		// player's CharacterController.
		Heart.instance.SpendHearth(5);
		Engine.Click(240, 700);
		Assert.True(BatteryScript.action.showPopup);
		Assert.True(Host.Shows("noBatteryPopup"));
		Assert.False(P.GetComponent<CharacterController>().enabled);
		// No closes the popup, gives control back and starts no run.
		Host.Click("noBtn");
		Assert.False(Host.Shows("noBatteryPopup"));
		Assert.True(P.GetComponent<CharacterController>().enabled);
		Assert.False(GameProjectorScript.action.start);
	}

	// The effect prefabs' parts (sparks with particles, a fading flash, a root that goes with its children),
	// the rising and fading power-up popup, and the ice barrier's colour animation.
	[Fact]
	public void EffectsFadeRiseCycleColoursAndGo()
	{
		Host.ToPlay();
		Host.TapToStart();
		// MeterBar is moved onto the player before the barrier; the asserts then find MeterEffect,
		// BoomEffect and Popup clones.
		GameObject.Find("MeterBar").transform.position = P.transform.position;
		Put(GroundScript.Status.blowup);
		GameObject meter = GameObject.Find("MeterEffect(Clone)");
		Light flash = meter.transform.Cast<Transform>().First().light;
		Transform boom = GameObject.Find("BoomEffect(Clone)").transform;
		Assert.True(boom.Cast<Transform>().First().particleSystem != null);
		Transform popup = GameObject.Find("Popup(Clone)").transform;
		Material shield = P.RedPrefab.renderer.material, plan = popup.GetComponent<PopupScript>().Plan.renderer.material;
		Host.Run(0.3f);
		// 0.3 s in, the flash has partly faded and the popup sits at local y 8.
		Assert.InRange(flash.intensity, 0.2f, 0.6f);
		Assert.Equal(8, popup.localPosition.y);
		Color colour = shield.color;
		Host.Run(0.3f);
		// Another 0.3 s changes the shield's colour and removes the meter effect.
		Assert.NotEqual(colour, shield.color);
		Assert.True(meter == null);
		Host.Run(0.6f);
		// Later the popup has risen above 8 and faded; 0.9 s more and it is gone.
		Assert.True(popup.localPosition.y > 8 && plan.color.a < 1);
		Host.Run(0.9f);
		Assert.True(popup == null);
	}
}
