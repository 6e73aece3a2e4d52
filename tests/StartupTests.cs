/*
 * Each test boots the game through Host from the Loading scene (or from Demo), runs it for a short
 * time against a local GameServer, a closed address or no network, then checks the scene reached,
 * the printed log, the stored Setting.txt and the settings values read back. Host.Boot starts
 * every run fresh; passing an existing data folder lets a later boot see what an earlier one
 * stored.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Loading: registration with the backend, remote settings and their fallbacks.
public class StartupTests
{
	[Fact]
	public void FirstStartRegistersThenRestartKeepsPlayerAndIsUpToDate()
	{
		// A new data folder makes the first boot a first start; reusing it at the second boot
		// means the player id and settings stored by the first are found.
		string data = Host.NewData();
		Host.Boot("Loading", data);
		Host.Run(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
		string id = PlayerDataController.instance.playerid;
		Assert.False(string.IsNullOrEmpty(id));
		Assert.Contains("get_gamesettings " + id + " -> new", Host.Printed);
		// The stored file differs from the shipped one, which shows the server's "new" answer was
		// written to disk.
		Assert.NotEqual(File.ReadAllText(Path.Combine(Engine.resourcesFolder, "Setting.txt")), File.ReadAllText(Path.Combine(data, "Setting.txt")));
		Assert.Equal("countly-ab-key", GameSetting.instance.GetSetting("sub_countly_key", "").ToString());
		Assert.Equal("local_default", Analytic.instance.setName);
		Assert.True(Analytic.instance.mainInstance.started && Analytic.instance.subInstance.started);

		Host.Boot("Loading", data);
		Host.Run(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(id, PlayerDataController.instance.playerid);
		// The stored id is kept, and the server answers "uptodate", so the stored settings stay in
		// use.
		Assert.Contains("get_gamesettings " + id + " -> uptodate", Host.Printed);
		Assert.Equal("1200", GameSetting.instance.GetSetting("BatteryRefillTime", 0).ToString());
	}

	[Fact]
	public void OfflineAndFailingServerStillReachMenu()
	{
		Host.Boot("Loading", offline: true, serverUrl: Host.ClosedUrl());
		Host.Run(0.5f);
		Assert.Contains("Can not reach Backend server", Host.Printed);
		Assert.Equal("Menu", Application.loadedLevelName);

		// A server built with a secret other than Host.Secret rejects registration, yet loading
		// still continues to the menu.
		GameServer wrong = new GameServer("another-secret", Path.Combine(System.AppContext.BaseDirectory, "gamesettings.json"));
		string url = wrong.Start();
		Host.Boot("Loading", serverUrl: url);
		Host.Run(0.5f);
		wrong.Stop();
		Assert.Contains("Register Fail : ", Host.Printed);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// A registered player whose settings request fails keeps the local settings: ERROR answer,
	// no settings on the server ("none"), unreachable server, and no network at all.
	[Fact]
	public void SettingsAnswersOtherThanNewKeepLocalSettings()
	{
		string data = Host.NewData();
		Host.Boot("Loading", data);
		Host.Run(0.5f);
		// Captured after a successful first boot; every failing case below must leave this file
		// unchanged.
		string stored = File.ReadAllText(Path.Combine(data, "Setting.txt"));

		GameServer wrong = new GameServer("another-secret", Path.Combine(System.AppContext.BaseDirectory, "gamesettings.json"));
		string empty = Path.Combine(data, "empty.json");
		File.WriteAllText(empty, "{\"settings_name\":\"none\"}");
		GameServer none = new GameServer(Host.Secret, empty);
		// urls and said are paired by index: the wrong secret and the closed address print one
		// message, and the "none" answer prints the other.
		string[] urls = { wrong.Start(), none.Start(), Host.ClosedUrl() };
		string[] said = { "Will use local setting instead.", "use local settings instead", "Will use local setting instead." };
		for (int i = 0; i < urls.Length; i++) {
			Host.Boot("Loading", data, serverUrl: urls[i]);
			Host.Run(0.5f);
			Assert.Contains(said[i], Host.Printed);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Equal("local_default", GameSetting.instance.GetSetName());
			Assert.Equal(stored, File.ReadAllText(Path.Combine(data, "Setting.txt")));
		}
		wrong.Stop();
		none.Stop();

		// Offline with stored data, the stored settings are still loaded, so Map_Zone_F reads from
		// them.
		Host.Boot("Loading", data, offline: true);
		Host.Run(0.5f);
		Assert.Contains("No Internet Access", Host.Printed);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("2000", GameSetting.instance.GetSetting("Map_Zone_F", 0).ToString());
	}

	[Fact]
	public void UpToDateAnswerTakesSetNameFromStoredSettings()
	{
		Host.Boot("Demo");
		GameSetting.instance.settings = new System.Collections.Generic.Dictionary<string, object> { { "hash", "h" }, { "settings_name", "stored" } };
		// The private completion handler is invoked directly with an "uptodate" answer that
		// carries no name, so the set name must come from the settings already held.
		typeof(GameSetting).GetMethod("OnLoadSettingFromServerComplete", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(GameSetting.instance, new object[] { true, "{\"response\":\"OK\",\"status\":\"uptodate\"}" });
		Assert.Equal("stored", GameSetting.instance.GetSetName());
	}

	[Fact]
	public void CreateInitialTextPrintsTheInitialSettingsFile()
	{
		Host.Boot("Demo");
		Host.Run(0.1f);
		string initial = File.ReadAllText(Path.Combine(Engine.resourcesFolder, "Setting.txt"));
		// Carriage returns are stripped so the match holds with either line ending.
		Assert.Contains(initial + "\n", Host.Printed.Replace("\r", ""));
		// Decrypting the shipped file shows that the printed text is the initial settings, named
		// "init".
		Assert.Contains("\"settings_name\":\"init\"", Cryptography.Decrypt(initial, "PWD_KEY", "SALT_KEY", "IV_KEY_PLACEHOLD"));
	}
}
