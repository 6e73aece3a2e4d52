/*
 * Builds the play scene in two stages. RegisterResources gives Engine every texture, sound, prefab
 * and map chunk that the scene's scripts look up by path. Build then creates the object tree under
 * one root and fills each script's fields directly: first the camera and GUI scripts, then the
 * world objects, and last the player through Player, whose transform the camera follows. The
 * shared arrays characters and clips set the length of every per-character array and the clip
 * names each animation gets, except prices, which is written out by hand.
 */
using UnityEngine;

// The play scene: every object under PlaySceneGameObject, and the Resources its scripts load.
// World layout: camera at (0,-5) with orthographic size 5 before a run, so the menu's keep-open box (world x -2..2,
// y -5..0) is the top half of the screen (GUI x 80..400, y 0..400) and a tap below GUI y 440 is below world y -5.5;
// the player rests on the Floor at y -8.7; chunks stack from y 0 in steps of mapHeight.
public static class PlayScene
{
	/// <summary>
	/// Height of one chunk in world units. The same value goes to Kit.Chunk, MapControlScript, the
	/// background and foreground spawners and the tile scales, so all of them step by the same 20
	/// units.
	/// </summary>
	const float mapHeight = 20;
	/// <summary>
	/// The order here is the character index everywhere: Characters[i], animals[i],
	/// animalButton[i], animalRect[i] and prices[i] all follow it. Index 0 is the character the
	/// player's animation fields start on. prices has three literal entries, so it must grow with
	/// this list.
	/// </summary>
	static readonly string[] characters = { "Bobo", "Pingu", "Owlie" };
	/// <summary>
	/// Every character gets one clip per name. clips[0] is also used as the default clip name and
	/// as the random-start animation.
	/// </summary>
	static readonly string[] clips = { "idle", "fall", "left", "right", "fly", "hit", "blowup", "jump", "thruster", "die", "bounce", "hurt", "falling", "rest" };
	/// <summary>
	/// Each name becomes a key under SoundControl/Sounds/ that holds a new AudioClip carrying only
	/// that name.
	/// </summary>
	static readonly string[] sounds = {
		"01 start race Go sound", "02 collect coin", "02 extras", "04 hit obstacle", "Icemall Sound", "Menu Sound", "Result Sound",
		"Where is my ice - missile launch", "Where is my ice - missile lock detected", "Where is my ice - polar impact",
		"Where is my ice - ufo detected", "Where is my ice - ufo flying", "click", "deeppo excite sound when swim near miss with enemy 02",
		"deeppo happy sound when he collect item01", "deeppo happy sound when he collect item03", "mon be hit", "monster die", "punch",
	};

	/// <summary>
	/// Shorthand for a GUI rect. Positions are in the 480×800 GUI space that the layout comment
	/// implies: 80 px per world unit, world x 0 at GUI x 240, and the camera's lower edge at GUI y
	/// 800.
	/// </summary>
	static Rect R(float x, float y, float width, float height)
	{
		return new Rect(x, y, width, height);
	}

	/// <summary>
	/// Registers count frames with two-digit suffixes, each loaded by Prefabs.Art under the same
	/// name. For example, Frames("Shop/comeon", 6) gives the keys Shop/comeon00 to Shop/comeon05.
	/// The animations in Build set endPatch to count − 1, the highest suffix.
	/// </summary>
	static void Frames(string patch, int count)
	{
		for (int i = 0; i < count; i++)
			Engine.RegisterResource(patch + i.ToString("00"), Prefabs.Art(patch + i.ToString("00")));
	}

	/// <summary>
	/// Has to run before any scene looks resources up by path, so Scenes.Register calls it before
	/// registering scenes. It fills three groups: data and sound objects built as assets with their
	/// components, art and audio registered by name, and the generated map chunks.
	/// </summary>
	public static void RegisterResources()
	{
		Engine.RegisterResource("Data/PlayerData", Prefabs.Asset("PlayerData", go => go.AddComponent<PlayerData>()));
		Engine.RegisterResource("Data/GameAnalytic", Prefabs.Asset("GameAnalytic", go => go.AddComponent<GameAnalytic>()));
		Engine.RegisterResource("SoundControl/SoundControl", Prefabs.Asset("SoundControl", go => {
			go.AddComponent<AudioSource>();
			go.AddComponent<SoundControl>();
		}));
		Engine.RegisterResource("SoundControl/GUIResult", Prefabs.Asset("GUIResult", go => {
			GUIResultScript result = go.AddComponent<GUIResultScript>();
			result.blankSkin = new GUISkin();
			result.scorePlate = Prefabs.Art("scorePlate");
			result.flappyBtn = Prefabs.Art("resultShopBtn");
			result.playBtn = Prefabs.Art("playAgainBtn");
			result.fbBtn = Prefabs.Art("resultPageBtn");
			result.homeBtn = Prefabs.Art("homeBtn");
			result.meterSymboleTexture = Prefabs.Art("meterSymbol");
			result.snowflakeTexture = Prefabs.Art("snowflake");
			// Result layout in GUI pixels: the plate covers y 80..640. The shop, play and page
			// buttons sit at x 60, 185 and 310, 110 wide and 15 apart, overlapping its lower part,
			// and home is below at y 650..730.
			result.scRect = R(40, 80, 400, 560);
			result.flRect = R(60, 540, 110, 80);
			result.plRect = R(185, 530, 110, 100);
			result.fbRect = R(310, 540, 110, 80);
			result.hoRect = R(185, 650, 110, 80);
			result.meterRect = R(0, 190, 40, 40);
			result.gold = R(0, 290, 30, 30);
			result.allTimeRect = R(200, 390, 25, 25);
			result.allGold = R(170, 450, 25, 25);
			result.currentY = -1000;
		}));
		foreach (string sound in sounds)
			Engine.RegisterResource("SoundControl/Sounds/" + sound, new AudioClip { name = sound });
		// The bound is inclusive, so this registers 0Bg through 5Bg, six backgrounds. 100Bg is
		// registered separately on the next line.
		for (int i = 0; i <= 5; i++)
			Engine.RegisterResource("Background/" + i + "Bg", Prefabs.Art(i + "Bg"));
		Engine.RegisterResource("Background/100Bg", Prefabs.Art("100Bg"));
		Frames("Shop/comeon", 6);
		Frames("Shop/stepfeet", 4);
		Frames("TapToPlay/tap", 4);

		Kit kit = new Kit();
		// Fifty chunks in total: five groups, A to E from (char)('A' + group), with ten numbers
		// each. Each key ends in the chunk's own name, so two chunks of one group with the same
		// name would collide on one key.
		for (int group = 0; group < 5; group++)
			for (int number = 0; number < 10; number++) {
				GameObject chunk = Engine.Asset(() => kit.Chunk(group, number, mapHeight));
				Engine.RegisterResource("MapLevels/Group" + (char)('A' + group) + "/" + chunk.name, chunk);
			}
	}

	// Creation order is Start order: the GUI scripts and GameProjectorScript set their `action` before the player's
	// Start reads them (after a result it starts the run at once), and the player comes last.
	public static void Build()
	{
		// Everything created below hangs under this root, either directly or through the camera,
		// the GUI object or the player.
		Transform root = new GameObject("PlaySceneGameObject").transform;
		root.gameObject.AddComponent<DRABETROAction>();
		Kit kit = new Kit();

		GameObject cameraObject = Prefabs.Obj("Main Camera", root, new Vector3(0, -5, -10));
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;
		// Its Player field is filled only at the end of Build, once Player has built the player.
		CameraControlScript follow = cameraObject.AddComponent<CameraControlScript>();
		follow.Speedy = 7;
		follow.capY = 3;
		// Rides with the camera. The 40 × 2 box spans world x −20..20 and y from camera − 17 to
		// camera − 15, fully below the visible area, which reaches only 5 units under the camera
		// centre.
		GameObject mapKiller = Prefabs.Obj("MapKiller", camera.transform, new Vector3(0, -16, 10));
		mapKiller.transform.localScale = new Vector3(40, 2, 10);
		Prefabs.Box(mapKiller, true);
		mapKiller.AddComponent<MapKillerScript>();
		// Both the missile and the UFO spawner receive this holder as RemoveObjects, so it moves
		// with the camera.
		Transform enemies = Prefabs.Obj("Enemies", camera.transform, new Vector3(0, 0, 10)).transform;
		// Sits 20 units below the camera centre. Both jetpack parts of the player get it as Fogus.
		Transform jetpackTarget = Prefabs.Obj("JetpackTarget", camera.transform, new Vector3(0, -20, 10)).transform;

		// One shared digit font component. hud, selection, shop, shopPopup and battery all hold
		// this same instance.
		DRABETROFont font = Prefabs.Obj("DRABETROFont", root, Vector3.zero).AddComponent<DRABETROFont>();
		font.font = Prefabs.Art("digit", 10);

		Transform gui = Prefabs.Obj("GUI", root, Vector3.zero).transform;
		gui.gameObject.AddComponent<SetUpGUIMatrix>();
		// All GUI scripts are created before any of their fields are set, so cross references such
		// as hud.pause, menu.chaScript and shop.popup can point at objects that already exist.
		GUIControllerScript hud = Prefabs.Obj("GUIController", gui, Vector3.zero).AddComponent<GUIControllerScript>();
		PauseMenuScript pause = Prefabs.Obj("PauseMenu", gui, Vector3.zero).AddComponent<PauseMenuScript>();
		MenuGUIScript menu = Prefabs.Obj("MenuGUI", gui, Vector3.zero).AddComponent<MenuGUIScript>();
		CharacterSelectionScript selection = Prefabs.Obj("CharacterSelection", gui, Vector3.zero).AddComponent<CharacterSelectionScript>();
		GameObject shopObject = Prefabs.Obj("FlappyShop", gui, Vector3.zero);
		FlappyShopScript shop = shopObject.AddComponent<FlappyShopScript>();
		ShopPopupScript shopPopup = Prefabs.Obj("ShopPopup", gui, Vector3.zero).AddComponent<ShopPopupScript>();
		BatteryScript battery = Prefabs.Obj("Battery", gui, Vector3.zero).AddComponent<BatteryScript>();

		hud.pause = pause;
		hud.font = font;
		hud.scoreSymboleTexture = Prefabs.Art("scoreSymbol");
		hud.meterSymboleTexture = Prefabs.Art("meterSymbol");
		hud.pauseSkin = new GUISkin();
		hud.fontSkin = new GUISkin();
		hud.buttonSkin = new GUISkin();
		hud.extraSkin = new GUISkin();
		hud.menuSkin = new GUISkin();
		hud.extraBox = new[] { Prefabs.Art("boosterBox"), Prefabs.Art("iceBarrierBox"), Prefabs.Art("iceVacuumBox") };
		hud.ExtraBorder = Prefabs.Art("extraBorder");
		hud.disBar = Prefabs.Art("distanceBar");
		hud.disDot = Prefabs.Art(characters, "Dot");
		hud.posDisBar = new Vector2(455, 150);
		hud.posDisDot = new Vector2(450, 577);
		hud.posText = new Vector2(0, 120);
		hud._scoreX = -210;
		hud._disX = 210;

		pause.blankSkin = new GUISkin();
		pause.background = Prefabs.Art("pauseBackground");
		// Two-state pairs: index 0 is the on texture and index 1 the off texture. The menu uses
		// the same pairs.
		pause.SdBtn = new[] { Prefabs.Art("musicOn"), Prefabs.Art("musicOff") };
		pause.SpBtn = new[] { Prefabs.Art("soundOn"), Prefabs.Art("soundOff") };
		pause.resumBtn = Prefabs.Art("resumeBtn");
		pause.exitBtn = Prefabs.Art("pauseExitBtn");
		// Pause panel of 360×300 at (60,120). The music and sound toggles sit side by side at y
		// 160, with resume and exit stacked at y 250 and 330, all inside the panel.
		pause.bgRect = R(60, 120, 360, 300);
		pause.sdRect = R(100, 160, 130, 70);
		pause.spRect = R(250, 160, 130, 70);
		pause.resRect = R(140, 250, 200, 60);
		pause.exRect = R(140, 330, 200, 60);

		// Drop-down rects are panel coordinates: on screen add currentY (70 open, -278 closed); x is centred unless set.
		menu.chaScript = selection;
		menu.flaScript = shop;
		menu.guiScript = hud;
		menu.Logo = Prefabs.Art("Logo");
		menu.DropDown = Prefabs.Art("DropDown");
		menu.controlBcgr = Prefabs.Art("controlBackground");
		menu.MenuLogo = Prefabs.Art("MenuLogo");
		menu.ExtBtn = Prefabs.Art("exitBtn");
		menu.FbBtn = Prefabs.Art("pageBtn");
		menu.ShopBtn = Prefabs.Art("shopBtn");
		menu.SettingBtn = Prefabs.Art("settingBtn");
		menu.tiltBtn = Prefabs.Art("tiltBtn");
		menu.touchBtn = Prefabs.Art("touchBtn");
		menu.SndBtn = new[] { Prefabs.Art("musicOn"), Prefabs.Art("musicOff") };
		menu.SpkBtn = new[] { Prefabs.Art("soundOn"), Prefabs.Art("soundOff") };
		menu.DdBtn = new[] { Prefabs.Art("dropDownOpen"), Prefabs.Art("dropDownClose") };
		menu.show = true;
		menu.speed = 1000;
		// Applying the rule above: closed (−278), bgRect covers y −278..12 and the toggle ddRect
		// lands at 17..47, so only a 12-pixel strip and the toggle show. Open (70), the panel
		// covers 70..360, the toggle moves to 365..395 and the logo to 400..460.
		menu.bgRect = R(0, 0, 330, 290);
		menu.fpRect = R(0, 10, 220, 50);
		menu.fbRect = R(100, 70, 130, 50);
		menu.msRect = R(250, 70, 130, 50);
		menu.sdRect = R(0, 130, 220, 45);
		menu.setRect = R(0, 185, 220, 45);
		menu.exRect = R(0, 240, 220, 45);
		menu.ddRect = R(0, 295, 120, 30);
		menu.logoRect = R(0, 330, 300, 60);
		// The header slides up 200 when a run starts, off the screen; before that it sits between the closed
		// drop-down toggle and the open panel's first button.
		menu.mnRect = R(0, 48, 300, 30);
		menu.contrRect = R(0, 190, 420, 230);
		menu.tiltRect = R(80, 250, 150, 140);
		menu.touchRect = R(250, 250, 150, 140);
		menu.frBREct = R(150, 120, 180, 220);
		menu.blankSkin = new GUISkin();
		menu.frDelay = 0.1f;
		menu.downDelay = 0.05f;
		menu.downSpeed = 15;
		// One animalTexture per character, in the same order as characters.
		menu.animals = new animalTexture[characters.Length];
		for (int i = 0; i < characters.Length; i++)
			menu.animals[i] = new animalTexture { texure = Prefabs.Art(characters[i] + "Front", 4) };

		selection.font = font;
		selection.background = Prefabs.Art("characterBackground");
		selection.animalButton = new ButtonTexture[characters.Length];
		selection.animalRect = new Rect[characters.Length];
		for (int i = 0; i < characters.Length; i++) {
			Texture2D normal = Prefabs.Art(characters[i] + "Button");
			selection.animalButton[i] = new ButtonTexture { current = normal, normal = normal, selected = Prefabs.Art(characters[i] + "Selected") };
			// Three buttons 120 wide at x 30, 180 and 330 with 30-pixel gaps, so the row spans
			// 30..450. A fourth character would start at x 480, past the screen edge.
			selection.animalRect[i] = R(30 + 150 * i, 180, 120, 160);
		}
		// Clone gives selection its own arrays, so later changes to texts or displayText leave
		// characters and each other unchanged.
		selection.texts = (string[])characters.Clone();
		selection.flappy = Prefabs.Art("itemShopBtn");
		selection.arrow = Prefabs.Art("arrow", 2);
		selection.arrowRect = R(200, 120, 80, 40);
		selection.flappyRect = R(330, 690, 140, 100);
		selection.buttonSkin = new GUISkin();
		// One flag per character, all false when created.
		selection.unlockedCharacter = new bool[characters.Length];
		selection.popupBg = Prefabs.Art("characterPopup");
		selection.popupBgRect = R(40, 370, 400, 300);
		selection.popupBtnTexture = new[] { Prefabs.Art("selectBtn"), Prefabs.Art("playBtn") };
		// Select and play buttons side by side at y 580..650, inside popupBgRect, which spans x
		// 40..440 and y 370..670. buyBtnRect takes the middle of the same row.
		selection.popupBtnRect = new[] { R(70, 580, 160, 70), R(250, 580, 160, 70) };
		selection.exitTexture = Prefabs.Art("closeBtn");
		selection.exitRect = R(395, 375, 40, 40);
		selection.displayAnim = Prefabs.Art(characters, "Display");
		selection.displayAnimRect = R(60, 390, 150, 150);
		selection.displayText = (string[])characters.Clone();
		selection.textSkin = new GUISkin();
		selection.displayTextRect = R(230, 400, 190, 80);
		selection.buyBtnTexture = new[] { Prefabs.Art("buyBtn"), Prefabs.Art("notEnoughIceBtn") };
		selection.buyBtnRect = R(140, 580, 200, 70);
		// Price per character index: index 0 costs 0 and the other two 10000 each. This array's
		// length must match characters.
		selection.prices = new[] { 0, 10000, 10000 };

		// Both shop animations are children of the shop object. Their patch strings match the
		// Frames keys registered above, and endPatch 5 and 3 are the last suffixes of the 6 and 4
		// frames.
		shop.comeon = Prefabs.Obj("Comeon", shopObject.transform, Vector3.zero).AddComponent<DRABETROSpriteAnimationScript>();
		shop.comeon.rate = 0.1f;
		shop.comeon.patch = "Shop/comeon";
		shop.comeon.endPatch = 5;
		shop.comeon.stop = true;
		shop.comeon.nextDelay = 1;
		shop.stepfeet = Prefabs.Obj("Stepfeet", shopObject.transform, Vector3.zero).AddComponent<DRABETROSpriteAnimationScript>();
		shop.stepfeet.rate = 0.15f;
		shop.stepfeet.patch = "Shop/stepfeet";
		shop.stepfeet.endPatch = 3;
		shop.popup = shopPopup;
		shop.font = font;
		shop.blankSkin = new GUISkin();
		shop.fontSkin = new GUISkin();
		shop.Background = Prefabs.Art("shopBackground");
		shop.backBtn = Prefabs.Art("backBtn");
		shop.item1 = Prefabs.Art("parachuteBtn");
		shop.item2 = Prefabs.Art("boosterBtn");
		shop.item3 = Prefabs.Art("thrusterBtn");
		shop.basket = Prefabs.Art("basket");
		shop.BackgroundRect = R(0, 60, 440, 700);
		shop.backBtnRect = R(20, 690, 100, 80);
		shop.item1Rect = R(45, 200, 110, 150);
		shop.item2Rect = R(185, 200, 110, 150);
		shop.item3Rect = R(325, 200, 110, 150);
		shop.flappyRect = R(170, 430, 140, 180);
		shop.basketRect = R(300, 560, 150, 100);
		shop.texts = new[] { "Parachute", "Booster", "Thruster" };
		shop.textRects = new[] { R(45, 355, 110, 25), R(185, 355, 110, 25), R(325, 355, 110, 25) };
		shop.fontSize = new Vector2(20, 20);
		// Each price sits 15 px right of its item rect's left edge (45→60, 185→200, 325→340) and
		// just below its label, which ends at y 380.
		shop.pricePos = new[] { new Vector2(60, 385), new Vector2(200, 385), new Vector2(340, 385) };
		shop.goldSize = new Vector2(25, 25);
		shop.goldPos = new Vector2(300, 90);
		shop.redDot = Prefabs.Art("redDot");
		shop.redDotSize = new Vector2(30, 30);
		// Each red dot is placed 20 px in from the right edge of its item rect and 10 px above its
		// top: for example, 135 = 45 + 110 − 20 and 190 = 200 − 10.
		shop.redDotPos = new[] { new Vector2(135, 190), new Vector2(275, 190), new Vector2(415, 190) };
		shop.gabRed = new Vector2(8, 5);
		// The same order as item1..item3, texts, textRects, pricePos and redDotPos.
		shop.items = new[] {
			new Item { title = "Parachute", image = Prefabs.Art("parachuteItem"), description = "Opens when you fall.", prise = 1500 },
			new Item { title = "Booster", image = Prefabs.Art("boosterItem"), description = "Shoots you up at the start.", prise = 2000 },
			new Item { title = "Thruster", image = Prefabs.Art("thrusterItem"), description = "Saves you from one fall.", prise = 3000 },
		};

		shopPopup.font = font;
		shopPopup.blankSkin = new GUISkin();
		shopPopup.fontTitleSkin = new GUISkin();
		shopPopup.fontDesSkin = new GUISkin();
		shopPopup.background = Prefabs.Art("shopPopup");
		shopPopup.buyBtn = Prefabs.Art("buyBtn");
		shopPopup.getBtn = Prefabs.Art("getIceBtn");
		shopPopup.cancleBtn = Prefabs.Art("cancelBtn");
		shopPopup.nogoldText = "You need";
		shopPopup.bgRect = R(40, 200, 400, 380);
		shopPopup.bRect = R(70, 480, 160, 70);
		// bRect and gRect are the same rect, so the buy and get buttons share one spot beside
		// cancel.
		shopPopup.gRect = R(70, 480, 160, 70);
		shopPopup.cRect = R(250, 480, 160, 70);
		// The chained assignment gives pRect, booRect and tRect one and the same rect.
		shopPopup.pRect = shopPopup.booRect = shopPopup.tRect = R(270, 260, 140, 140);
		shopPopup.titleRect = R(70, 220, 200, 40);
		shopPopup.detailRect = R(70, 270, 190, 140);
		shopPopup.priseRect = R(80, 420, 20, 20);

		battery.background = Prefabs.Art("batteryBackground");
		battery.battery = Prefabs.Art("batteryCell");
		battery.bgRect = R(10, 745, 170, 45);
		battery.btRect = R(26, 753, 26, 30);
		battery.posX = 20;
		battery.gap = 4;
		battery.snowflakebar = Prefabs.Art("snowflakeBar");
		// The snowflake bar mirrors the battery background: 170 wide from x 300, it ends at 470,
		// 10 px from the right edge just as bgRect starts 10 px from the left.
		battery.snRect = R(300, 745, 170, 45);
		battery.font = font;
		battery.fontRect = R(0, 755, 20, 25);
		battery.fontWidth = 465;
		battery.popupTexture = Prefabs.Art("noBatteryPopup");
		battery.puRect = R(60, 200, 360, 240);
		battery.btnSkin = new GUISkin();
		battery.btnTexture = new[] { Prefabs.Art("noBtn"), Prefabs.Art("yesBtn") };
		battery.btnRect = new[] { R(90, 360, 130, 60), R(260, 360, 130, 60) };
		battery.remainTimeRect = R(190, 755, 15, 25);
		battery.colon = Prefabs.Art("colon");
		battery.gabRect = R(228, 755, 8, 25);
		battery.gabB = 50;

		// Centred at world y −9.7, which is GUI y 776 before a run, near the bottom of the
		// 800-pixel screen.
		GameObject floor = Prefabs.Textured("Floor", root, new Vector3(0, -9.7f, 0), new Vector3(30, 1, 10));
		Prefabs.Box(floor, false);
		floor.AddComponent<AutoHideWhenPlay>();

		GameProjectorScript projector = Prefabs.Obj("GameProjector", root, Vector3.zero).AddComponent<GameProjectorScript>();
		projector.menu = menu;
		projector.color = Color.black;
		projector.fadeSpeed = 1;
		projector.countDown = 3;
		projector.startButton = new GUISkin();
		projector.startSkin = new GUISkin();
		projector.Floor = floor.transform;
		// The popup is built once as an asset, and only its Transform is kept on the projector.
		projector.PopupTransform = Prefabs.Asset("Popup", go => {
			PopupScript popup = go.AddComponent<PopupScript>();
			popup.Plan = Prefabs.Textured("Plan", go.transform, Vector3.zero, new Vector3(4, 2, 1)).transform;
			popup.speed = 2;
		}).transform;
		projector.popupTextures = new[] { Prefabs.Art("boosterPopup"), Prefabs.Art("thrusterPopup"), Prefabs.Art("iceBarrierPopup"), Prefabs.Art("iceVacuumPopup"), Prefabs.Art("parachutePopup") };
		// Zone thresholds rise strictly from A to F: 40, 80, 120, 200, 300, 400.
		projector.maplevel = new MapLevel { ZoneA = 40, ZoneB = 80, ZoneC = 120, ZoneD = 200, ZoneE = 300, ZoneF = 400 };
		projector.blowDelay = 3;
		projector.magnetDelay = 3;

		// MapGroup is the script's own transform. Five chunks of height 20 cover 100 world units.
		MapControlScript map = Prefabs.Obj("MapGroup", root, Vector3.zero).AddComponent<MapControlScript>();
		map.MapGroup = map.transform;
		map.MaximumMapCount = 5;
		map.mapHeight = mapHeight;

		// Unlike MapKiller, this is not under the camera, so it stays at world y −40 however far
		// the camera moves.
		Prefabs.Obj("PlayerKiller", root, new Vector3(0, -40, 0)).AddComponent<PlayerKillerScript>();

		GameObject meterBar = Prefabs.Textured("MeterBar", root, Vector3.zero, new Vector3(14, 0.3f, 1));
		Prefabs.Box(meterBar, true);
		MeterBarScript meter = meterBar.AddComponent<MeterBarScript>();
		meter.text = Prefabs.Obj("MeterText", meterBar.transform, new Vector3(0, 1, 0)).AddComponent<TextMesh>();
		meter.effect = Prefabs.Effect("MeterEffect", false, go => go.AddComponent<DRABETROMovingUpScript>().speed = 2);

		// Background tiles are 14 wide, more than the 6-unit-wide view, and 20 tall. Three of them
		// cover 60 units at z 10, behind the foreground tiles at z −1.
		SpawnBackgroundScript background = Prefabs.Obj("Background", root, new Vector3(0, 0, 10)).AddComponent<SpawnBackgroundScript>();
		background.bgPrefab = Prefabs.Asset("BackgroundTile", go => {
			go.transform.localScale = new Vector3(14, mapHeight, 1);
			go.AddComponent<Renderer>();
			go.AddComponent<BackgroundScript>().Speedy = 4;
		}).transform;
		background.max = 3;
		background.MapHeight = mapHeight;
		background.z = 10;
		background.lastmap = 5;
		// y −10 is the view's lower edge before a run (camera y −5, half-height 5).
		background.startY = -10;

		SpawnForegroundScript foreground = Prefabs.Obj("Foreground", root, new Vector3(0, 0, -1)).AddComponent<SpawnForegroundScript>();
		foreground.bgPrefab = Prefabs.Asset("ForegroundTile", go => {
			go.transform.localScale = new Vector3(14, mapHeight, 1);
			go.AddComponent<Renderer>();
			go.AddComponent<ForegroundMoveingScript>().Speedy = 2;
		}).transform;
		foreground.max = 4;
		foreground.MapHeight = mapHeight;
		foreground.z = -1;
		foreground.bgTexture = Prefabs.Art("foreground", 3);

		// Missiles and UFOs come from Kit prefabs and share the Enemies holder under the camera.
		// Only the missile spawner has a delay spread set.
		SpawnMeteoriteScript missiles = Prefabs.Obj("MissileSpawner", root, Vector3.zero).AddComponent<SpawnMeteoriteScript>();
		missiles.meteoritePrefab = kit.Missile();
		missiles.RemoveObjects = enemies;
		missiles.delay = 2;
		missiles.delayVariety = 2;
		SpawnUFOScript ufos = Prefabs.Obj("UFOSpawner", root, Vector3.zero).AddComponent<SpawnUFOScript>();
		ufos.meteoritePrefab = kit.UFO();
		ufos.RemoveObjects = enemies;
		ufos.delay = 3;

		// Its centre at world y −6.5 maps to GUI y 520, inside the area below GUI y 440 where a
		// tap counts.
		GameObject tapToPlay = Prefabs.Textured("TapToPlay", root, new Vector3(0, -6.5f, 0), new Vector3(3, 1, 1));
		DRABETROSpriteAnimationTextureScript tapAnimation = tapToPlay.AddComponent<DRABETROSpriteAnimationTextureScript>();
		tapAnimation.rate = 0.2f;
		tapAnimation.patch = "TapToPlay/tap";
		tapAnimation.endPatch = 3;
		menu.TabToPlay = tapToPlay.transform;

		// topPoint −8.5 and bottomPoint −9 bracket the start y −9, so the ice begins at the bottom
		// of its range.
		DRABETROMoveUpAndDown bobbing = Prefabs.Textured("FloatingIce", root, new Vector3(-2.5f, -9, 1), new Vector3(2, 0.5f, 1)).AddComponent<DRABETROMoveUpAndDown>();
		bobbing.topPoint = -8.5f;
		bobbing.bottomPoint = -9;
		bobbing.RateOfTime = 2;

		// The camera gets its target only here, after Player has created the last object of the
		// scene.
		follow.Player = Player(root, jetpackTarget, projector);
	}

	/// <summary>
	/// Puts count particle objects under one holder, one unit apart, centred on x 0 and all at y
	/// −0.5. For example, count 2 gives x −0.5 and 0.5, and count 3 gives −1, 0 and 1.
	/// </summary>
	static Transform Particles(string name, Transform parent, int count)
	{
		Transform holder = Prefabs.Obj(name, parent, Vector3.zero).transform;
		for (int i = 0; i < count; i++)
			Prefabs.Obj(name + i, holder, new Vector3(i - (count - 1) / 2f, -0.5f, 0)).AddComponent<ParticleSystem>();
		return holder;
	}

	/// <summary>
	/// Builds the player under root at y −8.7 and fills PlayerControllerScript's references, then
	/// returns the transform the camera follows. Outside the player's own components, it sets only
	/// the jetpack parts' Fogus and projector.FireTransform.
	/// </summary>
	static Transform Player(Transform root, Transform jetpackTarget, GameProjectorScript projector)
	{
		GameObject player = Prefabs.Obj("Player", root, new Vector3(0, -8.7f, 0));
		player.AddComponent<CharacterController>();
		PlayerControllerScript control = player.AddComponent<PlayerControllerScript>();
		control.speed = 6;
		control.jumpSpeed = 8;
		control.gravity = 20;
		control.movementScale = 3;
		control.cheatDetectTime = 5;
		control.distanceBooster = 100;
		control.distanceThruster = 100;
		control.parachuteCount = 5;
		control.DieEffect = Prefabs.Effect("DieEffect", true);
		control.IceBreakEffect = Prefabs.Effect("IceBreakEffect", true);

		// Every character hangs under Body at its origin, one child per name in characters order.
		control.PlayerTransform = Prefabs.Obj("Body", player.transform, Vector3.zero).transform;
		control.Characters = new Transform[characters.Length];
		for (int i = 0; i < characters.Length; i++) {
			GameObject character = Prefabs.Textured(characters[i], control.PlayerTransform, Vector3.zero, Vector3.one);
			Animation animation = character.AddComponent<Animation>();
			foreach (string clip in clips)
				animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
			// The default clip is a separate clip named clips[0], not the one added in the loop.
			animation.clip = new AnimationClip { name = clips[0], length = 0.5f };
			character.AddComponent<PlayerAnimationScript>().animations = (string[])clips.Clone();
			character.AddComponent<DRABETROAnimationSpeed>().speed = 1;
			DRABETRORandomTimeAnimation randomStart = character.AddComponent<DRABETRORandomTimeAnimation>();
			randomStart.animationName = clips[0];
			// The random start ranges from 0 to 0.5, matching each clip's 0.5 length.
			randomStart.randomTime = new Vector2(0, 0.5f);
			control.Characters[i] = character.transform;
		}
		// The controller starts on character 0's Animation and PlayerAnimationScript.
		control.animation = control.Characters[0].GetComponent<Animation>();
		control.animations = control.Characters[0].GetComponent<PlayerAnimationScript>();

		control.parachuteTransform = Prefabs.Textured("Parachute", player.transform, new Vector3(0, 1.2f, 0), Vector3.one).transform;
		GameObject magnet = Prefabs.Textured("Magnet", player.transform, Vector3.zero, new Vector3(3, 3, 1));
		magnet.AddComponent<AnimateSpriteScript>().texture = Prefabs.Art("magnet", 4);
		control.MagetPrefab = magnet.transform;
		GameObject barrier = Prefabs.Textured("IceBarrierShield", player.transform, Vector3.zero, new Vector3(1.5f, 1.5f, 1));
		barrier.AddComponent<ColorAnimationScript>().delay = 0.1f;
		control.RedPrefab = barrier.transform;

		GameObject booster = Prefabs.Obj("Booster", player.transform, new Vector3(0, -0.2f, 0.1f));
		// side −1 and 1 place the two jetpack parts at x −0.4 and 0.4. The flames below match
		// them, since 0.8i − 0.4 gives −0.4 and 0.4 for i 0 and 1.
		for (int side = -1; side <= 1; side += 2) {
			JetpackUpgradeScript part = Prefabs.Textured(side < 0 ? "JetpackLeft" : "JetpackRight", booster.transform, new Vector3(0.4f * side, 0, 0), new Vector3(0.3f, 0.8f, 1)).AddComponent<JetpackUpgradeScript>();
			part.speed = 10;
			part.Fogus = jetpackTarget;
		}
		control.BoosterEffect = new Transform[2];
		for (int i = 0; i < 2; i++) {
			GameObject flame = Prefabs.Obj("BoosterFlame" + i, booster.transform, new Vector3(0.8f * i - 0.4f, -0.6f, 0));
			flame.AddComponent<ParticleSystem>();
			control.BoosterEffect[i] = flame.transform;
		}
		control.BoosterPrefab = booster.transform;
		// Switched off after its children are built, so the whole booster subtree starts inactive
		// and is reached through BoosterPrefab and BoosterEffect.
		booster.SetActive(false);

		// Two holders of two emitters each, both under the player: SmallFire goes to the
		// controller and Fire goes to the projector.
		control.SmallFireEffect = Particles("SmallFire", player.transform, 2);
		projector.FireTransform = Particles("Fire", player.transform, 2);

		GameObject speedUp = Prefabs.Textured("SpeedUpEffect", player.transform, Vector3.zero, new Vector3(1.5f, 1.5f, 1));
		speedUp.AddComponent<TextureRenderEffectScript>().textureColor = Prefabs.Art("speedUp", 3);
		return player.transform;
	}
}
