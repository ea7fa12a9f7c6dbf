// The wing-commander air war (_FA): Ctrl_Aircraft_FA under Ctrl_WingCommander_FA, through the
// 'WingCommander_FA' scene. Ours (OurForces_0..3: fighters in slots 1 and 2, a bomber in 26, a jet
// in 51) wait on their airfield; the enemy (Enemy_0..3: fighters 1 and 2, jets 51 and 52) flies.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the scene afresh and advances frames by hand through Host, so every assertion
/// rests on a frame count or a RunSeconds span. The helpers look objects up by name on each call,
/// so they always read the currently loaded scene.
/// </summary>
public class WingCommanderTests_FA
{
	/// <summary>
	/// This is found by name on every access, so tests that read it often copy it into a local
	/// first.
	/// </summary>
	static Ctrl_WingCommander_FA WC { get { return GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>(); } }
	static Ctrl_MainView_FA View { get { return GameObject.Find("MainView_FA").GetComponent<Ctrl_MainView_FA>(); } }
	/// <summary>
	/// The index in Ours and Enemy is the number in the object name, not the slot. For example,
	/// Ours(2) is the bomber in slot 26.
	/// </summary>
	static Ctrl_Aircraft_FA A(string name) { return GameObject.Find(name).GetComponent<Ctrl_Aircraft_FA>(); }
	static Ctrl_Aircraft_FA Ours(int i) { return A("OurForces_" + i); }
	static Ctrl_Aircraft_FA Enemy(int i) { return A("Enemy_" + i); }

	static void Load()
	{
		// The scene load alone is not enough: the one frame run after it gives the aircraft and
		// the commander the time to register, which the registration test reads straight away.
		SceneLoader.Load("WingCommander_FA");
		Host.Run(1);
	}

	// A click lands in the next OnGUI; the commander turns the flag into an order in the Update
	// after, and the aircraft read it the frame after that.
	static void Button(string text)
	{
		// The button text is the failure message, so a missing button names itself.
		Assert.True(Host.ClickButton(text), text);
		// Four frames cover the three-step hand-off described above, with one to spare.
		Host.Run(4);
	}

	// The commander's buttons sit in rows 26..28 (thirtieths of the height), columns of a
	// fifteenth of the width; several rows repeat the same texts.
	static void Cell(int column, int row)
	{
		// Multiplying before dividing keeps the integer maths from truncating column/15 to zero.
		// The +5 moves the click off the cell's edge. For example, on a 1500×900 screen, Cell(3,
		// 26) clicks x = 4500/15+5 = 305 and y = 23400/30+5 = 785.
		Host.Click(Screen.width * column / 15 + 5, Screen.height * row / 30 + 5);
		Host.Run(1);
	}

	static int RunUntil(Func<bool> done, int maxFrames)
	{
		// The condition is checked before each frame is run, so the result is 0 when it already
		// holds. The state after the last frame is never checked, so maxFrames is the number of
		// checks.
		for (int f = 0; f < maxFrames; f++)
		{
			if (done()) return f;
			Host.Run(1);
		}
		// Assert.Fail throws, so the return below is never reached.
		Assert.Fail("condition not reached in " + maxFrames + " frames");
		return -1;
	}

	static void Explode(Ctrl_Aircraft_FA at)
	{
		// Spawning the aircraft's own explosion prefab where it stands is how the tests destroy an
		// aircraft. The next frame already counts it as lost.
		UnityEngine.Object.Instantiate(at.explosion, at.transform.position, Quaternion.identity);
	}

	static void ExplodeEnemies()
	{
		// All four enemies go down, so no enemy order enters tests that only watch our side.
		for (int i = 0; i < 4; i++) Explode(Enemy(i));
		Host.Run(1);
		Assert.Equal(0, WC.totalNum_Enemy);
	}

	static void TakeOffFirst()
	{
		Button("TakeOffI");
		// The wait ends when signal_TakingOff drops back to 0. The TakeOffI test shows that by
		// then the aircraft is airborne with its gear up.
		RunUntil(() => Ours(0).signal_TakingOff == 0, 1000);
	}

	static int Count<T>() where T : Component
	{
		// This counts live objects carrying T, so a new explosion or a lapsed marker shows as a
		// change in the count.
		return Host.Objects().Count(o => o.GetComponent<T>() != null);
	}

	// ---------------------------------------------------------------- registration

	[Fact]
	public void Scene_RegistersEachAircraftInTheBlockOfItsType()
	{
		Load();
		var wc = WC;
		// The arrays run in parallel by name index. The type codes follow the header's kinds: 0
		// fighter, 1 bomber, 2 jet.
		int[] ourSlots = { 1, 2, 26, 51 }, enemySlots = { 1, 2, 51, 52 }, types = { 0, 0, 1, 2 }, enemyTypes = { 0, 0, 2, 2 };
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(ourSlots[i], Ours(i).viewNum_OurForces);
			Assert.Equal(1, wc.unitOn_OurForces[ourSlots[i]]);
			Assert.Equal(types[i], wc.type_OurForces[ourSlots[i]]);
			Assert.Same(Ours(i).transform, wc.transform_OurForces[ourSlots[i]]);
			// Ours register parked (status 0, gear down), while the enemy registers flying (status
			// 1, gear up).
			Assert.Equal(0, wc.status_OurForces[ourSlots[i]]);
			Assert.Equal(1, Ours(i).signal_LandingGearOn);
			Assert.Equal(enemySlots[i], Enemy(i).viewNum_Enemy);
			Assert.Equal(enemyTypes[i], wc.type_Enemy[enemySlots[i]]);
			Assert.Equal(1, wc.status_Enemy[enemySlots[i]]);
			Assert.Equal(0, Enemy(i).signal_LandingGearOn);
		}
		Assert.Equal(4, wc.totalNum_OurForces);
		Assert.Equal(4, wc.totalNum_Enemy);
		// Formations: fighters in fours from slot 1, jets in eights from slot 51; only a flying
		// first slot leads.
		Assert.Equal(new[] { 1, 1, 26, 51 }, ourSlots.Select(s => wc.formationNum_OurForces[s]));
		// Order is the place inside a formation. Slots 1 and 2 are orders 0 and 1 of formation 1,
		// and slots 51 and 52 are orders 0 and 1 of formation 51.
		Assert.Equal(new[] { 0, 1, 0, 1 }, enemySlots.Select(s => wc.formationOrder_Enemy[s]));
		Assert.Equal(new[] { 1, 0, 1, 0 }, enemySlots.Select(s => wc.isLeader_Enemy[s]));
		Assert.All(ourSlots, s => Assert.Equal(0, wc.isLeader_OurForces[s]));
		// The commander wakes after the aircraft and shows our first one.
		Assert.Equal(1, wc.selectedViewNum_OurForces);
		// Loading must log no error from any component.
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UnregisteredNumber_GivesHelicoptersSlots76To100()
	{
		Load();
		var wc = WC;
		// Each call hands out the next free helicopter slot, so 25 calls give 76..100. The 26th
		// call returns 0, which means the block is full. Each side has its own block.
		Assert.Equal(Enumerable.Range(76, 25), Enumerable.Range(0, 25).Select(i => wc.UnregisteredNumber_OurForces(3)));
		Assert.Equal(0, wc.UnregisteredNumber_OurForces(3));
		Assert.Equal(Enumerable.Range(76, 25), Enumerable.Range(0, 25).Select(i => wc.UnregisteredNumber_Enemy(3)));
		Assert.Equal(0, wc.UnregisteredNumber_Enemy(3));
	}

	// ---------------------------------------------------------------- orders

	[Fact]
	public void TakeOffI_WalksTheAirfieldPathAndEndsAirborneWithGearUp()
	{
		Load();
		// With no enemy left, nothing but our own order acts on OurForces_0.
		ExplodeEnemies();
		var a = Ours(0);
		// Gear_-1 is the left leg whose fold is checked at the end.
		Transform body = a.transform.Find("Body"), leg = body.Find("Gear_-1");
		Button("TakeOffI");
		Assert.Equal(1, a.signal_TakingOff);
		// flightOrder 1 is the take-off order. Ordering slot 1 to fly also makes it the leader of
		// formation 1.
		Assert.Equal(1, a.flightOrder);
		Assert.Equal(1, WC.status_OurForces[1]);
		Assert.Equal(1, WC.isLeader_OurForces[1]);
		var seen = new System.Collections.Generic.List<int>();
		float maxFlap = 0f, maxTilt = 0f;
		RunUntil(() =>
		{
			// Only changes of destination_TL are recorded, so seen lists the airfield waypoints in
			// the order visited, without repeats.
			if (seen.Count == 0 || seen[seen.Count - 1] != a.destination_TL) seen.Add(a.destination_TL);
			maxFlap = Mathf.Max(maxFlap, a.angleFlap);
			// DeltaAngle turns the 0..360 Euler reading into a signed nose-up angle. For example,
			// x = 357 gives 3.
			maxTilt = Mathf.Max(maxTilt, Mathf.DeltaAngle(body.localEulerAngles.x, 0f));
			return a.signal_TakingOff == 0;
		}, 1000);
		Assert.Equal(new[] { 0, 1, 2, 3 }, seen);
		Assert.True(maxFlap > 20f, "flaps down on the runway");
		// Ctrl_TLBody_FA lifts the nose on the runway until the wing wheel is level with the tail
		// wheel.
		Assert.InRange(maxTilt, 2f, 5f);
		// Once the take-off ends, the aircraft has left the airfield, raised its gear, is flying
		// and is above 100.
		Assert.Equal(0, a.signal_InAirport);
		Assert.Equal(0, a.signal_LandingGearOn);
		Assert.Equal(1, a.statusFlight);
		Assert.True(a.transform.position.y > 100f);
		// The other three stay parked, so TakeOffI moved only the viewed aircraft.
		Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(0, Ours(i).statusFlight));
		// The left leg folds from 350 toward 270 once the gear is up.
		Host.RunSeconds(2f);
		// Two seconds on, the leg must have left 350 without reaching 270.
		Assert.InRange(leg.localEulerAngles.z, 271f, 340f);
		// The flaps come back up after the take-off.
		Assert.True(a.angleFlap < 5f);
	}

	[Fact]
	public void LandI_FliesThePathBackAndWaitsAtBase()
	{
		Load();
		ExplodeEnemies();
		var a = Ours(0);
		TakeOffFirst();
		Button("LandI");
		// statusFlight -1 marks landing. The landing starts from waypoint 3, the last one of the
		// take-off path, and walks the path backward.
		Assert.Equal(-1, a.statusFlight);
		Assert.Equal(-1, WC.status_OurForces[1]);
		Assert.Equal(1, a.signal_Landing);
		Assert.Equal(1, a.signal_LandingGearOn);
		Assert.Equal(3, a.destination_TL);
		// A landing aircraft finishes its landing before it takes another order.
		Button("DogfightI");
		// The landing order still stands, so the DogfightI order was not taken.
		Assert.Equal(-1, a.flightOrder);
		// The list starts at 3 because the aircraft is already there.
		var seen = new System.Collections.Generic.List<int> { 3 };
		RunUntil(() =>
		{
			if (seen[seen.Count - 1] != a.destination_TL) seen.Add(a.destination_TL);
			return a.statusFlight == 0;
		}, 2000);
		Assert.Equal(new[] { 3, 2, 1, 0 }, seen);
		Assert.Equal(1, a.signal_InAirport);
		Assert.Equal(0, a.signal_Landing);
		Assert.Equal(0, WC.status_OurForces[1]);
		Vector3 parked = a.transform.position;
		// The aircraft parks within 20 units of the first airfield waypoint.
		Assert.True(Vector3.Distance(parked, Scenes_FA.PathOurForces[0]) < 20f);
		Host.Run(20);
		// Exact equality over 20 frames: a parked aircraft does not creep.
		Assert.Equal(parked, a.transform.position);
	}

	[Theory]
	[InlineData("TakeOffA", 0, new[] { 0, 1, 2, 3 })]
	[InlineData("TakeOffF", 2, new[] { 2 })]
	[InlineData("TakeOffI", 1, new[] { 1 })]
	public void AFI_Buttons_OrderAllTheViewedFormationOrTheViewedAircraft(string button, int stepsRight, int[] expected)
	{
		Load();
		for (int i = 0; i < stepsRight; i++) Cell(3, 26);
		Button(button);
		Assert.Equal(expected, Enumerable.Range(0, 4).Where(i => Ours(i).signal_TakingOff == 1));
		// At base only a take-off order is taken; the ones on their way keep a landing order.
		Host.RunSeconds(0.6f);
		Button("LandA");
		Assert.Equal(expected, Enumerable.Range(0, 4).Where(i => Ours(i).flightOrder == -1));
		// The others took no take-off order and stay parked.
		Assert.All(Enumerable.Range(0, 4).Except(expected), i => Assert.Equal(0, Ours(i).statusFlight));
	}

	[Fact]
	public void UpdateSignals_ClearAfterHalfASecond()
	{
		Load();
		var wc = WC;
		// The click is made without Button so that frames can be counted from the moment it lands.
		Assert.True(Host.ClickButton("LandF"));
		RunUntil(() => wc._updateFormationWingCommandOrder_OurForces == 1, 5);
		// The formation of the viewed slot 1 is selected, and -1 is the landing order.
		Assert.Equal(1, wc.selectedFormationNum_OurForces);
		Assert.Equal(-1, wc.formationOrderByWingCommander_OurForces);
		int frames = RunUntil(() => wc._updateFormationWingCommandOrder_OurForces == 0, 40);
		// 24..26 frames is the half second of the test's name.
		Assert.InRange(frames, 24, 26);
		// Clearing the flag also clears the selected formation back to 0.
		Assert.Equal(0, wc.selectedFormationNum_OurForces);
	}

	[Fact]
	public void Guards_NoDogfightWithoutEnemiesNoFormationFlightAlone()
	{
		Load();
		var wc = WC;
		ExplodeEnemies();
		// With no enemy, none of the three dogfight buttons raises any update flag.
		foreach (string b in new[] { "DogfightA", "DogfightF", "DogfightI" }) Button(b);
		Assert.Equal(0, wc._updateAllWingCommandOrder_OurForces + wc._updateFormationWingCommandOrder_OurForces + wc._updateIndividualWingCommandOrder_OurForces);
		// Only OurForces_0 is left, alone in the air war.
		for (int i = 1; i < 4; i++) Explode(Ours(i));
		Host.Run(1);
		Assert.Equal(1, wc.totalNum_OurForces);
		foreach (string b in new[] { "FormA", "FormF", "FormI" }) Button(b);
		Assert.Equal(0, wc._updateAllWingCommandOrder_OurForces + wc._updateFormationWingCommandOrder_OurForces + wc._updateIndividualWingCommandOrder_OurForces);
		// The formation buttons were refused, so OurForces_0 still has its initial order.
		Assert.Equal(0, Ours(0).flightOrder);
	}

	[Fact]
	public void Enemies_DogfightOnceOurLeaderFliesInRange()
	{
		Load();
		Host.Run(60);
		// While ours are parked, the enemy keeps order 0 even after 60 frames.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(0, Enemy(i).flightOrder));
		Button("TakeOffI");
		Host.Run(2);
		// A few frames after our leader takes off, every enemy turns to dogfight (order 2) and
		// slot 1 holds an air target.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(2, Enemy(i).flightOrder));
		Assert.Equal(1, WC.haveAirTarget_Enemy[1]);
	}

	[Fact]
	public void DogfightI_PicksAnEnemyAndClosesOnIt()
	{
		Load();
		var a = Ours(0);
		TakeOffFirst();
		Button("DogfightI");
		Assert.Equal(2, a.flightOrder);
		Assert.Equal(1, WC.haveAirTarget_OurForces[1]);
		// This is the enemy that slot 1 has been given.
		Transform target = WC.FindMyAirTargetTransform_OurForces(1);
		Assert.StartsWith("Enemy_", target.name);
		float start = Vector3.Distance(a.transform.position, target.position);
		Host.RunSeconds(3f);
		// In three seconds the aircraft must gain more than 800 units on its target and point
		// within 30° of it.
		Assert.True(Vector3.Distance(a.transform.position, target.position) < start - 800f);
		Assert.True(Vector3.Angle(a.transform.forward, target.position - a.transform.position) < 30f);
	}

	[Fact]
	public void Dogfight_TakesTheNextTargetAndReturnsWhenNoneIsLeft()
	{
		Load();
		var wc = WC;
		var a = Ours(0);
		TakeOffFirst();
		// Only Enemy_0, in slot 1, remains, so the target ID is that slot.
		for (int i = 1; i < 4; i++) Explode(Enemy(i));
		Button("DogfightI");
		Assert.Equal(1, wc.myAirTargetID_OurForces[1]);
		Explode(Enemy(0));
		Host.RunSeconds(0.6f);
		// With the last target gone, the aircraft falls back to order 0 and drops its target flag.
		Assert.Equal(0, a.flightOrder);
		Assert.Equal(0, wc.haveAirTarget_OurForces[1]);
	}

	[Theory]
	[InlineData("ReturnA")]
	[InlineData("ReturnF")]
	[InlineData("ReturnI")]
	public void Return_FliesToTheReturnPointAndCirclesThere(string button)
	{
		Load();
		ExplodeEnemies();
		var a = Ours(0);
		TakeOffFirst();
		Button(button);
		// All three return buttons set order 0 on the aircraft and in the commander's table.
		Assert.Equal(0, a.flightOrder);
		Assert.Equal(0, WC.flightOrder_OurForces[1]);
		RunUntil(() => Vector3.Distance(a.transform.position, Scenes_FA.ReturnOurForces) < 300f, 1000);
		float farthest = 0f;
		// Over the next 500 frames the aircraft must swing out past 300 units but stay within
		// 2000, so it neither settles on the point nor flies off.
		for (int f = 0; f < 500; f++)
		{
			Host.Run(1);
			farthest = Mathf.Max(farthest, Vector3.Distance(a.transform.position, Scenes_FA.ReturnOurForces));
		}
		Assert.InRange(farthest, 300f, 2000f);
	}

	// 0 basic: echelon right; 1 rush: line abreast; 2 follow: in trail.
	[Theory]
	[InlineData("BasicF", 60f, -60f)]
	[InlineData("RushF", 60f, 0f)]
	[InlineData("Foll.F", 0f, -60f)]
	public void FormationFlight_FollowersKeepTheirPlaceBesideTheLeader(string type, float x, float z)
	{
		Load();
		// The type chosen by our button governs the offsets checked below on the enemy pairs.
		Button(type);
		// The enemy gets no buttons: its commander is ordered here as its distance check does.
		WC.WingCommandOrder_FormationFlight(1, 3);
		Host.Run(2);
		// Order 4 is formation flight.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(4, Enemy(i).flightOrder));
		Host.RunSeconds(8f);
		// Each pair is a leader (order 0) and its order-1 follower, in formations 1 and 51.
		foreach (var pair in new[] { (0, 1), (2, 3) })
		{
			Transform leader = Enemy(pair.Item1).transform;
			// In the leader's frame x points right and z forward. For example, basic expects 60 to
			// the right and 60 behind, within 30 units.
			Vector3 local = leader.InverseTransformPoint(Enemy(pair.Item2).transform.position);
			Assert.True(Vector3.Distance(local, new Vector3(x, 0f, z)) < 30f, type + " " + local);
		}
	}

	[Fact]
	public void FormationLeader_FliesToItsFormationFlightPath()
	{
		Load();
		var wc = WC;
		Vector3 path = new Vector3(3000f, 0f, 5000f);
		// This sets by hand the path and flag that a map click sets for our side.
		wc.transform_FormationFlightPath_Enemy[51] = path;
		wc.haveFormationFlightPath_Enemy[51] = 1;
		wc.WingCommandOrder_FormationFlight(1, 3);
		// Distance is measured on the level of the jet itself, because the path point lies at
		// height 0.
		Vector3 flat = new Vector3(path.x, Enemy(2).transform.position.y, path.z);
		float start = Vector3.Distance(Enemy(2).transform.position, flat);
		Host.RunSeconds(6f);
		Assert.True(Vector3.Distance(Enemy(2).transform.position, flat) < start - 1000f);
		// Formation 1 has no path: its leader keeps to the return point.
		Assert.True(Vector3.Distance(Enemy(0).transform.position, Scenes_FA.ReturnEnemy) < 1500f);
	}

	// ---------------------------------------------------------------- damage

	[Fact]
	public void LiveAircraft_MeetingLand_IsDestroyed()
	{
		Load();
		var e = Enemy(0);
		// Only the height changes: the enemy is dropped to 1 unit above the ground.
		e.transform.position = new Vector3(e.transform.position.x, 1f, e.transform.position.z);
		Host.Run(2);
		// statusFlight -2 marks a destroyed aircraft, and the count of live enemies falls by one.
		Assert.Equal(-2, e.statusFlight);
		Assert.Equal(3, WC.totalNum_Enemy);
	}

	// Ours climb out one behind the other toward the enemy; no nose gun downs a wingman ahead.
	[Fact]
	public void TakeOffA_AllOfOursStillFlyTwentySecondsLater()
	{
		Load();
		Button("TakeOffA");
		Host.RunSeconds(20f);
		// All four still have statusFlight 1.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(1, Ours(i).statusFlight));
	}

	// Left to fight, our fighters shoot an enemy down in the air (a crash on Land comes low).
	[Fact]
	public void DogfightA_OurFightersShootAnEnemyDown()
	{
		Load();
		Button("TakeOffA");
		// Ten seconds let ours climb out before the dogfight order.
		Host.RunSeconds(10f);
		Button("DogfightA");
		RunUntil(() => Enumerable.Range(0, 4).Any(i => Enemy(i).statusFlight == -2), 5000);
		// Single demands exactly one downed enemy at the first loss. Its height above 100 shows it
		// was shot, not crashed.
		Assert.True(Enumerable.Range(0, 4).Select(Enemy).Single(e => e.statusFlight == -2).transform.position.y > 100f);
	}

	[Fact]
	public void DestroyedLeader_HandsTheFormationOverAndCrashesOnce()
	{
		Load();
		var wc = WC;
		var jet = Enemy(2);
		// The exploded jet is the leader of formation 51.
		Explode(jet);
		Host.Run(1);
		Assert.Equal(-2, jet.statusFlight);
		Assert.Equal(-2, wc.status_Enemy[51]);
		Assert.Equal(0, wc.isLeader_Enemy[51]);
		Assert.Equal(1, wc.isLeader_Enemy[52]);
		// Leadership of formation 51 passes to slot 52, which is Enemy_3.
		Assert.Same(Enemy(3).transform, wc.FindFormationLeaderTransform_Enemy(52, 51));
		Assert.Equal(3, wc.totalNum_Enemy);
		// Explosions are counted before the crash so that the crash's own explosion can be seen as
		// one more.
		int explosions = Count<Explosion_FA>();
		RunUntil(() => Count<Explosion_FA>() > explosions, 1000);
		Vector3 wreck = jet.transform.position;
		Assert.True(wreck.y < 10f);
		Host.Run(50);
		// Fifty frames on, there is still only one crash explosion and the wreck has not moved.
		Assert.Equal(explosions + 1, Count<Explosion_FA>());
		Assert.Equal(wreck, jet.transform.position);
	}

	// Twenty of our bullets or a death zone destroy an enemy jet; bullets of its own side, though
	// they end on it, take nothing.
	[Fact]
	public void Hits_TwentyBulletsOrADeathZoneDestroy()
	{
		Load();
		var jet = Enemy(3);
		// The jet's own gun bullet and our fighter's bullet are taken from their prefabs.
		GameObject own = jet.transform.Find("Gun").GetComponent<OnBoardGun_FA>().bullet;
		GameObject bullet = Ours(0).transform.Find("Gun").GetComponent<OnBoardGun_FA>().bullet;
		// i = -4..0 fires five own-side bullets, and i = 1..20 fires twenty of ours. The jet lives
		// until the twentieth: at i = 19 it is still 1, and at i = 20 it is -2.
		for (int i = -4; i <= 20; i++)
		{
			// A step closes 36 units (bullet 1500/s, jet 300/s), so it lands inside.
			Transform t = jet.transform;
			// The bullet is spawned ahead of the jet, pointing back at it.
			UnityEngine.Object.Instantiate(i <= 0 ? own : bullet, t.TransformPoint(0f, 0f, 36f), Quaternion.LookRotation(-t.forward));
			Host.Run(1);
			Assert.Equal(i < 20 ? 1 : -2, jet.statusFlight);
		}
		Assert.Equal(3, WC.totalNum_Enemy);

		var fighter = Enemy(0);
		GameObject zone = new GameObject("DeathZone");
		zone.AddComponent<DeathZone_FA>();
		zone.AddComponent<SphereCollider>().isTrigger = true;
		// A trigger sphere placed on the fighter destroys it within one frame.
		zone.transform.position = fighter.transform.position;
		Host.Run(1);
		Assert.Equal(-2, fighter.statusFlight);
	}

	// ---------------------------------------------------------------- commander's screen

	[Fact]
	public void SelectionButtons_StepThroughUnitsAndLeadersOfEachGroup()
	{
		Load();
		var wc = WC;
		int[] ours = new int[5];
		for (int i = 0; i < 5; i++) { Cell(3, 26); ours[i] = wc.selectedViewNum_OurForces; }
		// The next-button wraps through our registered slots in order: 1, 2, 26, 51, then back to
		// 1.
		Assert.Equal(new[] { 2, 26, 51, 1, 2 }, ours);
		Cell(1, 26);
		// Column 1 steps back: from 2 to 1.
		Assert.Equal(1, wc.selectedViewNum_OurForces);
		Cell(0, 26);   // <<< steps to a leader: none of ours flies, so it stays
		Assert.Equal(1, wc.selectedViewNum_OurForces);

		Cell(3, 27);
		// Column 3 of row 27 switches to the enemy group, clearing our selection and viewing enemy
		// slot 1.
		Assert.Equal(2, wc.view_Group);
		Assert.Equal(0, wc.selectedViewNum_OurForces);
		Assert.Equal(1, wc.selectedViewNum_Enemy);
		int[] leaders = new int[3];
		for (int i = 0; i < 3; i++) { Cell(4, 27); leaders[i] = wc.selectedViewNum_Enemy; }
		// Row 27's column 4 steps only through the enemy leaders, 1 and 51.
		Assert.Equal(new[] { 51, 1, 51 }, leaders);
		Cell(1, 27);
		// Stepping back from 51 goes to 2, the previous registered enemy slot.
		Assert.Equal(2, wc.selectedViewNum_Enemy);

		View.camPos = 5;
		Cell(2, 26);
		Assert.Equal(1, wc.view_Group);
		// Going back to our group also resets the camera position from 5 to 0.
		Assert.Equal(0, View.camPos);
	}

	[Fact]
	public void MapAndFlightPath_TogglesAndAPlacedFlightPath()
	{
		Load();
		var wc = WC;
		var view = View;
		var a = Ours(0);
		// The Flight Path button is drawn only in the map view.
		Assert.DoesNotContain(Host.Draws, d => d.Text == "Flight Path");
		Button("Map");
		// camPos 120 is the map.
		Assert.Equal(120, view.camPos);
		Button("Flight Path");
		Assert.Equal(1, wc.signal_SelectFlightPath);
		// The map camera settles high above the viewed aircraft, looking down.
		Host.RunSeconds(3f);
		Assert.True(view.transform.position.y > 2900f);
		Assert.True(Vector3.Dot(view.transform.forward, Vector3.down) > 0.99f);
		// A click just right of it (on the aircraft itself the ray meets the aircraft first).
		Host.MousePosition = new Vector3(Screen.width / 2 + 100, Screen.height / 2, 0f);
		Host.MouseDown(0);
		Host.Run(1);
		Host.MouseUp(0);
		// type_FlightPath 1 marks the placed marker. The other two are return points.
		var placed = Host.Objects().Select(o => o.GetComponent<FlightPath_FA>()).Where(p => p != null && p.type_FlightPath == 1).ToList();
		Assert.Single(placed);
		Assert.Equal(1, wc.haveFormationFlightPath_OurForces[1]);
		Vector3 point = wc.transform_FormationFlightPath_OurForces[1];
		Assert.Equal(point, placed[0].transform.position);
		// The point lies on the ground plane, and a click right of centre puts it east of the
		// aircraft.
		Assert.InRange(point.y, -0.01f, 0.01f);
		Assert.True(point.x > a.transform.position.x + 100f);
		Host.RunSeconds(5.1f);
		Assert.Equal(2, Count<FlightPath_FA>());   // the placed marker lasts 5 s; the return points stay

		Button("Map");
		Assert.Equal(0, view.camPos);
		// Leaving the map also clears the flight-path selection, so the click below places
		// nothing.
		Assert.Equal(0, wc.signal_SelectFlightPath);
		Host.MouseDown(0);
		Host.Run(2);
		Assert.Equal(2, Count<FlightPath_FA>());
	}

	[Fact]
	public void TargetView_TogglesTheIndicators()
	{
		Load();
		var view = View;
		// At start the view from our airfield draws red marks on enemies.
		Assert.Contains(Host.Draws, d => d.Texture == "TargetRed");
		Button("TargetView");
		Assert.False(view.signal_TargetIndicatorOn);
		Assert.DoesNotContain(Host.Draws, d => d.Texture == "TargetRed" || d.Texture == "TargetGreen");
		Button("TargetView");
		Assert.True(view.signal_TargetIndicatorOn);
	}

	[Fact]
	public void TargetIndicator_MarksEachAircraftInViewInItsSideColour()
	{
		Load();
		Button("Map");
		Host.RunSeconds(3f);
		var green = Host.Draws.Where(d => d.Texture == "TargetGreen").ToList();
		// From the map above our airfield, only our four are in view and marked.
		Assert.Equal(4, green.Count);
		Assert.DoesNotContain(Host.Draws, d => d.Texture == "TargetRed");
		Vector3 screen = Camera.main.WorldToScreenPoint(Ours(2).transform.position);
		Rect mark = green.Single(d => d.Owner == Ours(2)).Rect;
		Assert.InRange(mark.center.x - screen.x, -1f, 1f);
		// GUI y runs downward, so the screen y is flipped before comparing. Each mark is centred
		// within 1 pixel.
		Assert.InRange(mark.center.y - (Screen.height - screen.y), -1f, 1f);
		Cell(3, 27);
		Host.RunSeconds(3f);
		// Viewing the enemy group puts all four enemies in view, marked red.
		Assert.Equal(4, Host.Draws.Count(d => d.Texture == "TargetRed"));
		// From its own cockpit the viewed aircraft lies behind the view and is not marked.
		Button("Map");
		// C is the cockpit view.
		Host.Tap(KeyCode.C);
		Host.Run(1);
		Assert.DoesNotContain(Host.Draws, d => d.Owner == Enemy(0));
	}

	[Theory]
	[InlineData(KeyCode.F2, 0, 1)]
	[InlineData(KeyCode.F3, 0, 2)]
	[InlineData(KeyCode.F4, 0, 3)]
	public void MainView_KeysSetModeAndDirection(KeyCode key, int mode, int direction)
	{
		Load();
		Host.Tap(key);
		Assert.Equal(mode, View.viewMode);
		Assert.Equal(direction, View.viewDirection);
	}

	[Fact]
	public void MainView_ButtonsF1AndMouseLook()
	{
		Load();
		var view = View;
		string[] buttons = { "3P View", "1P View", "MySelf", "MyTarget", "MyHead" };
		for (int i = 0; i < 5; i++)
		{
			Button(buttons[i]);
			// The five buttons set view modes -1 to 3 in order.
			Assert.Equal(i - 1, view.viewMode);
		}
		Host.Tap(KeyCode.F1);
		// F1 toggles direction 4 and back to 0.
		Assert.Equal(4, view.viewDirection);
		Host.Tap(KeyCode.F1);
		Assert.Equal(0, view.viewDirection);
		Host.Tap(KeyCode.I);
		Host.Run(1);
		Assert.Contains(Host.Draws, d => d.Text == "MouseLook");
		// OurForces_0 is viewed, yet the mouse turns the view: 3 a frame for 20 frames is 120 degrees.
		Vector3 before = view.transform.forward;
		Host.SetAxis("Mouse X", 3f);
		Host.Run(20);
		// The allowance is 10° either way around 120.
		Assert.InRange(Vector3.Angle(before, view.transform.forward), 110f, 130f);
		// Off and on again with the mouse still: the view carries on from where it is.
		Host.SetAxis("Mouse X", 0f);
		Host.Tap(KeyCode.I);
		Host.Tap(KeyCode.I);
		before = view.transform.forward;
		Host.Run(1);
		Assert.True(Vector3.Angle(before, view.transform.forward) < 1f);
	}

	[Fact]
	public void View_PlacesTheCameraByModeAndDirection()
	{
		Load();
		Transform cam = View.transform, a = Ours(0).transform;
		Host.Tap(KeyCode.C);   // cockpit: rides in the aircraft
		Host.Run(1);
		// The cockpit sits 1.5 up and 2 forward in the aircraft's frame.
		Assert.True(Vector3.Distance(cam.position, a.TransformPoint(0f, 1.5f, 2f)) < 0.01f);
		Assert.True(Vector3.Dot(cam.forward, a.forward) > 0.999f);
		Host.Tap(KeyCode.F1);  // looking right
		Host.Run(1);
		Assert.True(Vector3.Dot(cam.forward, a.right) > 0.999f);
		Host.Tap(KeyCode.V);   // facing it from ahead
		Host.RunSeconds(3f);
		// From ahead, the camera is more than 20 units in front and looks back at the aircraft.
		Assert.True(a.InverseTransformPoint(cam.position).z > 20f);
		Assert.True(Vector3.Dot(cam.forward, (a.position - cam.position).normalized) > 0.99f);
		Host.Tap(KeyCode.X);   // behind it
		Host.RunSeconds(3f);
		// From behind, the camera is more than 15 units back and looks along the aircraft's
		// heading.
		Assert.True(a.InverseTransformPoint(cam.position).z < -15f);
		Assert.True(Vector3.Dot(cam.forward, a.forward) > 0.99f);
	}

	// ---------------------------------------------------------------- parts

	[Fact]
	public void Parts_FollowTheirAircraft()
	{
		Load();
		var fighter = Enemy(0);
		var jet = Enemy(2);
		Button("TakeOffI");
		// Thirty frames let the flying fighter move its controls and our taxiing one turn its tail
		// wheel.
		Host.Run(30);
		Transform body = fighter.transform.Find("Body");
		foreach (AircraftControl_FA s in body.GetComponentsInChildren<AircraftControl_FA>())
		{
			int c = s.init_Controller;
			// Each surface follows one control by its code: ±1 flaps, -2 left aileron, 2 right
			// aileron, ±4 rudder, and every other code the elevator.
			float expected = c == -1 || c == 1 ? fighter.angleFlap : c == -2 ? fighter.angleAileronL : c == 2 ? fighter.angleAileronR : c == 4 || c == -4 ? fighter.angleRudder : fighter.angleElevator;
			Vector3 e = s.transform.localEulerAngles;
			// Code 4 is read on its y angle; every other code, -4 included, on x.
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(c == 4 ? e.y : e.x, expected)) < 0.01f, "surface " + c);
		}
		// Some surface must be deflected, or the checks above would pass on zeros.
		Assert.True(Mathf.Abs(fighter.angleElevator) + Mathf.Abs(fighter.angleAileronL) > 0.1f);
		// The ailerons mirror each other to three places.
		Assert.Equal(-fighter.angleAileronL, fighter.angleAileronR, 3);
		// Our taxiing fighter turns its tail wheel with the rudder.
		var ours = Ours(0);
		Assert.NotEqual(0f, ours.angleTailWheel);
		Assert.Equal(ours.angleRudder, ours.angleTailWheel);
		float tail = ours.transform.Find("Body").Find("TailWheel").localEulerAngles.y;
		// The tail wheel's own local y matches the angle within 1°.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(tail, ours.angleTailWheel)) < 1f);
		// Only bombers and jets flicker their engine trail.
		Assert.Equal(Quaternion.identity, fighter.transform.Find("Body").Find("EngineTrail").localRotation);
		Assert.NotEqual(Quaternion.identity, jet.transform.Find("Body").Find("EngineTrail").localRotation);
	}
}
