// Drives the app as a user would: the stub server runs in the test process on a free port, the player runs as
// a separate process (dotnet Player.dll --server URL --data DIR) with typed commands in and the screen out.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Server;

public sealed class AppRun : IDisposable
{
	public readonly StubServer Server;
	// The player's data folder (PlayerPrefs, image cache); kept across Restart.
	public readonly string Data = Directory.CreateTempSubdirectory().FullName;
	// The player's stderr so far (logs, script exceptions).
	public string Log { get { lock (log) return log.ToString(); } }

	readonly StringBuilder log = new StringBuilder();
	Process player;
	BlockingCollection<string> lines;

	public AppRun(string version = null)
	{
		Server = StubServer.Start(0, version ?? Settings.vision);
		Restart();
	}

	// Starts the player again on the same data folder ("next start"); returns what it prints up to its first prompt.
	public string Restart()
	{
		Stop();
		var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8, StandardInputEncoding = new UTF8Encoding(false) };
		foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--server", Server.BaseUrl, "--data", Data }) info.ArgumentList.Add(a);
		player = Process.Start(info);
		player.StandardInput.AutoFlush = true;
		var mine = lines = new BlockingCollection<string>();
		player.OutputDataReceived += (s, e) => { if (e.Data == null) mine.CompleteAdding(); else mine.Add(e.Data); };
		player.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (log) log.AppendLine(e.Data); };
		player.BeginOutputReadLine();
		player.BeginErrorReadLine();
		return Answer();
	}

	// Sends one command line (show, tap NAME, type NAME TEXT, call C.M [ARG], send O M ARG, back, wait S, quit)
	// and returns the screen text up to the next prompt (or up to the player's end).
	public string Do(string command)
	{
		player.StandardInput.WriteLine(command);
		return Answer();
	}

	// Sends the commands in order; returns what the last one printed.
	public string Do(params string[] commands)
	{
		string screen = null;
		foreach (var c in commands) screen = Do(c);
		return screen;
	}

	// First run from scene 0 to the home page: leave the advertisement, tap the guide's last slide; returns `show`.
	public string ToHome()
	{
		Do("call LodingAdt.TurnToLogin");
		Do("tap Slide3");
		return Do("show");
	}

	// From the home page: opens the login page (bottom menu 我的), logs in; returns `show` (the app is then on My_MainPage).
	public string LogIn(string phone = "13800138000", string password = "123456")
	{
		Do("tap MenuMine");
		Do("type SpriteUserNameBg " + phone);
		Do("type LoginSpriteMimaBg " + password);
		Do("tap LoginButton");
		return Do("show");
	}

	// Runs the commands while the server has forgotten its sessions (so its requests for a logged-in user
	// fail with 请先登录), then gives the sessions back; returns what the last command printed.
	public string WithoutSessions(params string[] commands)
	{
		Dictionary<string, long> kept;
		lock (Server.Store) { kept = new Dictionary<string, long>(Server.Store.Sessions); Server.Store.Sessions.Clear(); }
		string screen = Do(commands);
		lock (Server.Store) foreach (var s in kept) Server.Store.Sessions[s.Key] = s.Value;
		return screen;
	}

	string Answer()
	{
		var text = new StringBuilder();
		var until = DateTime.UtcNow.AddSeconds(90);
		while (lines.TryTake(out var line, Math.Max(0, (int)(until - DateTime.UtcNow).TotalMilliseconds)) && line != UnityEngine.Host.Prompt)
			text.AppendLine(line);
		return text.ToString();
	}

	void Stop()
	{
		if (player == null) return;
		try { player.StandardInput.Close(); if (!player.WaitForExit(10000)) player.Kill(true); } catch (Exception) { }
		player.Dispose();
	}

	public void Dispose()
	{
		Stop();
		Server.Stop();
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}
}
