/*
 * Registers the four scenes with Engine and builds three of them here; PlayScene's resources are
 * registered up front. Loading creates the service objects through Kept, each with a DontDestroy
 * component, in an order their Start methods rely on. Menu and Demo build their scenes from plain
 * GameObjects. MakeCamera gives every camera the same orthographic setup at (0,0,−10) with size 5.
 */
using UnityEngine;

public static class Scenes
{
	public static void Register(string apiUrl, string gameSecret)
	{
		PlayScene.RegisterResources();
		// The lambda captures apiUrl and gameSecret, so Loading receives them whenever Engine
		// builds the scene.
		Engine.RegisterScene("Loading", () => Loading(apiUrl, gameSecret));
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("PlayScene", PlayScene.Build);
		Engine.RegisterScene("Demo", Demo);
	}

	/// <summary>
	/// Creates a named object carrying DontDestroy and returns the component T added after it.
	/// </summary>
	static T Kept<T>(string name) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		go.AddComponent<DontDestroy>();
		return go.AddComponent<T>();
	}

	static GameObject Child(string name, Transform parent, Vector3 position, Vector3 scale)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = scale;
		go.transform.parent = parent;
		return go;
	}

	static Camera MakeCamera(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(0, 0, -10);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;
		return camera;
	}

	// SettingManager sets its instance in Start and PlayerDataController.Start may call it at once, so it comes first;
	// PlayerDataController comes last, after everything that must be set up before its request answers.
	static void Loading(string apiUrl, string gameSecret)
	{
		GameAPI api = Kept<GameAPI>("GameAPI");
		api.apiUrl = apiUrl;
		api.game_name = "example_game";
		api.game_version = "1.0";
		api.site_id = 1;
		api.secret = gameSecret;

		// Created directly after GameAPI and before PlayerDataController, as the order rule above
		// requires.
		SettingManager setting = Kept<SettingManager>("SettingManager");
		setting.apiUrl = "/player/";
		setting.settingFileName = "Setting";
		setting.numberOfCompenentThatNeedSetting = 0;

		Analytic analytic = Kept<Analytic>("Analytic");
		analytic.autoStart = true;
		analytic.serverUrl = "http://127.0.0.1:9/countly";
		analytic.appVersion = "1.0";
		analytic.mainInstanceAppKey = "countly-main-key";
		analytic.mainInstance = Child("MainCountly", analytic.transform, Vector3.zero, Vector3.one).AddComponent<GarnoviaCountly>();
		analytic.subInstance = Child("SubCountly", analytic.transform, Vector3.zero, Vector3.one).AddComponent<GarnoviaCountly>();

		HeartController heart = Kept<HeartController>("HeartController");
		heart.maxHeart = 5;
		heart.hearthRegenTime = 1200;
		heart.allowBonusHearth = false;
		heart.menuSceneName = "Menu";

		Kept<PlayerDataController>("PlayerDataController").apiUrl = "/player";
	}

	static void Menu()
	{
		Camera home = MakeCamera("HomeCamera", "MainCamera");
		Camera shop = MakeCamera("ShopCamera", "MainCamera");
		// Camera.main for the balloons while the extra and shop tabs switch both menu cameras off.
		MakeCamera("BackgroundCamera", "MainCamera");

		MenuControllerScript menu = new GameObject("MenuController").AddComponent<MenuControllerScript>();
		menu.mainButtonSkin = new GUISkin();
		menu.settingButtonSkin = new GUISkin();
		menu.upgradeButtonSkin = new GUISkin();
		menu.exitButtonSkin = new GUISkin();
		menu.blankSkin = new GUISkin();
		menu.HomeCamera = home;
		menu.ShopCamera = shop;
		menu.homeRotate = Rotator("HomeCharacter");
		menu.shopRotate = Rotator("ShopCharacter");
		menu.fadeSpeed = 0.04f;
		menu.blackbar = Prefabs.Art("blackbar");
		menu.up_gx = 32.5f;
		menu.buttonShadow = Prefabs.Art("buttonShadow");
		menu.buttonMask = Prefabs.Art("buttonMask");
		menu.home = Prefabs.Art("home");
		menu.cloth = Prefabs.Art("cloth");
		menu.extra = Prefabs.Art("extra");
		menu.shop = Prefabs.Art("shop");
		menu.maskShop = Prefabs.Art("maskShop");
		menu.posCusShopX = 114;
		menu.posCusShopY = 12;
		menu.sizeShop = new Vector2(80, 80);
		menu.capShop = 6;
		menu.itemBox = Prefabs.Art("itemBox");
		menu.itemBlackground = Prefabs.Art("itemBlackground");
		menu.customPartTextures = Prefabs.Art("customPartTextures", 5);
		menu.tapShopPos = new Vector2(15, 276);
		menu.tapShopSize = new Vector2(90, 44);

		for (int i = 0; i < 3; i++) {
			GameObject balloon = new GameObject("Balloon" + i);
			// Balloons start at x −2, 0 and 2 and y −4, −2.5 and −1. Scaled by 1.5, the y scale
			// becomes −1.875, and its sign flips each balloon vertically.
			balloon.transform.position = new Vector3(-2 + 2 * i, -4 + 1.5f * i, 1);
			balloon.transform.localScale = new Vector3(1, -1.25f, 1) * 1.5f;
			balloon.AddComponent<Renderer>();
			BalloonScript look = balloon.AddComponent<BalloonScript>();
			look.textures = Prefabs.Art("textures", 3);
			DRABETROMovingUpScript move = balloon.AddComponent<DRABETROMovingUpScript>();
			move.speed = 3;
			BalloonMenuScript balloonMenu = balloon.AddComponent<BalloonMenuScript>();
			balloonMenu.moveScript = move;
			balloonMenu.script = look;
		}
		for (int i = 0; i < 2; i++) {
			GameObject bird = new GameObject("Bird" + i);
			// Two birds at y 3 and 1.5.
			bird.transform.position = new Vector3(0, 3 - 1.5f * i, 1);
			bird.AddComponent<BirdScript>();
		}
	}

	// The character spins while a press that began on its trigger box (screen rect 160,200 160x240) is held.
	static TouchRotateObjectScript Rotator(string name)
	{
		GameObject character = new GameObject(name);
		character.transform.position = new Vector3(0, 1, 0);
		character.AddComponent<Renderer>();
		TouchRotateObjectScript rotate = character.AddComponent<TouchRotateObjectScript>();
		// The 2×3 trigger at 80 px per unit under MakeCamera's setup gives 160×240 pixels. Centred
		// at world (0,1), that is GUI (240,320), which yields the rect above.
		GameObject trigger = Child(name + "ClickTrigger", character.transform, new Vector3(0, 1, 0), new Vector3(2, 3, 1));
		trigger.AddComponent<ClickTriggerScript>();
		trigger.AddComponent<BoxCollider>();
		rotate.clickTrigger = trigger.transform;
		return rotate;
	}

	static void Demo()
	{
		// Unlike Loading's, this HeartController is a plain object without DontDestroy, with a
		// regen time of 10 instead of 1200 and bonus hearts allowed up to 3.
		HeartController heart = new GameObject("HeartController").AddComponent<HeartController>();
		heart.maxHeart = 5;
		heart.hearthRegenTime = 10;
		heart.allowBonusHearth = true;
		heart.maxBonusHearth = 3;
		heart.showHeartHere = true;
		heart.menuSceneName = "Menu";
		new GameObject("HearthDemoUI").AddComponent<HearthDemoUI>();
		new GameObject("CreateInitialText").AddComponent<CreateInitialText>();

		MakeCamera("Main Camera", "MainCamera");
		GameObject foreground = new GameObject("Foreground");
		foreground.transform.position = new Vector3(0, -3, 1);
		foreground.AddComponent<ForegroundScript>();

		new GameObject("Development").AddComponent<DRABETRODevelopment>();
		new GameObject("Delay").AddComponent<DRABETRODelay>();
		new GameObject("RRControl").AddComponent<RRControlScript>();
		// The ground prefab is built through Engine.Asset and handed over as a Transform.
		new GameObject("RandomGenerate").AddComponent<RandomGenerateScript>().groundPrefab = Engine.Asset(() => {
			GameObject ground = new GameObject("Ground");
			ground.transform.localScale = new Vector3(1.5f, 0.3f, 1);
			ground.AddComponent<BoxCollider>();
			ground.AddComponent<Renderer>();
			return ground.transform;
		});
	}
}
