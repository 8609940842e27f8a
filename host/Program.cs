// Example host playing Unity's part: dotnet run --project host -- [Behaviour] [frames] [--server ADDR] (or HOST_BEHAVIOUR, HOST_FRAMES, GAME_SERVER, HOST_DATA).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// Parses the command line and environment into server, behaviour and frame count, points the game
/// at the server, then steps the engine loop at a fixed 60 frames per second in real time.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		// Works on a copy so the --server pair can be cut out, leaving the behaviour name and the
		// frame count as the first two positional arguments.
		var rest = new List<string>(args);
		string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1";
		int at = rest.IndexOf("--server");
		if (at >= 0 && at + 1 < rest.Count) { server = rest[at + 1]; rest.RemoveRange(at, 2); }
		// Writes the chosen server back so game code reading GAME_SERVER sees the same value as
		// the command line.
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		string behaviour = rest.Count > 0 ? rest[0] : Environment.GetEnvironmentVariable("HOST_BEHAVIOUR") ?? "MSDKLogin";
		// int.Parse throws on a non-numeric frame count, ending the run before anything is loaded.
		int frames = int.Parse(rest.Count > 1 ? rest[1] : Environment.GetEnvironmentVariable("HOST_FRAMES") ?? "300");

		string data = System.IO.Path.GetFullPath(Environment.GetEnvironmentVariable("HOST_DATA") ?? "host-data");
		// CreateDirectory also returns the directory when it already exists, so earlier saved data
		// is reused.
		Application.persistentDataPath = Directory.CreateDirectory(System.IO.Path.Combine(data, "persistent")).FullName;
		Application.dataPath = Directory.CreateDirectory(System.IO.Path.Combine(data, "data")).FullName;

		Assembly game = Assembly.Load("Game");
		Type service = game.GetType("GaltaLorService");
		// Sets the static fields by reflection whether they are public or not; a missing type or
		// field is skipped through the null-conditional calls.
		service?.GetField("IP", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(null, server);
		service?.GetField("HTTP_IP", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(null, "http://" + server + "/");

		Type type = game.GetType(behaviour);
		// Only a type deriving from MonoBehaviour can be attached as a component, so anything else
		// ends the run with exit code 1.
		if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			Console.Error.WriteLine("host: no behaviour named " + behaviour + " in the game");
			return 1;
		}
		Console.WriteLine("host: starting " + behaviour + " for " + frames + " frames (server " + server + ")");
		const float dt = 1f / 60f;
		new GameObject(behaviour).AddComponent(type);
		var clock = Stopwatch.StartNew();
		for (int i = 1; i <= frames; i++)
		{
			EngineLoop.Step(dt);
			// Frame i should end at i * dt seconds of wall time; for example, frame 60 is due at
			// 1000 ms, so if 980 ms have passed the loop sleeps 20 ms, and if the loop is behind
			// it does not sleep.
			int wait = (int)(i * dt * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0) Thread.Sleep(wait);
		}
		PlayerPrefs.Save(); // Unity writes its own PlayerPrefs when the application quits
		// loadedLevelName may be null when no level was loaded, which prints as (none).
		Console.WriteLine("host: " + behaviour + " ran " + frames + " frames, level " + (Application.loadedLevelName ?? "(none)"));
		return 0;
	}
}
