// Stands in for the game's backend server: registers players and hands out game settings, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MiniJSONDecode;

public class GameServer
{
	readonly string secret;
	readonly Dictionary<string, object> file;
	readonly Dictionary<string, object> settings;
	readonly string hash;
	HttpListener listener;

	public GameServer(string secret, string settingsFile)
	{
		this.secret = secret;
		file = Json.Deserialize(File.ReadAllText(settingsFile)) as Dictionary<string, object> ?? new Dictionary<string, object>();
		settings = file.TryGetValue("settings", out object s) ? s as Dictionary<string, object> : null;
		if (settings != null && settings.Count > 0)
			hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Json.Serialize(settings)))).ToLowerInvariant();
	}

	public string Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string url = "http://127.0.0.1:" + port;
		listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		Task.Run(Serve);
		return url;
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = await reader.ReadToEndAsync();
			byte[] answer = Encoding.UTF8.GetBytes(Json.Serialize(Answer(context.Request.Url.AbsolutePath, ParseForm(body))));
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = answer.Length;
			await context.Response.OutputStream.WriteAsync(answer);
			context.Response.Close();
		}
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	Dictionary<string, object> Answer(string path, Dictionary<string, string> form)
	{
		string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
		string route = parts.Length > 0 ? parts[parts.Length - 1] : "";
		form.TryGetValue("data", out string data);
		form.TryGetValue("secret", out string sent);
		string expected = Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes((data ?? "") + secret)));
		if (data == null || sent != expected)
			return Error(route, "invalid secret");
		if (route == "create_player")
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 16);
			Console.WriteLine("[server] create_player -> " + id);
			return new Dictionary<string, object> { { "response", "OK" }, { "player_id", id } };
		}
		if (route == "get_gamesettings" && parts.Length >= 2)
		{
			string id = parts[parts.Length - 2];
			Dictionary<string, object> request = Json.Deserialize(data) as Dictionary<string, object>;
			object posted = request != null && request.TryGetValue("hash", out object h) ? h : null;
			string status = hash == null ? "none" : hash.Equals(posted?.ToString()) ? "uptodate" : "new";
			Console.WriteLine("[server] get_gamesettings " + id + " -> " + status);
			Dictionary<string, object> answer = new Dictionary<string, object> { { "response", "OK" }, { "status", status } };
			if (status == "new")
			{
				answer["settings"] = settings;
				answer["hash"] = hash;
				answer["settings_name"] = file.TryGetValue("settings_name", out object name) ? name : "";
				if (file.TryGetValue("countly_appkeys", out object keys)) answer["countly_appkeys"] = keys;
			}
			return answer;
		}
		return Error(route, "unknown request " + path);
	}

	static Dictionary<string, object> Error(string route, string message)
	{
		Console.WriteLine("[server] " + route + " -> ERROR " + message);
		return new Dictionary<string, object> { { "response", "ERROR" }, { "message", message } };
	}
}
