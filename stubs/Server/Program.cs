// Stand-in for the app's backend server, run alone: dotnet run --project stubs/Server -- --port N [--version V]
using System;
using System.Threading;

namespace Server
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = 8080;
			string version = "1.0124.0110"; // the app's (Settings.vision)
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--version") version = args[++i];
			var server = StubServer.Start(port, version);
			Console.WriteLine("stub server at " + server.BaseUrl + " (version " + version + ", API " + server.BaseUrl + server.Folder + "/)");
			var stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.Wait();
			server.Stop();
		}
	}
}
