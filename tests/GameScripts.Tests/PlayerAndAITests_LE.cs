/*
 * Runs xUnit tests on the player's aircraft and the AI in the mission scene. Each test calls Load
 * first, which fills the fields. It then advances frames or simulated seconds through Host and
 * feeds input in one of three ways: key presses, direct pointer calls on SimpleButton, or drag
 * events on the joystick. Shots are counted by calling NewShots once to record the bullets that
 * already exist, then calling it again after each frame to get only the new ones. Dispose runs
 * after every test and fails it if Host recorded any script error.
 */
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The player's plane and the AI of the mission scenes, run through Mission_01_LE.
public class PlayerAndAITests_LE : System.IDisposable
{
	/// <summary>
	/// These fields are set only by Load. xUnit builds a fresh instance of the class for every
	/// test, so neither they nor the seen set carry over from one test to the next.
	/// </summary>
	Ctrl_Aircraft_LE player;
	MissionPlayManager_LE play;
	CombatManager_LE combat;
	Transform view;
	ControlOnOff_LE controls;
	/// <summary>
	/// Every tagged object that NewShots has handed out so far. HashSet.Add returns false for an
	/// object already in the set, and that is how NewShots skips old objects.
	/// </summary>
	readonly HashSet<GameObject> seen = new HashSet<GameObject>();

	/// <summary>
	/// Looks up the scene's objects by name right after loading, runs one frame so the scripts
	/// start, and then optionally advances simulated time. The 5.1 s and 5.2 s used below pass the
	/// five-second point at which the controls appear and player-side AI starts searching.
	/// </summary>
	void Load(float seconds = 0f)
	{
		SceneLoader.Load("Mission_01_LE");
		player = GameObject.Find("PlayerAircraft_LE").GetComponent<Ctrl_Aircraft_LE>();
		play = GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>();
		combat = GameObject.Find("CombatManager_LE").GetComponent<CombatManager_LE>();
		view = GameObject.Find("MissionView_LE").transform;
		controls = Object.FindObjectOfType<ControlOnOff_LE>();
		Host.Run(1);
		if (seconds > 0f) Host.RunSeconds(seconds);
	}

	// No script may throw along the way.
	public void Dispose() { Assert.Empty(Host.Errors); }

	/// <summary>
	/// Reads the combat manager's parallel per-side arrays. Slot 0 is skipped, in line with the
	/// tests treating 0 as "no ID". Dead or null slots are left out, and so is the
	/// player-controlled plane, so only AI planes come back.
	/// </summary>
	List<Ctrl_Aircraft_LE> Planes(bool enemy)
	{
		Transform[] units = enemy ? combat.transform_Enemy : combat.transform_Player;
		bool[] live = enemy ? combat.isLive_Enemy : combat.isLive_Player;
		var planes = new List<Ctrl_Aircraft_LE>();
		for (int i = 1; i < units.Length; i++)
			if (live[i] && units[i] != null && !units[i].GetComponent<Ctrl_Aircraft_LE>().isPlayerControl)
				planes.Add(units[i].GetComponent<Ctrl_Aircraft_LE>());
		return planes;
	}

	// Objects with this tag that were not there at the last call.
	List<Transform> NewShots(string tag)
	{
		// The Where has a side effect, so the ToList is what forces it to run. For example, if a
		// first call sees five bullets it records and returns all five; if seven exist a frame
		// later, it returns only the two new ones.
		return GameObject.FindGameObjectsWithTag(tag).Where(g => seen.Add(g)).Select(g => g.transform).ToList();
	}

	/// <summary>
	/// Gathers every component of type T on the objects that Host.Objects returns.
	/// </summary>
	static List<T> All<T>() { return Host.Objects().SelectMany(g => g.GetComponents<T>()).ToList(); }

	static float Angle(Vector3 from, Vector3 to) { return Vector3.Angle(from, to); }

	/// <summary>
	/// Calls SimpleButton's pointer handlers directly with an empty event, which acts as a touch
	/// without going through an event system.
	/// </summary>
	static void Press(GameObject button) { button.GetComponent<SimpleButton>().OnPointerDown(new PointerEventData()); }
	static void Release(GameObject button) { button.GetComponent<SimpleButton>().OnPointerUp(new PointerEventData()); }

	// Freezes an AI plane in place (its own flight stops; it stays registered and alive).
	static void Hold(Ctrl_Aircraft_LE plane, Vector3 position, Quaternion rotation)
	{
		// Disabling the component stops its own flight updates, so the pose set next stays put.
		// The plane is still in the combat arrays, so targeting and Planes still see it.
		plane.enabled = false;
		plane.transform.SetPositionAndRotation(position, rotation);
	}

	/// <summary>
	/// A point above the scene centre, 150 units over the sea level of y = 0 that the splash test
	/// uses.
	/// </summary>
	Vector3 Sky { get { Vector3 c = GameObject.Find("point_Center").transform.position; return new Vector3(c.x, 150f, c.z); } }

	// ---- player ----

	[Theory]
	[InlineData(KeyCode.UpArrow, false, -1)]     // nose down
	[InlineData(KeyCode.DownArrow, false, 1)]    // nose up
	[InlineData(KeyCode.LeftArrow, true, 1)]     // roll left: right wing up
	[InlineData(KeyCode.RightArrow, true, -1)]
	public void ArrowKeysSteerThePlayer(KeyCode key, bool roll, int sign)
	{
		Load();
		// Pitch and roll are read against the plane's starting up axis. If the nose drops 15
		// degrees, Dot(forward, up0) is about -0.26, which passes the 0.2 threshold when sign is
		// -1.
		Vector3 up0 = player.transform.up;
		Host.KeyDown(key);
		Host.Run(25);
		Host.KeyUp(key);
		Host.Run(1);
		Vector3 axis = roll ? player.transform.right : player.transform.forward;
		Assert.True(sign * Vector3.Dot(axis, up0) > 0.2f, "moved " + Vector3.Dot(axis, up0));
	}

	// The turn buttons are the scene's; tilt buttons are made here (the scene has none).
	[Theory]
	[InlineData("turnLeft", false, -1)]
	[InlineData("turnRight", false, 1)]
	[InlineData("tiltLeft", true, 1)]
	[InlineData("tiltRight", true, -1)]
	public void EachSteeringButtonSteersWhileHeld(string which, bool roll, int sign)
	{
		Load(5.1f);
		// No enemy may take the auto-aim, which would turn the plane too.
		foreach (Ctrl_Aircraft_LE e in Planes(true)) e.GetComponent<AircraftInfo_LE>().enabled = false;
		// Clears any claim made before the enemies were disabled.
		player.ID_AutoAim = 0;
		GameObject button;
		if (which == "turnLeft") button = controls.turnLeftButton;
		else if (which == "turnRight") button = controls.turnRightButton;
		else
		{
			// The scene has no tilt button, so this builds a bare object with a SimpleButton
			// flagged as a tilt control.
			button = new GameObject(which);
			SimpleButton b = button.AddComponent<SimpleButton>();
			b.isControlButton = true;
			b.isTiltLeftButton = which == "tiltLeft";
			b.isTiltRightButton = which == "tiltRight";
		}
		// The joystick at rest resets the roll ramp every frame, so the tilt buttons roll slowly.
		float Moved(Quaternion from)
		{
			// Roll is the new right axis measured against the old up axis. Turn is the new forward
			// axis measured against the old right axis, so turning right gives a positive value.
			return roll ? Vector3.Dot(player.transform.right, from * Vector3.up) : Vector3.Dot(player.transform.forward, from * Vector3.right);
		}
		Quaternion start = player.transform.rotation;
		Press(button);
		Host.Run(100);
		Release(button);
		// A value of 0.06 is about 3.4 degrees of movement over 100 held frames.
		Assert.True(sign * Moved(start) > 0.06f, which + " moved " + Moved(start));

		// Released: the plane keeps its attitude (only the small flight wobble stays).
		Quaternion held = player.transform.rotation;
		Host.Run(100);
		// After release, the drift over another 100 frames must stay under 0.04, which is about
		// 2.3 degrees.
		Assert.True(Mathf.Abs(Moved(held)) < 0.04f, which + " kept steering " + Moved(held));
	}

	[Fact]
	public void JoystickDragUpRightPitchesAndRolls_ReleaseStops()
	{
		Load();
		// The same joystick component is cast to the down and up handler interfaces as well. The
		// casts throw if it does not implement them.
		IDragHandler stick = controls.joystick.GetComponent<IDragHandler>();
		Vector3 up0 = player.transform.up;
		((IPointerDownHandler)stick).OnPointerDown(new PointerEventData { position = new Vector2(600f, 200f) });
		// Moving from (600,200) to (700,300) drags 100 pixels right and 100 pixels up in screen
		// space.
		stick.OnDrag(new PointerEventData { position = new Vector2(700f, 300f) });
		Host.Run(50);
		((IPointerUpHandler)stick).OnPointerUp(new PointerEventData());
		// Up pushes the nose down, as the up arrow does; right rolls right.
		Assert.True(Vector3.Dot(player.transform.forward, up0) < -0.05f && Vector3.Dot(player.transform.right, up0) < -0.3f);
		Quaternion held = player.transform.rotation;
		Host.Run(50);
		Assert.True(Quaternion.Angle(held, player.transform.rotation) < 3f, "kept moving " + Quaternion.Angle(held, player.transform.rotation));
	}

	[Fact]
	public void FireButtonSpendsBulletsLeftAndRightAndStopsAtZero()
	{
		Load(5.1f);
		// Three rounds run out well within the 20 held frames, so the list also shows that nothing
		// fires after zero.
		play.num_Bullets = 3;
		string tag = player.bullet.tag;
		NewShots(tag);
		var sides = new List<string>();
		Press(controls.fireButton);
		for (int f = 0; f < 20; f++)
		{
			// The muzzle points are read before the frame because the plane moves during it. A new
			// bullet within 1 unit of either muzzle is assigned to the nearer one.
			Vector3 l = player.point_GunL.position, r = player.point_GunR.position;
			Host.Run(1);
			foreach (Transform b in NewShots(tag))
				if (Vector3.Distance(b.position, l) < 1f || Vector3.Distance(b.position, r) < 1f)
					sides.Add(Vector3.Distance(b.position, l) < Vector3.Distance(b.position, r) ? "L" : "R");
		}
		Assert.Equal(new[] { "L", "R", "L" }, sides);
		Assert.Equal(0, play.num_Bullets);
		// The muzzle flash must be off once the ammunition is gone, even though the button is
		// still held.
		Assert.False(player.flashL.activeSelf);
		Release(controls.fireButton);
		Assert.False(player.playerGunfireOn);
	}

	[Fact]
	public void GExtendsTheGunsAndEachShotThenSpendsTwo()
	{
		Load(5.1f);
		Assert.False(player.gunBarrelLExtended.activeSelf);
		Host.Tap(KeyCode.G);
		Host.Run(1);
		Assert.True(player.gunBarrelLExtended.activeSelf && player.gunBarrelRExtended.activeSelf);

		// The count uses the plane's own pre-frame position with a 5-unit radius instead of the
		// muzzle points. Four rounds must give exactly four such bullets and leave zero.
		play.num_Bullets = 4;
		string tag = player.bullet.tag;
		NewShots(tag);
		int near = 0;
		Host.KeyDown(KeyCode.Space);
		for (int f = 0; f < 20; f++)
		{
			Vector3 p = player.transform.position;
			Host.Run(1);
			near += NewShots(tag).Count(b => Vector3.Distance(b.position, p) < 5f);
		}
		Host.KeyUp(KeyCode.Space);
		Assert.Equal(4, near);
		Assert.Equal(0, play.num_Bullets);
	}

	[Fact]
	public void RocketButtonFiresOneRocketAPressAlternatingAndStopsAtZero()
	{
		Load(5.1f);
		play.num_Rockets = 3;
		var sides = new List<string>();
		// Four presses for three rockets, so the last press must produce nothing. Each rocket must
		// exist straight after press and release, before any frame runs, and it is destroyed at
		// once so that FindObjectOfType only finds the next one.
		for (int i = 0; i < 4; i++)
		{
			Press(controls.rocketButton);
			Release(controls.rocketButton);
			Rocket_LE rocket = Object.FindObjectOfType<Rocket_LE>();
			if (rocket != null)
			{
				Vector3 p = rocket.transform.position;
				sides.Add(Vector3.Distance(p, player.point_GunL.position) < Vector3.Distance(p, player.point_GunR.position) ? "L" : "R");
				Object.DestroyImmediate(rocket.gameObject);
			}
			Host.Run(1);
		}
		Assert.Equal(new[] { "L", "R", "L" }, sides);
		Assert.Equal(0, play.num_Rockets);
	}

	[Fact]
	public void DeleteEndsThePlayerAndItsSideLosesAllMissionPoints()
	{
		Load(5.1f);
		// Without points to lose, the drop to zero would prove nothing.
		Assert.True(play.missionPoints_Player > 0);
		Host.Tap(KeyCode.Delete);
		Host.Run(2);
		Assert.False(player.isLive);
		Assert.True(player.smoke.activeSelf);
		Assert.Equal(0, play.missionPoints_Player);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AMissionPointPlaneLostCostsItsSideOnePoint(bool enemy)
	{
		Load();
		Ctrl_Aircraft_LE plane = Planes(enemy).First(p => p.isMissionPoint);
		int before = enemy ? play.missionPoints_Enemy : play.missionPoints_Player;
		int otherBefore = enemy ? play.missionPoints_Player : play.missionPoints_Enemy;
		// Pushing the plane to y = -1 puts it below sea level, which destroys it within the three
		// frames.
		plane.transform.position = new Vector3(plane.transform.position.x, -1f, plane.transform.position.z);
		Host.Run(3);
		Assert.False(plane.isLive);
		Assert.Equal(before - 1, enemy ? play.missionPoints_Enemy : play.missionPoints_Player);
		// The other side's score must not change.
		Assert.Equal(otherBefore, enemy ? play.missionPoints_Player : play.missionPoints_Enemy);
	}

	[Fact]
	public void FallingIntoTheWaterSplashesOnceAtSeaLevel()
	{
		Load();
		Vector3 p = player.transform.position;
		player.transform.position = new Vector3(p.x, -3f, p.z);
		Host.Run(1);
		// Counts splashes within 20 units of the sea-level point under where the plane was.
		WaterExplosion_NE[] Splashes() => All<WaterExplosion_NE>()
			.Where(w => Vector3.Distance(w.transform.position, new Vector3(p.x, 0f, p.z)) < 20f).ToArray();
		WaterExplosion_NE splash = Assert.Single(Splashes());
		// The splash sits exactly at sea level even though the plane was at y = -3.
		Assert.Equal(0f, splash.transform.position.y);
		Assert.True(Vector3.Distance(splash.transform.position, new Vector3(p.x, 0f, p.z)) < 1f);

		// The splash's label must sit lower after 50 frames than it does now.
		float label = splash.font.position.y;
		Host.Run(50);
		Assert.False(player.isLive);
		Assert.Single(Splashes());
		Assert.True(splash.font.position.y < label);

		// The splash is still there just before its lifetime ends, and the five extra frames carry
		// the clock past it.
		Host.RunSeconds(5.9f);
		Assert.False(splash == null);
		Host.Run(5);
		Assert.True(splash == null);     // 7 s after it came
	}

	[Fact]
	public void HittingLandExplodesOnceAndStopsThePlane()
	{
		Load();
		GameObject Land()
		{
			// Builds a trigger box tagged Land around the player. The kinematic Rigidbody is there
			// because Unity only sends trigger messages when one of the two colliders has a
			// rigidbody.
			var land = new GameObject("Land");
			land.tag = "Land";
			BoxCollider box = land.AddComponent<BoxCollider>();
			box.size = new Vector3(40f, 40f, 40f);
			box.isTrigger = true;
			land.AddComponent<Rigidbody>().isKinematic = true;
			land.transform.position = player.transform.position;
			return land;
		}
		Land();
		Host.Run(2);
		Assert.False(player.isLive);
		List<Explosion_LE> blasts() => All<Explosion_LE>()
			.Where(e => e.isLandExplosion && Vector3.Distance(e.transform.position, player.transform.position) < 5f).ToList();
		Assert.Single(blasts());

		// A second land box at the same spot must add no explosion and must not move the stopped
		// plane, down to the exact position.
		Land();
		Vector3 at = player.transform.position;
		Host.Run(10);
		Assert.Single(blasts());
		Assert.Equal(at, player.transform.position);
	}

	// ---- AI ----

	[Fact]
	public void PlayerSideAISearchesOnlyAfterFiveSecondsEnemiesAtOnce()
	{
		// 4.8 s is just under the five-second mark, and adding 0.3 s then crosses it.
		Load(4.8f);
		Assert.DoesNotContain(Planes(false), p => combat.haveOwnTarget_Player[p.myID]);
		Assert.Contains(Planes(true), p => combat.haveOwnTarget_Enemy[p.myID]);
		Host.RunSeconds(0.3f);
		Assert.All(Planes(false), p => Assert.True(combat.haveOwnTarget_Player[p.myID]));
	}

	// Before 5 s a player-side plane does not search again, so a dropped target stays dropped.
	[Theory]
	[InlineData(0f, 6, false)]     // in the cone: one burst of six, then the target is dropped
	[InlineData(30f, 0, true)]     // outside the cone: holds fire and keeps the target
	public void AIFiresABurstOfSixInItsConeThenDropsTheTarget(float offAngle, int shots, bool kept)
	{
		Load();
		// Uses a plane that is not a bomber, so it shoots instead of dropping bombs.
		Ctrl_Aircraft_LE hunter = Planes(false).First(p => !p.isBomber);
		Ctrl_Aircraft_LE target = Planes(true).First();
		Vector3 from = Sky;
		hunter.transform.SetPositionAndRotation(from, Quaternion.identity);
		// The target is held 60 units away from the hunter, turned offAngle degrees around the
		// vertical axis from straight ahead, while the hunter faces forward.
		Hold(target, from + Quaternion.Euler(0f, offAngle, 0f) * Vector3.forward * 60f, Quaternion.identity);
		// The target is written straight into the combat arrays, so no search is involved.
		combat.myAirTargetID_Player[hunter.myID] = target.myID;
		combat.haveOwnTarget_Player[hunter.myID] = true;

		string tag = hunter.bullet.tag;
		NewShots(tag);
		int fired = 0;
		for (int f = 0; f < 30; f++)
		{
			Vector3 p = hunter.transform.position;
			Host.Run(1);
			// A new bullet within 5 units of the hunter's pre-frame position counts as one of its
			// shots.
			fired += NewShots(tag).Count(b => Vector3.Distance(b.position, p) < 5f);
		}
		Assert.Equal(shots, fired);
		Assert.Equal(kept, combat.haveOwnTarget_Player[hunter.myID]);
	}

	[Fact]
	public void AIPastTheRangeFliesBackToTheCentreWithoutSearching()
	{
		Load(5.1f);
		List<Ctrl_Aircraft_LE> friends = Planes(false).Where(p => !p.isBomber).ToList();
		Ctrl_Aircraft_LE far = friends[0], inRange = friends[1];
		Vector3 centre = GameObject.Find("point_Center").transform.position;
		// Both planes face +z, at right angles to the direction of the centre. Only the plane at
		// 4000 units stops searching, so the range it keeps lies between the two distances.
		far.transform.SetPositionAndRotation(Sky + Vector3.right * 4000f, Quaternion.identity);
		inRange.transform.SetPositionAndRotation(Sky + Vector3.right * 3000f, Quaternion.identity);
		combat.haveOwnTarget_Player[far.myID] = false;
		combat.haveOwnTarget_Player[inRange.myID] = false;
		Host.RunSeconds(1f);
		Assert.False(combat.haveOwnTarget_Player[far.myID]);
		Assert.True(combat.haveOwnTarget_Player[inRange.myID]);
		// Set off at right angles to the centre, it has turned toward it.
		Assert.True(Vector3.Dot(far.transform.forward, (centre - far.transform.position).normalized) > 0.05f);
	}

	[Fact]
	public void AnEnemyNearTheViewAxisTakesThePlayersAutoAimWhichTurnsTowardIt()
	{
		Load(5.2f);
		Ctrl_Aircraft_LE enemy = Planes(true).First();
		// The enemy is placed 2 degrees off the view axis, inside the 3-degree cone.
		Vector3 dir = Quaternion.AngleAxis(2f, view.up) * view.forward;
		Hold(enemy, view.position + dir * 100f, view.rotation);
		Host.Run(1);
		Assert.Equal(enemy.ID_AutoAim, player.ID_AutoAim);
		Assert.NotEqual(0, player.ID_AutoAim);

		float before = Angle(player.transform.forward, enemy.transform.position - player.transform.position);
		Host.Run(20);
		float after = Angle(player.transform.forward, enemy.transform.position - player.transform.position);
		// The gap must close by at least 0.8 degrees over 20 frames.
		Assert.True(after < before - 0.8f, before + " -> " + after);

		// Out of the 3-degree cone but still on screen: the claim is given back.
		enemy.transform.position = view.position + Quaternion.AngleAxis(20f, view.up) * view.forward * 100f;
		Host.Run(1);
		Assert.Equal(0, player.ID_AutoAim);
	}

	// An enemy whose claim another took, that leaves the cone and comes back, claims again.
	[Fact]
	public void AnEnemyWhoseAutoAimClaimWasTakenClaimsAgainWhenItComesBack()
	{
		Load(5.2f);
		Ctrl_Aircraft_LE first = Planes(true)[0], second = Planes(true)[1];
		Vector3 inCone = view.position + Quaternion.AngleAxis(2f, view.up) * view.forward * 100f;
		Vector3 outside = view.position + Quaternion.AngleAxis(20f, view.up) * view.forward * 100f;
		Hold(first, inCone, view.rotation);
		Host.Run(1);
		// The second plane, one unit above the first and still in the cone, takes the claim from
		// it.
		Hold(second, inCone + view.up, view.rotation);
		Host.Run(1);
		Assert.Equal(second.ID_AutoAim, player.ID_AutoAim);
		first.transform.position = outside;
		Host.Run(1);
		second.transform.position = outside + view.up * 10f;
		Host.Run(1);
		// Both planes have now left the cone, so no plane holds the claim.
		Assert.Equal(0, player.ID_AutoAim);
		first.transform.position = inCone;
		Host.Run(1);
		Assert.Equal(first.ID_AutoAim, player.ID_AutoAim);
	}

	[Fact]
	public void InstalledGunFiresAtItsPlanesEnemy()
	{
		Load();
		// Takes the first installed gun in the scene and the plane it is mounted on.
		Ctrl_InstalledGun_LE gun = Object.FindObjectOfType<Ctrl_InstalledGun_LE>();
		Ctrl_Aircraft_LE plane = gun.GetComponentInParent<Ctrl_Aircraft_LE>();
		string tag = (gun.isEnemy ? gun.bullet_Enemy : gun.bullet_Player).tag;
		NewShots(tag);
		Transform shot = null;
		// Waits up to 400 frames for a bullet that spawns within 0.3 units of the gun.
		for (int f = 0; f < 400 && shot == null; f++)
		{
			Host.Run(1);
			shot = NewShots(tag).FirstOrDefault(b => Vector3.Distance(b.position, gun.transform.position) < 0.3f);
		}
		Assert.NotNull(shot);
		Assert.NotEqual(0, plane.currentEnemyID);
		// The plane's currentEnemyID indexes into the other side's array.
		Transform target = gun.isEnemy ? combat.transform_Player[plane.currentEnemyID] : combat.transform_Enemy[plane.currentEnemyID];
		Assert.True(Angle(shot.forward, target.position - shot.position) < 3f);
	}

	// Its scan for an enemy may miss and keep an older aim, so some of the shots, not all, are checked.
	[Fact]
	public void ShipFiresAtEnemyPlanesEveryHalfSecond()
	{
		Load();
		Ctrl_Ship_LE ship = Object.FindObjectOfType<Ctrl_Ship_LE>();
		string tag = ship.bullet.tag;
		NewShots(tag);
		var times = new List<float>();
		bool aimed = false;
		for (int f = 0; f < 105; f++)
		{
			Host.Run(1);
			// Only bullets spawned within 0.5 units of the point one unit above the ship, in the
			// ship's local space, are counted.
			foreach (Transform b in NewShots(tag).Where(b => Vector3.Distance(b.position, ship.transform.TransformPoint(Vector3.up)) < 0.5f))
			{
				times.Add(Time.time);
				aimed |= Planes(true).Any(e => Angle(b.forward, e.transform.position - ship.transform.position) < 0.5f);
			}
		}
		// 105 frames must hold exactly four shots, with 1.45 to 1.6 s between the first and the
		// fourth.
		Assert.Equal(4, times.Count);
		Assert.InRange(times[3] - times[0], 1.45f, 1.6f);
		Assert.True(aimed);
	}

	[Fact]
	public void MissionViewBacksAwayAfterTheEnd()
	{
		Load(1f);
		float Travel()
		{
			float sum = 0f;
			for (int f = 0; f < 50; f++)
			{
				Vector3 p = view.position, fwd = view.forward;
				Host.Run(1);
				// Adds up each frame's movement along the view's forward axis from the start of
				// that frame, so a positive sum means the view moved forward.
				sum += Vector3.Dot(view.position - p, fwd);
			}
			return sum;
		}
		Assert.True(Travel() > 0f);     // following the player
		// F9 ends the mission.
		Host.Tap(KeyCode.F9);
		Host.Run(1);
		Assert.True(play.missionFinished);
		// After the end, the view moves back about 5 units over the 50 frames.
		Assert.InRange(Travel(), -5.5f, -4.5f);
	}

	[Fact]
	public void ControlsHideWithTheMenuOpenAndAfterTheEnd()
	{
		// Hidden before 5 s and shown after: MenuAndMissionTests_LE.Mission_HudAmmoAndControlsAppearAfterFiveSeconds.
		Load(5.1f);
		GameObject[] all = { controls.joystick, controls.fireButton, controls.rocketButton, controls.turnLeftButton, controls.turnRightButton };
		bool Shown() { return all.All(g => g.activeSelf); }
		bool Hidden() { return all.All(g => !g.activeSelf); }
		Assert.True(Shown());

		MissionClientManager_LE client = GameObject.Find("MissionClientManager_LE").GetComponent<MissionClientManager_LE>();
		// Opening the menu must hide all five controls, and pressing the return button must show
		// them again.
		Assert.True(Host.ClickButton(client.image_Menu.name));
		Host.Run(2);
		Assert.True(Hidden());
		Assert.True(Host.ClickButton(client.image_ReturnButton.name));
		Host.Run(2);
		Assert.True(Shown());

		// Ending the mission with F9 hides them as well.
		Host.Tap(KeyCode.F9);
		Host.Run(2);
		Assert.True(Hidden());
	}
}
