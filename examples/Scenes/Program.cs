// The start: does Unity's part for the scripts. It registers a builder for each scene name, loads
// the scene named on the command line, runs the frames and prints what happened.
// Usage: dotnet run --project examples/Scenes -- <scene> [frames] [every]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SceneLoader
{
	// A scene builder may set this to describe its units' states in the printout.
	public static Func<string> Report;

	public static void RegisterAll()
	{
		// Battle (the files with no suffix)
		Host.RegisterScene("Battle", BattleScene.Build);

		// FA

		// LE
		Host.RegisterScene("MainMenu_LE", Scenes_LE.MainMenu);
		for (int n = 1; n <= 15; n++)
		{
			int number = n;
			Host.RegisterScene("Mission_" + number.ToString("00") + "_LE", () => Scenes_LE.Mission(number));
		}
		Host.RegisterScene("MissionEnding_LE", Scenes_LE.Ending);

	}

	public static void Load(string scene, int seed = 1)
	{
		RegisterAll();
		Report = null;
		Host.Reset(seed);
		Host.LoadScene(scene);
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: Scenes <scene> [frames] [every]   (scenes: Battle, WingCommander_FA, FlightLoop_FA, MainMenu_LE, Mission_01_LE .. Mission_15_LE, MissionEnding_LE)");
			return 2;
		}
		int frames = args.Length > 1 ? int.Parse(args[1]) : 500;
		int every = args.Length > 2 ? int.Parse(args[2]) : Math.Max(1, frames / 10);
		SceneLoader.Load(args[0]);
		int logged = Print(0);
		if (Host.ActiveScene == null) return 1;
		for (int f = 1; f <= frames; f++)
		{
			Host.Run(1);
			if (f % every == 0 || f == frames) logged = Print(logged);
		}
		Console.WriteLine("done: " + Host.Frame + " frames, " + Host.Errors.Count + " script exceptions");
		return 0;
	}

	static int Print(int logged)
	{
		IEnumerable<string> objects = Host.Objects().Where(o => o.transform.parent == null && o.activeInHierarchy).Select(o => o.name).GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
		Console.WriteLine("frame " + Host.Frame + " t=" + Time.time.ToString("F2") + "s scene=" + Host.ActiveScene + " objects: " + string.Join(", ", objects));
		if (Host.Draws.Count > 0)
			Console.WriteLine("  gui: " + string.Join(" | ", Host.Draws.Select(d => d.Kind + " " + (d.Text ?? d.Texture))));
		if (SceneLoader.Report != null) Console.WriteLine("  units: " + SceneLoader.Report());
		for (; logged < Host.Log.Count; logged++) Console.WriteLine("  log: " + Host.Log[logged]);
		return logged;
	}
}
