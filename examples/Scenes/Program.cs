// The start: does Unity's part for the scripts. It registers a builder for each scene name, loads
// the scene named on the command line, runs the frames and prints what happened.
// It hands the player's timed inputs to the Host and keeps saves in saves/ between runs.
// Usage: dotnet run --project examples/Scenes -- <scene> [frames] [every] [<frame>:<action> ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Maps scene names to builder methods and loads one by name; Report is the only state it keeps
/// between calls, and Load clears it on each load.
/// </summary>
public static class SceneLoader
{
	// A scene builder may set this to describe its units' states in the printout.
	public static Func<string> Report;

	/// <summary>
	/// Load calls this before each scene load, so every name is registered before Host.LoadScene
	/// looks one up.
	/// </summary>
	public static void RegisterAll()
	{
		// Battle (the files with no suffix)
		Host.RegisterScene("Battle", BattleScene.Build);

		// FA
		Host.RegisterScene("WingCommander_FA", Scenes_FA.WingCommander);
		Host.RegisterScene("FlightLoop_FA", Scenes_FA.FlightLoop);

		// LE
		Host.RegisterScene("MainMenu_LE", Scenes_LE.MainMenu);
		for (int n = 1; n <= 15; n++)
		{
			// The loop variable is copied on each pass because a for-loop shares one variable
			// across passes, so lambdas capturing n would all see 16 once the loop ends; with the
			// copy, n = 7 registers "Mission_07_LE", which builds mission 7.
			int number = n;
			Host.RegisterScene("Mission_" + number.ToString("00") + "_LE", () => Scenes_LE.Mission(number));
		}
		Host.RegisterScene("MissionEnding_LE", Scenes_LE.Ending);

	}

	/// <summary>
	/// Report is cleared before the scene builds because the builder may set it during
	/// Host.LoadScene, and the previous scene's reporter must not remain. The saves directory is
	/// created if absent, and its absolute path becomes the persistent data path before the scene's
	/// scripts start.
	/// </summary>
	public static void Load(string scene, int seed = 1, string saves = null)
	{
		RegisterAll();
		Report = null;
		Host.Reset(seed);
		if (saves != null) Host.PersistentDataPath = Directory.CreateDirectory(saves).FullName;
		Host.LoadScene(scene);
	}
}

public static class Program
{
	const string Usage = "usage: Scenes <scene> [frames] [every] [<frame>:<action> ...]   (scenes: Battle, WingCommander_FA, FlightLoop_FA, MainMenu_LE, Mission_01_LE .. Mission_15_LE, MissionEnding_LE; actions: click=<button text or texture>, click=<x>,<y>, down=<KeyCode>, up=<KeyCode>, mouse=<x>,<y>, axis=<name>,<value>, tilt=<x>, touch=<object>, untouch=<object>, drag=<object>,<dx>,<dy>)";

	/// <summary>
	/// Only the second and third arguments may be plain non-negative numbers, and only before any
	/// timed input: "Battle 200 0 5:click=Next" gives 200 frames, every 0 (raised to 20 below) and
	/// one click at frame 5. The method returns 2 on unreadable arguments, 1 when no scene became
	/// active, and 0 after the run.
	/// </summary>
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine(Usage);
			return 2;
		}
		int frames = 500, every = 0;
		List<KeyValuePair<int, string[]>> inputs = new List<KeyValuePair<int, string[]>>();
		for (int i = 1; i < args.Length; i++)
		{
			string[] input = ReadInput(args[i]);
			// ReadInput has already checked that part 0 is a non-negative integer, so this Parse
			// cannot fail.
			if (input != null) inputs.Add(new KeyValuePair<int, string[]>(int.Parse(input[0]), input));
			else if (i <= 2 && inputs.Count == 0 && int.TryParse(args[i], out int n) && n >= 0) { if (i == 1) frames = n; else every = n; }
			else
			{
				Console.WriteLine("cannot read input: " + args[i]);
				Console.WriteLine(Usage);
				return 2;
			}
		}
		// Zero gives about ten printouts per run: 500 frames print every 50, and 5 frames print
		// every 1, because the quotient 0 is raised to 1.
		if (every == 0) every = Math.Max(1, frames / 10);
		SceneLoader.Load(args[0], 1, "saves");
		int logged = Print(0);
		if (Host.ActiveScene == null) return 1;
		// Holds, for each object name, the pointer position of its last touch input, which a later
		// drag on that object starts from.
		Dictionary<string, Vector2> touches = new Dictionary<string, Vector2>();
		for (int f = 1; f <= frames; f++)
		{
			// Inputs for a frame are applied before that frame runs; frame-0 inputs join those of
			// frame 1, and inputs past the last frame are never applied.
			foreach (KeyValuePair<int, string[]> input in inputs.Where(p => p.Key == f || (f == 1 && p.Key == 0)))
				Console.WriteLine("  input at frame " + f + ": " + input.Value[1] + "=" + input.Value[2] + Apply(input.Value[1], input.Value[2].Split(','), touches));
			Host.Run(1);
			// The last frame is always printed, even when frames is not a multiple of every.
			if (f % every == 0 || f == frames) logged = Print(logged);
		}
		Console.WriteLine("done: " + Host.Frame + " frames, " + Host.Errors.Count + " script exceptions");
		return 0;
	}

	// "<frame>:<action>=<value>" as { frame, action, value }, or null when the start cannot read it.
	static string[] ReadInput(string arg)
	{
		// Limiting the split to three parts keeps any later ':' or '=' inside the value:
		// "12:click=100,200" gives { "12", "click", "100,200" }.
		string[] parts = arg.Split(new[] { ':', '=' }, 3);
		if (parts.Length < 3 || !int.TryParse(parts[0], out int frame) || frame < 0) return null;
		string[] v = parts[2].Split(',');
		float x;
		bool numbers = v.All(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out x));
		// True only when there are at least two parts and every part after the first one (the
		// object or axis name) is a number.
		bool numbersAfterName = v.Length > 1 && v.Skip(1).All(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out x));
		bool ok;
		switch (parts[1])
		{
			case "click": ok = v.Length == 1 || (v.Length == 2 && numbers); break;
			case "down": case "up": ok = v.Length == 1 && Enum.GetNames(typeof(KeyCode)).Contains(v[0]); break;
			case "mouse": ok = v.Length == 2 && numbers; break;
			case "axis": ok = v.Length == 2 && numbersAfterName; break;
			case "tilt": ok = v.Length == 1 && numbers; break;
			case "touch": case "untouch": ok = v.Length == 1; break;
			case "drag": ok = v.Length == 3 && numbersAfterName; break;
			default: ok = false; break;
		}
		return ok ? parts : null;
	}

	// Hands one input to the Host (or to the named object's pointer handlers, as a touch); returns a note for the printout.
	static string Apply(string action, string[] v, Dictionary<string, Vector2> touches)
	{
		Func<int, float> num = i => float.Parse(v[i], CultureInfo.InvariantCulture);
		switch (action)
		{
			case "click":
				if (v.Length == 2) { Host.Click(num(0), num(1)); return ""; }
				return Host.ClickButton(v[0]) ? "" : " (no such button on screen)";
			case "down": Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), v[0])); return "";
			case "up": Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), v[0])); return "";
			case "mouse": Host.MousePosition = new Vector3(num(0), num(1), 0f); return "";
			case "axis": Host.SetAxis(v[0], num(1)); return "";
			case "tilt": Host.Acceleration = new Vector3(num(0), Host.Acceleration.y, Host.Acceleration.z); return "";
		}
		GameObject target = GameObject.Find(v[0]);
		if (target == null) return " (no such active object)";
		Vector2 point = new Vector2(Host.MousePosition.x, Host.MousePosition.y);
		if (action == "touch")
		{
			touches[v[0]] = point;
			IPointerDownHandler down = target.GetComponent<IPointerDownHandler>();
			if (down == null) return " (no pointer handler)";
			down.OnPointerDown(new PointerEventData { position = point });
		}
		else if (action == "untouch")
		{
			IPointerUpHandler up = target.GetComponent<IPointerUpHandler>();
			if (up == null) return " (no pointer handler)";
			up.OnPointerUp(new PointerEventData { position = point });
		}
		else
		{
			IDragHandler drag = target.GetComponent<IDragHandler>();
			if (drag == null) return " (no drag handler)";
			// After a touch at (100,50), "drag=Joystick_LE,20,-10" sends (120,40); with no earlier
			// touch on that object, the drag starts from the mouse position.
			if (touches.ContainsKey(v[0])) point = touches[v[0]];
			drag.OnDrag(new PointerEventData { position = new Vector2(point.x + num(1), point.y + num(2)) });
		}
		return "";
	}

	static int Print(int logged)
	{
		// Lists the active root objects by name, with repeated names collapsed: three root objects
		// named "Bullet" print as "Bullet x3".
		IEnumerable<string> objects = Host.Objects().Where(o => o.transform.parent == null && o.activeInHierarchy).Select(o => o.name).GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
		Console.WriteLine("frame " + Host.Frame + " t=" + Time.time.ToString("F2") + "s scene=" + Host.ActiveScene + " objects: " + string.Join(", ", objects));
		if (Host.Draws.Count > 0)
			Console.WriteLine("  gui: " + string.Join(" | ", Host.Draws.Select(d => d.Kind + " " + (d.Text ?? d.Texture))));
		if (SceneLoader.Report != null) Console.WriteLine("  units: " + SceneLoader.Report());
		// Prints only the Host.Log lines not printed before, and returns the new count for the
		// next call.
		for (; logged < Host.Log.Count; logged++) Console.WriteLine("  log: " + Host.Log[logged]);
		return logged;
	}
}
