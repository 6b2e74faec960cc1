// The player: does the host's part only. It keeps China time as the phone does, starts the stub server unless
// --server URL is given, points DownloadText at the server, gives the engine its data folder, registers the two
// scenes of the prefab list and runs the frame loop with typed commands (show, tap, type, call, send, back, wait,
// quit).
// Options: --server URL | --port N (the started server's port, default a free one) | --version V (the
// version the started server announces, default the app's) | --data DIR (persistent data folder).
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		// The phone keeps China time: the app counts days and dates (practice records, activity dates) as there.
		Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
		TimeZoneInfo.ClearCachedData();
		string server = null, version = Settings.vision;
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) is string home && home != "" ? home : ".", ".artsapp");
		int port = 0;
		for (int i = 0; i + 1 < args.Length; i++)
			switch (args[i])
			{
				case "--server": server = args[++i]; break;
				case "--port": port = int.Parse(args[++i]); break;
				case "--version": version = args[++i]; break;
				case "--data": data = args[++i]; break;
			}
		Server.StubServer stub = null;
		if (server == null)
		{
			stub = Server.StubServer.Start(port, version);
			server = stub.BaseUrl;
			// The server measures practice in the app's simulated time (from now on, as `wait` lets it pass).
			long started = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			stub.Store.Clock = () => started + (long)(Time.time * 1000.0);
			Console.Error.WriteLine("stub server at " + server + " (version " + version + ")");
		}
		Directory.CreateDirectory(data);
		Host.SetFolders(data, null);
		DownloadText.path = server.EndsWith("/") ? server : server + "/";
		Host.AddScene(0, "LodingAdt", "Scenes/LodingAdt");
		Host.AddScene(1, "Index", "Scenes/Index");
		Host.Run(Console.In, Console.Out);
		stub?.Stop();
	}
}
