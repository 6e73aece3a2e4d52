using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes on the engine stand-in the way the start does, one fresh game a call,
// with the game's statics put back to their first values (Unity reloads them on every play).
static class Host
{
	public const string Secret = "example-secret";
	static Dictionary<FieldInfo, object> statics;
	static GameServer server;
	public static string url;
	public static StringWriter output;

	public static string NewData()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"))).FullName;
	}

	public static void Boot(string scene, string data = null, bool offline = false, string serverUrl = null)
	{
		if (statics == null) {
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(Heart).Assembly.GetTypes()) {
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
						statics[f] = f.GetValue(null);
			}
			server = new GameServer(Secret, Path.Combine(AppContext.BaseDirectory, "gamesettings.json"));
			url = server.Start();
		}
		foreach (KeyValuePair<FieldInfo, object> kv in statics)
			kv.Key.SetValue(null, kv.Value);
		Engine.Reset();
		Application.persistentDataPath = data ?? NewData();
		Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.seed = 1;
		output = new StringWriter();
		Console.SetOut(output);
		Scenes.Register((serverUrl ?? url) + "/api", Secret);
		Engine.Start(scene);
	}

	public static string ClosedUrl()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port;
	}

	// The way a player reaches the game: Loading, Menu, START, then PlayScene has loaded its data.
	public static void ToPlay(string data = null)
	{
		Boot("Loading", data);
		Run(2);
		Click("START");
		Run(3);
		Assert.Equal("PlayScene", Application.loadedLevelName);
	}

	// A tap below the player; the very first one shows the control choice, answered with tilt.
	public static void TapToStart()
	{
		Engine.Click(240, 700);
		if (Shows("tiltBtn"))
			Click("tiltBtn");
		Run(0.2f);
	}

	public static string Printed { get { return output.ToString(); } }

	public static void Run(float seconds) { Engine.Run(seconds); }

	public static GUIRecord Find(string text)
	{
		return Engine.drawn.FirstOrDefault(r => r.text == text || r.texture == text);
	}

	public static bool Shows(string text) { return Find(text) != null; }

	// Clicks the centre of what the last frame drew under that text or texture name.
	public static void Click(string text)
	{
		GUIRecord r = Find(text);
		Assert.True(r != null, "nothing drawn as " + text + ": " + string.Join(" | ", Engine.drawn));
		Engine.Click(r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2);
	}
}
