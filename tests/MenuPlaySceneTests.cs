/*
 * Starts in PlayScene through Host.ToPlay and presses buttons by name, stepping a frame after each
 * so the press takes effect. Results are read from PlayerPrefs, the static SoundControl flags, the
 * scripts' action singletons, the printed log and the events recorded by Analytic's main and sub
 * instances. One test boots again from Loading against its own GameServer, whose settings lack the
 * ab_test entry, to show that events then reach the main instance only.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// PlayScene before a run: the drop-down menu, character selection, item shop, sound and the analytics they report.
public class MenuPlaySceneTests
{
	static void Click(string what)
	{
		Host.Click(what);
		Engine.Step();
	}

	// Opens the drop-down and presses one of its buttons.
	static void Menu(string button)
	{
		Click("dropDownOpen");
		// The button is pressed only after 0.4 s, the time these tests allow for the drop-down to
		// open.
		Host.Run(0.4f);
		Click(button);
	}

	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	[Fact]
	public void EventsReachBothCountlyInstancesOnlyWithSubKey()
	{
		Host.ToPlay();
		Menu("musicOn");
		// Buys the booster for 2000 in the item shop; the two backBtn presses leave the shop
		// before the run is started.
		Click("shopBtn");
		Click("itemShopBtn");
		PlayerData.action.gold = 2000;
		Click("boosterBtn");
		Click("buyBtn");
		Click("backBtn");
		Click("backBtn");
		Host.TapToStart();
		PlayerControllerScript.action.PlayerDie();
		// Gives the death 0.6 s so that the EndSession event is recorded before the events are
		// read.
		Host.Run(0.6f);
		GarnoviaCountly main = Analytic.instance.mainInstance, sub = Analytic.instance.subInstance;
		// Assert.Subset takes the expected set first: all five keys must be among the main
		// instance's event keys.
		Assert.Subset(main.events.Select(e => e.Key).ToHashSet(), new[] { "Sound", "BuyExtra", "StartGame", "UseExtra", "EndSession" }.ToHashSet());
		// The sub instance must hold the same events, compared element by element in the same
		// order.
		Assert.Equal(main.events, sub.events);
		// Music was switched off from the drop-down, so the Sound event's Background value is
		// "False".
		Assert.Equal("False", main.events.First(e => e.Key == "Sound").Segmentation["Background"]);
		Assert.Equal("2000", main.events.First(e => e.Key == "BuyExtra").Segmentation["Price"]);
		Assert.Equal("Booster", main.events.First(e => e.Key == "UseExtra").Segmentation["Extra"]);

		string data = Host.NewData(), file = Path.Combine(data, "settings.json");
		// Removes the ab_test entry from the shipped settings by exact text; if the file's spacing
		// differed, Replace would change nothing.
		File.WriteAllText(file, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "gamesettings.json")).Replace(", \"ab_test\": \"countly-ab-key\"", ""));
		GameServer noSub = new GameServer(Host.Secret, file);
		// A second server serves the edited file; it is stopped after 0.5 s, once loading has
		// reached past the settings fetch.
		Host.Boot("Loading", data, serverUrl: noSub.Start());
		Host.Run(0.5f);
		noSub.Stop();
		GameAnalytic.action.StartGame();
		Assert.Contains(Analytic.instance.mainInstance.events, e => e.Key == "StartGame");
		// Without the ab_test key the sub instance gets no events, while the main one still
		// records StartGame.
		Assert.Empty(Analytic.instance.subInstance.events);
	}

	[Fact]
	public void DropDownOpensClosesSwitchesSoundSavesControlLinksAndExits()
	{
		Host.ToPlay();
		// Pressing soundOn turns sound off but leaves the drop-down open, as the next assert
		// shows.
		Menu("soundOn");
		Assert.True(MenuGUIScript.action.open);
		Click("musicOn");
		// musicOn then turns the loop off too: both static flags are false and both prefs read 0.
		Assert.False(SoundControl.isSound || SoundControl.isSoundLoop);
		Assert.Equal(0, Pref("sound") + Pref("soundLoop"));
		Assert.True(Host.Shows("soundOff") && Host.Shows("musicOff"));
		Click("pageBtn");
		// pageBtn only leaves an OpenURL line in the printed log, which is what is checked.
		Assert.Contains("OpenURL https://", Host.Printed);
		Click("dropDownClose");
		Assert.False(MenuGUIScript.action.open);
		// Closing the drop-down shows the player again.
		Assert.True(PlayerControllerScript.action.PlayerTransform.gameObject.activeSelf);
		Host.Run(0.4f);

		Menu("settingBtn");
		// Choosing touch control saves Tilt as 0, sets controlMode 0 and closes both the menu and
		// the control panel.
		Click("touchBtn");
		Assert.Equal(0, Pref("Tilt"));
		Assert.Equal(0, PlayerControllerScript.action.controlMode);
		Assert.False(MenuGUIScript.action.open || MenuGUIScript.action.showMenuControl);

		Click("MenuLogo");
		Host.Run(0.5f);
		// exitBtn needs the MenuLogo press and 0.5 s first; the quit takes effect within the next
		// second.
		Click("exitBtn");
		Host.Run(1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CharacterBuyShortAndEnoughThenChooseAndPlay()
	{
		Host.ToPlay();
		// 9999 is one short of the 10000 that character 1 costs, as the later purchase with
		// exactly 10000 shows.
		PlayerData.action.gold = 9999;
		Menu("shopBtn");
		CharacterSelectionScript pick = CharacterSelectionScript.action;
		Click("PinguButton");
		Click("buyBtn");
		// The failed buy remembers index 1, shows the not-enough popup and leaves Locked1 at 0.
		Assert.Equal(1, pick.buyIndexLevel);
		Assert.True(Host.Shows("notEnoughIceBtn"));
		Assert.Equal(0, Pref("Locked1"));
		Click("closeBtn");
		PlayerData.action.gold = 10000;
		// Saves the 10000 first, so the gold pref's later 0 comes from the purchase.
		PlayerData.action.SaveData();
		Click("PinguButton");
		Click("buyBtn");
		// The purchase unlocks character 1, spends all 10000 gold and selects the character.
		Assert.Equal(1, Pref("Locked1"));
		Assert.Equal(0, Pref("gold"));
		Assert.Equal(1, Pref("currentIndexCharacter"));

		Click("BoboButton");
		Click("selectBtn");
		// Selecting Bobo switches the saved choice back to index 0.
		Assert.Equal(0, Pref("currentIndexCharacter"));
		Click("PinguButton");
		// Play with Pingu picked: after 0.5 s the run has started, index 1 is saved and one heart
		// is spent (5 → 4).
		Click("playBtn");
		Host.Run(0.5f);
		Assert.True(GameProjectorScript.action.start);
		Assert.Equal(1, Pref("currentIndexCharacter"));
		Assert.Equal(0, Pref("gold"));
		Assert.Equal(4, Heart.instance.hearth);
	}

	[Fact]
	public void ItemShopShortfallBuyAndBack()
	{
		Host.ToPlay();
		// 1000 gold against the parachute's 1500 gives a shortfall of 500 in the popup, and no
		// gold is taken.
		PlayerData.action.gold = 1000;
		Menu("shopBtn");
		Click("itemShopBtn");
		Click("parachuteBtn");
		Click("buyBtn");
		Assert.True(Host.Shows("You need 500 more ice!") && Host.Shows("getIceBtn"));
		Assert.Equal(1000, PlayerData.action.gold);
		Click("cancelBtn");
		// Exactly the price, so the purchase below goes through.
		PlayerData.action.gold = 1500;
		Click("parachuteBtn");
		// The second tap restarts the "come on" frames as one chain: two frames in 0.25 s.
		Host.Run(0.25f);
		Assert.Equal(2, FlappyShopScript.action.comeon.currentIndex);
		Click("buyBtn");
		Assert.False(Host.Shows("shopPopup"));
		// items[0] is the parachute: its amount becomes 1, saved as all_parachute, and gold drops
		// 1500 → 0.
		Assert.Equal(1, FlappyShopScript.action.items[0].amount);
		Assert.Equal(1, Pref("all_parachute"));
		Assert.Equal(0, Pref("gold"));
		Click("backBtn");
		// backBtn hides the whole shop, background included.
		Assert.False(FlappyShopScript.action.isShowing || Host.Shows("shopBackground"));
	}

	[Fact]
	public void OneShotCooldownAndSoundChoiceKeptAcrossScenesAndRestarts()
	{
		Host.ToPlay();
		Assert.True(SoundControl.isSound && SoundControl.isSoundLoop);
		SoundControl sound = SoundControl.action;
		sound.PlayOnesShot("click");
		// Played in the same frame as "click", "punch" is dropped by the cooldown;
		// ForcePlayOneShot ignores it.
		sound.PlayOnesShot("punch");
		sound.ForcePlayOneShot("mon be hit");
		Host.Run(0.25f);
		// 0.25 s later the cooldown has passed and a normal one-shot plays again.
		sound.PlayOnesShot("02 extras");
		string[] said = Host.Printed.Split('\n').Where(l => l.StartsWith("PlayOneShot")).ToArray();
		// Only printed PlayOneShot lines are compared, in order.
		Assert.Equal(new[] { "PlayOneShot click", "PlayOneShot mon be hit", "PlayOneShot 02 extras" }, said);

		SoundControl.isSound = SoundControl.isSoundLoop = false;
		// The flags are statics, so switching them off survives the scene reload.
		Application.LoadLevel("PlayScene");
		Host.Run(0.1f);
		Assert.False(SoundControl.isSound || SoundControl.isSoundLoop);
		PlayerPrefs.Save();
		// Saving and then starting on the same persistent data path acts as a restart. The off
		// choice is read back, so no menu sound plays.
		Host.ToPlay(Application.persistentDataPath);
		Assert.DoesNotContain("Play Menu Sound", Host.Printed);
		Click("dropDownOpen");
		Host.Run(0.4f);
		Assert.True(Host.Shows("soundOff") && Host.Shows("musicOff"));
		Assert.Equal(0, Pref("sound") + Pref("soundLoop"));
	}
}
