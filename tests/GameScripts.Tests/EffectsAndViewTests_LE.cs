/*
 * These tests check the _LE HUD, the menu's intro flight, the ending view, effects and steering.
 * Each test loads a scene, moves simulated time forward with Host.Run (frames) or Host.RunSeconds,
 * then checks transforms, the GUI draws recorded in Host.Draws, and whether objects are destroyed.
 * xUnit builds a new instance for each test and disposes it afterwards, so Dispose checks
 * Host.Errors once per test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The _LE HUD markers, the menu's intro flight, the ending view, the effects and the tilt and
// Comma/Period steering, run through MainMenu_LE, Mission_01_LE and MissionEnding_LE.
public class EffectsAndViewTests_LE : System.IDisposable
{
	// No script may throw along the way.
	public void Dispose() { Assert.Empty(Host.Errors); }

	/// <summary>
	/// GameObject.Find returns null for a missing name, so a missing object fails the test here
	/// with a NullReferenceException.
	/// </summary>
	static Transform Find(string name) { return GameObject.Find(name).transform; }
	static Ctrl_Aircraft_LE Plane(string name) { return Find(name).GetComponent<Ctrl_Aircraft_LE>(); }
	/// <summary>
	/// Gathers every component of type T on every object Host lists, including several on one
	/// object.
	/// </summary>
	static List<T> All<T>() { return Host.Objects().SelectMany(g => g.GetComponents<T>()).ToList(); }

	/// <summary>
	/// Tests pass 4.9 or 5.1 seconds so they land on either side of the mission's 5 s start.
	/// </summary>
	static Ctrl_Aircraft_LE Mission(float seconds)
	{
		SceneLoader.Load("Mission_01_LE");
		Host.RunSeconds(seconds);
		return Plane("PlayerAircraft_LE");
	}

	[Fact]
	public void Hud_AfterFiveSeconds_AimsCentredNamesInViewAndMarksTheBorder()
	{
		Mission(4.9f);
		Assert.DoesNotContain(Host.Draws, d => d.Owner is AircraftInfo_LE);
		// 4.9 s plus 0.2 s brackets the moment the HUD first draws.
		Host.RunSeconds(0.2f);
		List<GuiDraw> hud = Host.Draws.Where(d => d.Owner is AircraftInfo_LE).ToList();
		Assert.Equal(Screen.height * 0.5f, hud.Single(d => d.Texture == "PlayerAim_LE").Rect.center.y);
		Assert.Contains(hud, d => d.Kind == "Label" && d.Text == "Bf109_01");
		// Spitfire_01 is off the right of the screen: a full-size marker on the border, no name.
		GuiDraw edge = hud.Single(d => d.Owner.name == "Spitfire_01_LE");
		Assert.Equal((float)Screen.width, edge.Rect.xMax);
		// The marker is height/30 wide: on a 1080-pixel screen, 36 pixels.
		Assert.Equal(Screen.height / 30f, edge.Rect.width);
	}

	[Fact]
	public void IntroFlight_BomberAndEscortCrawlTheFighterRacesAndTheCameraClosesIn()
	{
		SceneLoader.Load("MainMenu_LE");
		Transform bomber = Find("IntroBomber_LE"), escort = Find("IntroEscort_LE"), fast = Find("IntroFastFighter_LE");
		Transform cam = Find("Main Camera"), propeller = bomber.Find("Propeller");
		Vector3 b0 = bomber.position, e0 = escort.position, f0 = fast.position;
		// The distance is taken before any frame runs, so the final check compares against the
		// starting gap.
		float gap = Vector3.Distance(cam.position, b0);
		Host.Run(1);
		// One frame gives 36 degrees at 1800 degrees a second, which means a frame is 0.02 s.
		Assert.Equal(36f, propeller.localEulerAngles.z, 1);     // 1800 °/s
		// With the first frame this makes 2 s: about 2 units at 1 unit/s and about 24 units at 12
		// units/s.
		Host.RunSeconds(1.98f);
		Assert.InRange(Vector3.Distance(bomber.position, b0), 1.9f, 2.1f);     // 1 unit/s
		Assert.InRange(Vector3.Distance(escort.position, e0), 1.9f, 2.1f);
		Assert.InRange(Vector3.Distance(fast.position, f0), 22f, 25f);         // 12 units/s
		Assert.InRange(Vector3.Distance(cam.position, bomber.position), 0.3f * gap, 0.45f * gap);
	}

	[Fact]
	public void EndingView_KeepsTheAircraftInTheMiddle()
	{
		SceneLoader.Load("MissionEnding_LE");
		Transform cam = Find("EndingView_LE"), plane = Find("EndingAircraft_LE");
		for (int f = 0; f < 3; f++)
		{
			Host.RunSeconds(1f);
			Assert.True(Vector3.Angle(cam.forward, plane.position - cam.position) < 0.5f);
		}
	}

	[Fact]
	public void PassEffect_PlaysWhenAPlanePassesTheViewFadesAndGoesAfter3_5s()
	{
		Mission(1f);
		Transform view = Find("MissionView_LE");
		// Puts the Spitfire 4 units above the view so that it passes the view.
		Find("Spitfire_01_LE").position = view.position + view.up * 4f;
		Host.Run(2);
		PassEffect_LE pass = Assert.Single(All<PassEffect_LE>());
		AudioSource sound = pass.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal("PassFighter_LE", sound.clip.name);
		Host.RunSeconds(1f);
		Assert.InRange(sound.volume, 0.33f, 0.36f);
		Host.RunSeconds(2.4f);
		// Unity's overloaded == reports a destroyed object as null. The effect is still there at
		// 3.4 s and gone at 3.5 s.
		Assert.False(pass == null);
		Host.RunSeconds(0.1f);
		Assert.True(pass == null);
	}

	[Fact]
	public void MuzzleFlash_WhileFiring_ScalesOneToThreeAndTurnsOnlyAboutTheBarrel()
	{
		Mission(5.1f);
		Host.KeyDown(KeyCode.Space);
		Host.Run(1);
		Transform flash = Plane("PlayerAircraft_LE").flashL.transform;
		var scales = new HashSet<float>();
		for (int f = 0; f < 10; f++)
		{
			Host.Run(1);
			Vector3 s = flash.localScale;
			Assert.True(s.x == s.y && s.y == s.z && s.x >= 1f && s.x <= 3f, s.ToString());
			// The forward axis does not move, so any turning is about the barrel (local z) only.
			Assert.True(Vector3.Angle(flash.localRotation * Vector3.forward, Vector3.forward) < 0.01f);
			scales.Add(s.x);
		}
		// More than 5 different sizes in 10 frames shows the size changes frame by frame.
		Assert.True(scales.Count > 5);
	}

	// The enemy goes down, the rocket 0.1 s after; the air explosion's debris goes at 2 s, the
	// explosion at 3 s.
	[Fact]
	public void Rocket_HittingAnEnemy_DownsItAndTheBlastsDebrisGoesFirst()
	{
		Ctrl_Aircraft_LE player = Mission(5.1f);
		Ctrl_Aircraft_LE enemy = Plane("Bf109_03_LE");
		Transform gun = player.point_GunL;
		// Places the enemy 12 units ahead of the left gun, facing back toward it.
		enemy.transform.SetPositionAndRotation(gun.position + gun.forward * 12f, Quaternion.LookRotation(-gun.forward));
		player.PlayerRocketfireOn();
		Rocket_LE rocket = Object.FindObjectOfType<Rocket_LE>();
		for (int f = 0; f < 25 && enemy.isLive; f++) Host.Run(1);
		Assert.False(enemy.isLive);
		// Six frames are 0.12 s, just past the rocket's 0.1 s.
		Host.Run(6);
		Assert.True(rocket == null);

		Explosion_LE blast = All<Explosion_LE>().Single(e => Vector3.Distance(e.transform.position, enemy.transform.position) < 3f);
		Transform debris = blast.transform.Find("Debris_LE");
		Host.RunSeconds(1.8f);
		Assert.False(debris == null);
		Host.RunSeconds(0.3f);
		Assert.True(debris == null);
		Assert.False(blast == null);
		Host.RunSeconds(1f);
		Assert.True(blast == null);
	}

	[Fact]
	public void Flak_DownsTheEnemyItCatchesAndGoesAfterThreeSeconds()
	{
		Mission(5.1f);
		Host.Tap(KeyCode.Alpha3);
		FlakExplosion_LE flak = null;
		// Waits up to 60 frames for the first flak burst after the Alpha3 tap.
		for (int f = 0; f < 60 && flak == null; f++) { Host.Run(1); flak = All<FlakExplosion_LE>().FirstOrDefault(); }
		Host.Run(1);     // scattered by its Start
		Ctrl_Aircraft_LE enemy = Plane("Bf109_04_LE");
		Assert.True(enemy.isLive);
		enemy.transform.position = flak.transform.position;
		Host.Run(2);
		Assert.False(enemy.isLive);
		Host.RunSeconds(2.9f);
		Assert.False(flak == null);
		Host.Run(4);     // 3 s after its Start
		Assert.True(flak == null);
	}

	[Theory]
	[InlineData("tiltLeft", true, 1)]      // rolls left: the right wing comes up
	[InlineData("tiltRight", true, -1)]
	[InlineData("Comma", false, -1)]       // yaws left
	[InlineData("Period", false, 1)]
	public void DeviceTiltRollsAndCommaPeriodYaw(string input, bool roll, int sign)
	{
		Ctrl_Aircraft_LE player = Mission(5.1f);
		// No enemy may take the auto-aim, which would turn the plane too.
		foreach (AircraftInfo_LE info in All<AircraftInfo_LE>()) info.enabled = info.isPlayer;
		player.ID_AutoAim = 0;
		Quaternion start = player.transform.rotation;
		// Acceleration x of -0.5 tilts the device left and +0.5 tilts it right. Comma and Period
		// are held down instead.
		if (input.StartsWith("tilt")) Host.Acceleration = new Vector3(input == "tiltLeft" ? -0.5f : 0.5f, 0f, 0f);
		else Host.KeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), input));
		Host.Run(100);
		// Roll compares the new right axis with the starting up axis: when the right wing comes up
		// the dot is positive. Yaw compares the new forward axis with the starting right axis.
		float moved = roll ? Vector3.Dot(player.transform.right, start * Vector3.up) : Vector3.Dot(player.transform.forward, start * Vector3.right);
		Assert.True(sign * moved > 0.05f, input + " moved " + moved);
	}
}
