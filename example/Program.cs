/*
 * Runs the game from the command line. It parses options, sets the data folder, resources folder
 * and random seed, starts a local GameServer unless --offline is given, registers the scenes
 * against its API and starts the chosen scene. It then reads commands from standard input and
 * drives Engine until quit, end of input or Engine.quit, and finally quits the engine and stops
 * the server.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

static class Program
{
	const string secret = "example-secret";
	static readonly string[] scenes = { "Loading", "Menu", "PlayScene", "Demo" };

	static int Main(string[] args)
	{
		string scene = "Loading", data = "data";
		int seed = 1;
		bool offline = false;
		try {
			for (int i = 0; i < args.Length; i++) {
				switch (args[i]) {
				// ++i takes the option's value. A missing value indexes past args, and the
				// resulting IndexOutOfRangeException leads to the usage text and exit code 2.
				case "--scene": scene = args[++i]; break;
				case "--data": data = args[++i]; break;
				case "--seed": seed = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
				case "--offline": offline = true; break;
				default: throw new FormatException();
				}
			}
			if (Array.IndexOf(scenes, scene) < 0)
				throw new FormatException();
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.Error.WriteLine("usage: dotnet run --project example -- [--scene " + string.Join("|", scenes) + "] [--data DIR] [--seed N] [--offline]");
			return 2;
		}

		// CreateDirectory returns the folder whether or not it already existed.
		Application.persistentDataPath = Directory.CreateDirectory(data).FullName;
		Engine.resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		UnityEngine.Random.seed = seed;

		GameServer server = null;
		string baseUrl;
		if (offline) {
			Application.internetReachability = NetworkReachability.NotReachable;
			// Port 0 lets the system pick a free loopback port. The listener stops at once, so the
			// URL names a port that nothing here serves.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		} else {
			server = new GameServer(secret, Path.Combine(AppContext.BaseDirectory, "gamesettings.json"));
			baseUrl = server.Start();
		}

		Scenes.Register(baseUrl + "/api", secret);
		Engine.Start(scene);

		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// A null separator splits on whitespace, and blank lines are skipped.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			if (w[0] == "quit")
				break;
			try {
				Run(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("error: bad arguments in \"" + line.Trim() + "\"");
			}
		}

		if (!Engine.quit)
			Engine.Quit();
		if (server != null)
			server.Stop();
		return 0;
	}

	static float Arg(string[] w, int i)
	{
		return float.Parse(w[i], CultureInfo.InvariantCulture);
	}

	static void Run(string[] w)
	{
		switch (w[0]) {
		case "wait": Engine.Run(Arg(w, 1)); break;
		case "click": Engine.Click(Arg(w, 1), Arg(w, 2)); break;
		// Pointer and pause commands are followed by one Engine.Step, while click, tilt and wait
		// are not.
		case "down": Engine.MouseDown(Arg(w, 1), Arg(w, 2)); Engine.Step(); break;
		case "move": Engine.MouseMove(Arg(w, 1), Arg(w, 2)); Engine.Step(); break;
		case "up": Engine.MouseUp(); Engine.Step(); break;
		case "tilt": Engine.Tilt(Arg(w, 1)); break;
		case "pause": Engine.ApplicationPause(true); Engine.Step(); break;
		case "resume": Engine.ApplicationPause(false); Engine.Step(); break;
		case "screen":
			foreach (GUIRecord r in Engine.drawn)
				Console.WriteLine("screen: " + r);
			break;
		default: Console.WriteLine("error: unknown command \"" + w[0] + "\" (wait, click, down, move, up, tilt, pause, resume, screen, quit)"); break;
		}
	}
}
