// FA ground side, through the 'WingCommander_FA' scene: land units (LandUnit_OurForces_0/1, slots
// 1 and 2; LandUnit_Enemy_0/1 and AAUnit_Enemy, slots 3..5), bombing, the AA radar, on-board
// guns, munitions and effects; and the 'FlightLoop_FA' scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GroundTests_FA
{
	static Ctrl_WingCommander_FA WC { get { return GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>(); } }
	static Ctrl_Aircraft_FA Ours(int i) { return GameObject.Find("OurForces_" + i).GetComponent<Ctrl_Aircraft_FA>(); }
	static Ctrl_Aircraft_FA Enemy(int i) { return GameObject.Find("Enemy_" + i).GetComponent<Ctrl_Aircraft_FA>(); }
	static Ctrl_LandUnit_FA Unit(string name) { return GameObject.Find(name).GetComponent<Ctrl_LandUnit_FA>(); }

	static void Load()
	{
		SceneLoader.Load("WingCommander_FA");
		Host.Run(1);
	}

	static int Count(string prefab) { return Host.Objects().Count(g => g.name == prefab + "(Clone)"); }

	// How many copies of the prefab appeared since the last call with the same set.
	static int Spawned(string prefab, HashSet<GameObject> seen)
	{
		return Host.Objects().Count(g => g.name == prefab + "(Clone)" && seen.Add(g));
	}

	// The enemy air force shot down at the start, so nothing of theirs comes into a test.
	static void ExplodeEnemies()
	{
		for (int i = 0; i < 4; i++) Explosion(Enemy(i).transform.position);
		Host.Run(1);
		Assert.Equal(0, WC.totalNum_Enemy);
	}

	static GameObject Explosion(Vector3 at)
	{
		return UnityEngine.Object.Instantiate(Ours(0).explosion, at, Quaternion.identity);
	}

	// Keeps an aircraft where the test puts it: its script and body stop, its slot stays as it was.
	static Ctrl_Aircraft_FA Hold(Ctrl_Aircraft_FA a, Vector3 position)
	{
		a.enabled = false;
		a.GetComponent<Rigidbody>().velocity = Vector3.zero;
		a.transform.position = position;
		a.transform.rotation = Quaternion.identity;
		return a;
	}

	// The commander's buttons: column and row in fifteenths of the width, thirtieths of the height.
	static void Cell(int column, int row)
	{
		Host.Click(Screen.width * column / 15 + 5, Screen.height * row / 30 + 5);
		Host.Run(3);
	}

	static void RunUntil(Func<bool> done, int maxFrames)
	{
		for (int f = 0; f < maxFrames; f++)
		{
			if (done()) return;
			Host.Run(1);
		}
		Assert.Fail("condition not reached in " + maxFrames + " frames");
	}

	// ---- land units ----

	[Fact]
	public void LandUnits_RegisterWithTheirGroupsAndTheLandUnitViewTrailsThem()
	{
		Load();
		Ctrl_WingCommander_FA wc = WC;
		string[] names = { "LandUnit_OurForces_0", "LandUnit_OurForces_1", "LandUnit_Enemy_0", "LandUnit_Enemy_1", "AAUnit_Enemy" };
		int[] types = { 0, 1, 0, 1, 2 };
		int[] groups = { 1, 1, 2, 2, 2 };
		for (int slot = 1; slot <= 5; slot++)
		{
			Assert.Same(GameObject.Find(names[slot - 1]).transform, wc.transform_LandUnit[slot]);
			Assert.Equal(1, wc.unitOn_LandUnit[slot]);
			Assert.Equal(1, wc.status_LandUnit[slot]);
			Assert.Equal(types[slot - 1], wc.type_LandUnit[slot]);
			Assert.Equal(groups[slot - 1], wc.affiliatedGroup_LandUnit[slot]);
		}
		Assert.Equal(0, wc.unitOn_LandUnit[6]);
		Assert.Equal(2, wc.totalNum_LandUnit_OurForces);
		Assert.Equal(3, wc.totalNum_LandUnit_Enemy);

		// ">>>" of the land unit row picks slot 1, then slot 2; the view eases in 25 behind and 5
		// above it, turned as it is.
		Cell(3, 28);
		Cell(3, 28);
		Assert.Equal(3, wc.view_Group);
		Assert.Equal(2, wc.selectedViewNum_LandUnit);
		Transform unit = GameObject.Find("LandUnit_OurForces_1").transform;
		Transform view = GameObject.Find("MainView_FA").transform;
		Host.Run(200);
		Assert.True(Vector3.Distance(view.position, unit.TransformPoint(new Vector3(0, 5, -25))) < 0.5f);
		Assert.True(Quaternion.Angle(view.rotation, unit.rotation) < 0.5f);
		// The map looks down on it from 3000 above.
		Assert.True(Host.ClickButton("Map"));
		Host.Run(200);
		Assert.True(Vector3.Distance(view.position, unit.position + Vector3.up * 3000f) < 0.5f);
		Assert.True(Vector3.Dot(view.forward, Vector3.down) > 0.999f);
	}

	[Fact]
	public void LandUnit_AnExplosionDestroysItOnceAndTheBombGuardCountsIt()
	{
		Load();
		Ctrl_LandUnit_FA unit = Unit("LandUnit_Enemy_1");
		Explosion(unit.transform.position);
		Host.Run(1);
		Assert.Equal(1, unit.signal_IsDestroyed);
		Assert.Equal(0, WC.status_LandUnit[4]);
		Assert.Equal(2, WC.totalNum_LandUnit_Enemy);
		Assert.Equal(2, WC.totalNum_LandUnit_OurForces);
		// A second blast on the wreck counts nothing more.
		Explosion(unit.transform.position);
		Host.Run(1);
		Assert.Equal(2, WC.totalNum_LandUnit_Enemy);

		// With none of the enemy's left, the Bomb buttons' guard holds.
		Explosion(Unit("LandUnit_Enemy_0").transform.position);
		Explosion(Unit("AAUnit_Enemy").transform.position);
		Host.Run(1);
		Assert.Equal(0, WC.totalNum_LandUnit_Enemy);
		Assert.True(Host.ClickButton("BombA"));
		Host.Run(2);
		Assert.Equal(0, WC._updateAllWingCommandOrder_OurForces);
	}

	// A land unit of ours pairs with an enemy aircraft (both record it), a new pick moves on to
	// the next live one, and with none left it gives up its own target and no aircraft's order.
	[Fact]
	public void LandUnit_AirTarget_PairsWithAnEnemyAircraftThenMovesOn()
	{
		Load();
		Ctrl_WingCommander_FA wc = WC;
		wc.FindMyAirTarget_LandUnit(2);
		Assert.Equal(new[] { 1, 1, 2, 1, 0 }, new[] { wc.myAirTargetID_LandUnit[2], wc.haveAirTarget_LandUnit[2], wc.myLandTargetID_Enemy[1], wc.haveLandTarget_Enemy[1], wc.haveLandTarget_Enemy[2] });
		wc.FindMyNewAirTarget_LandUnit(2);
		Assert.Equal(2, wc.myAirTargetID_LandUnit[2]);
		ExplodeEnemies();
		int[] orders = (int[])wc.flightOrder_Enemy.Clone();
		wc.FindMyNewAirTarget_LandUnit(2);
		Assert.Equal(0, wc.haveAirTarget_LandUnit[2]);
		Assert.Equal(orders, wc.flightOrder_Enemy);
	}

	// ---- bombing ----

	// BombA orders every airborne aircraft; BombF the viewed aircraft's formation (the jet, alone
	// in formation 51); BombI the viewed aircraft (the bomber). With the enemy's air force down and
	// only its AA unit left on the ground, they bomb it until it is destroyed, and with nothing
	// left their orders fall back to 0.
	[Theory]
	[InlineData("BombA", 0, new[] { 1, 2, 26, 51 })]
	[InlineData("BombF", 3, new[] { 51 })]
	[InlineData("BombI", 2, new[] { 26 })]
	public void Bomb_TheChosenAircraftBombTheEnemyLandUnitAndThenFallBackTo0(string button, int stepsRight, int[] ordered)
	{
		Load();
		Ctrl_WingCommander_FA wc = WC;
		ExplodeEnemies();
		Explosion(Unit("LandUnit_Enemy_0").transform.position);
		Explosion(Unit("LandUnit_Enemy_1").transform.position);
		Host.Run(1);
		Assert.Equal(1, wc.totalNum_LandUnit_Enemy);
		Assert.True(Host.ClickButton("TakeOffA"));
		Host.Run(3);
		for (int i = 0; i < stepsRight; i++) Cell(3, 26);
		Assert.True(Host.ClickButton(button));
		Host.Run(3);
		int[] slots = { 1, 2, 26, 51 };
		foreach (int slot in slots)
			Assert.Equal(ordered.Contains(slot) ? 3 : 1, wc.flightOrder_OurForces[slot]);

		RunUntil(() => wc.totalNum_LandUnit_Enemy == 0 && ordered.All(s => wc.flightOrder_OurForces[s] == 0), 3000);
		Assert.Equal(1, Unit("AAUnit_Enemy").signal_IsDestroyed);
		Assert.Equal(2, wc.totalNum_LandUnit_OurForces);
		Assert.Empty(Host.Errors);
	}

	// The bomber's bomb and the jet's rocket, released from their launcher held aloft with the
	// bombing order and a land target: each takes its launcher's slot, order and side (its marker
	// is green, ours), steers onto that target once released, and explodes once on it (a land
	// unit is Land), which destroys it. The bomb also takes the bomber's speed.
	[Theory]
	[InlineData(2, 26, 3, 300f, 200f)]
	[InlineData(3, 51, 4, 2000f, 1500f)]
	public void BombAndRocket_SteerOntoTheLaunchersTargetAndExplodeOnceOnLand(int aircraft, int slot, int unitSlot, float height, float back)
	{
		Load();
		Ctrl_WingCommander_FA wc = WC;
		Transform target = wc.transform_LandUnit[unitSlot];
		wc.flightOrder_OurForces[slot] = 3;
		wc.myLandTargetID_OurForces[slot] = unitSlot;
		wc.haveLandTarget_OurForces[slot] = 1;
		Host.Run(1);
		Ctrl_Aircraft_FA launcher = Hold(Ours(aircraft), target.position + new Vector3(0, height, -back));
		launcher.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 150);
		GameObject munition = UnityEngine.Object.Instantiate(aircraft == 2 ? launcher.bomb : launcher.rocket, launcher.point_Weapon.position, launcher.transform.rotation);
		launcher.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Run(1);
		if (aircraft == 2) Assert.Equal(150f, munition.GetComponent<Rigidbody>().velocity.magnitude, 1);

		float first = Vector3.Angle(munition.transform.forward, target.position - munition.transform.position), best = first;
		bool green = false, red = false;
		RunUntil(() =>
		{
			if (munition) best = Mathf.Min(best, Vector3.Angle(munition.transform.forward, target.position - munition.transform.position));
			green |= Host.Draws.Any(d => d.Owner != null && d.Owner.gameObject == munition && d.Texture == "TargetGreen");
			red |= Host.Draws.Any(d => d.Owner != null && d.Owner.gameObject == munition && d.Texture == "TargetRed");
			return Count("Explosion_FA") > 0;
		}, 400);
		Assert.True(first > 10f && best < 3f, first + " -> " + best);
		Assert.True(green && !red);
		GameObject explosion = Host.Objects().First(g => g.name == "Explosion_FA(Clone)");
		// The rocket's forward ray reaches 50.
		Assert.True(Vector3.Distance(explosion.transform.position, target.position) < 50f);
		Host.Run(80);
		Assert.Equal(0, wc.status_LandUnit[unitSlot]);
		Assert.Equal(1, Count("Explosion_FA"));
		Assert.False(munition);
	}

	// ---- AA unit ----

	[Fact]
	public void Radar_TurnsToAFlyingAircraftInRangeFiresBurstsAndStops()
	{
		Load();
		ExplodeEnemies();
		Transform aa = GameObject.Find("AAUnit_Enemy").transform;
		Transform axisH = aa.Find("AxisH"), axisV = axisH.Find("AxisV");
		Ctrl_Aircraft_FA fighter = Ours(0);
		// Waiting at base, nothing is targeted.
		Host.Run(100);
		Assert.Equal(0, Count("AABullet_FA"));

		// Taking off (status 1), held 3000 away to the south-east: the axes swing from east toward
		// it at 30 degrees a second at most, and bursts of three leave the guns.
		Assert.True(Host.ClickButton("TakeOffI"));
		Host.Run(3);
		Assert.Equal(1, fighter.statusFlight);
		Hold(fighter, aa.position + new Vector3(2000, 600, -2000));
		Func<float> off = () => Vector3.Angle(axisV.forward, fighter.transform.position - axisV.position);
		float before = off();
		// One slot in a hundred is tried each frame.
		Quaternion east = axisH.rotation;
		RunUntil(() => axisH.rotation != east, 1500);
		HashSet<GameObject> seen = new HashSet<GameObject>();
		int fired = 0;
		for (int f = 0; f < 400; f++)
		{
			Vector3 h = axisH.forward, v = axisV.forward;
			Host.Run(1);
			// 30 degrees a second: 0.6 a frame about each axis.
			Assert.True(Vector3.Angle(h, axisH.forward) <= 0.61f && Vector3.Angle(v, axisV.forward) <= 1.21f);
			fired += Spawned("AABullet_FA", seen);
		}
		Assert.True(before > 40f);
		Assert.True(off() < 5f, "still " + off() + " degrees off");
		Assert.True(fired >= 3 && fired % 3 == 0, fired + " fired");

		// Out of range (7500) it drops the target: no new bullets, the axes stay.
		fighter.transform.position = aa.position + new Vector3(0, 600, -8000);
		Host.Run(20);
		Quaternion held = axisH.rotation;
		Host.Run(300);
		Assert.Equal(0, Count("AABullet_FA"));
		Assert.Equal(held, axisH.rotation);

		// Back in range it fires again, until its unit is destroyed.
		fighter.transform.position = aa.position + new Vector3(0, 600, -1500);
		RunUntil(() => Count("AABullet_FA") > 0, 1500);
		Explosion(aa.position);
		Host.Run(300);
		Assert.Equal(1, Unit("AAUnit_Enemy").signal_IsDestroyed);
		Assert.Equal(0, Count("AABullet_FA"));
	}

	// ---- on-board gun ----

	// Our fighter's nose gun, held aloft (near Land a bullet's downward ray ends it at once),
	// against an enemy held in front: in range (950) and within 30 degrees it aims at it and fires,
	// and drops it once it is destroyed; otherwise it never fires.
	[Theory]
	[InlineData(0f, 500f, true)]
	[InlineData(0f, 1200f, false)]
	[InlineData(500f, 450f, false)]
	public void OnBoardGun_FiresOnlyAtAnEnemyInRangeAndConeAndDropsItDestroyed(float x, float z, bool fires)
	{
		Load();
		Transform gun = Hold(Ours(0), new Vector3(-90, 500, -30)).transform.Find("Gun");
		Ctrl_Aircraft_FA enemy = Hold(Enemy(0), gun.position + new Vector3(x, 0, z));
		HashSet<GameObject> seen = new HashSet<GameObject>();
		if (!fires)
		{
			Host.Run(300);
			Assert.Equal(0, Spawned("Bullet_FA", seen));
			return;
		}
		RunUntil(() => Spawned("Bullet_FA", seen) > 0, 400);
		Assert.True(Vector3.Angle(gun.forward, enemy.transform.position - gun.position) < 0.1f);
		// Destroyed, the target is dropped: no more bullets once those in flight are gone.
		Explosion(enemy.transform.position);
		Host.Run(260);
		Assert.Equal(-2, enemy.statusFlight);
		Assert.Equal(0, Count("Bullet_FA"));
	}

	// ---- bullets ----

	// Fired down from 100 above Land it leaves one hit speck and is gone; fired up it flies straight
	// at its speed and is removed after 5 seconds.
	[Theory]
	[InlineData(90f, 1)]
	[InlineData(-90f, 0)]
	public void Bullet_FliesStraightAndEndsOnLandOrAfter5Seconds(float pitch, int hits)
	{
		Load();
		GameObject prefab = GameObject.Find("AAUnit_Enemy").GetComponentInChildren<Radar_FA>().bullet;
		GameObject bullet = UnityEngine.Object.Instantiate(prefab, new Vector3(5000, 100, 5000), Quaternion.Euler(pitch, 0, 0));
		Vector3 start = bullet.transform.position;
		Host.Run(2);
		if (hits == 0)
		{
			Assert.Equal(60f, Vector3.Distance(start, bullet.transform.position), 1);
			Host.Run(247);
			Assert.True(bullet);
			Host.Run(2);
		}
		else Host.Run(10);
		Assert.False(bullet);
		Assert.Equal(hits, Count("AABulletHit_FA"));
	}

	// ---- effects ----

	// 48 from the explosion, beyond its own reach (40) but within its wreck zone's (50): the wreck zone of type 0 destroys the unit and
	// goes after 3 s, the decal stays, the fragments spin, shrink and go after 5 s; type 1 leaves
	// neither decal nor zone.
	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void Explosion_Type0LeavesADecalAndAWreckZone(int type, int left)
	{
		Load();
		Ours(0).explosion.GetComponent<Explosion_FA>().typeExplosion = type;
		Ctrl_LandUnit_FA unit = Unit("LandUnit_OurForces_0");
		GameObject explosion = Explosion(unit.transform.position + new Vector3(48, 0, 0));
		Host.Run(1);
		Assert.Equal(left, Count("Decal_FA"));
		Assert.Equal(left, Count("DeathZone_FA"));
		Assert.Equal(left, unit.signal_IsDestroyed);
		Assert.Equal(2 - left, WC.totalNum_LandUnit_OurForces);
		Assert.True(explosion.GetComponent<AudioSource>().isPlaying);
		Fragments_FA[] fragments = explosion.GetComponentsInChildren<Fragments_FA>();
		Assert.Equal(4, fragments.Length);
		foreach (Fragments_FA f in fragments)
		{
			Vector3 s = f.transform.localScale;
			Assert.True(Mathf.Min(s.x, Mathf.Min(s.y, s.z)) >= 0.09f && Mathf.Max(s.x, Mathf.Max(s.y, s.z)) <= 0.25f);
			Vector3 spin = f.GetComponent<Rigidbody>().angularVelocity;
			Assert.True(spin.magnitude > 0f && spin.magnitude <= 10f);
		}
		Host.RunSeconds(3.1f);
		Assert.Equal(0, Count("DeathZone_FA"));
		Host.RunSeconds(2f);
		Assert.Empty(explosion.GetComponentsInChildren<Fragments_FA>());
		Assert.Equal(left, Count("Decal_FA"));
		Assert.True(explosion);
	}

	[Fact]
	public void Flare_DriftsDownAndGoesAfter5Seconds()
	{
		Load();
		Transform flare = GameObject.Find("Flare_FA").transform;
		Vector3 start = flare.position;
		Host.RunSeconds(1f);
		// -450 * deltaTime along its up: 9 units a second downward.
		Assert.Equal(-9f, flare.position.y - start.y, 0);
		Assert.Equal(start.x, flare.position.x, 3);
		Host.RunSeconds(4.1f);
		Assert.Null(GameObject.Find("Flare_FA"));
	}

	[Fact]
	public void MuzzleFlash_FlickersInSizeAndTwistsEveryFrame()
	{
		Load();
		Transform flash = GameObject.Find("AAUnit_Enemy").GetComponentInChildren<MuzzleFlash_FA>().transform;
		HashSet<float> sizes = new HashSet<float>();
		for (int f = 0; f < 10; f++)
		{
			Quaternion before = flash.localRotation;
			Host.Run(1);
			Vector3 s = flash.localScale;
			Assert.True(s.x >= 5f && s.x <= 30f && s.x == s.y && s.y == s.z);
			sizes.Add(s.x);
			float twist = Quaternion.Angle(before, flash.localRotation);
			Assert.InRange(twist, 14.9f, 70.1f);
		}
		Assert.True(sizes.Count > 5);
	}

	// Type 0 spins about z, type 3 about y (axis 0) or x (axis 1), at angularVelocity degrees a
	// second; other types stay still.
	[Theory]
	[InlineData(0, 0, 0f, 0f, 1f)]
	[InlineData(3, 0, 0f, 1f, 0f)]
	[InlineData(3, 1, 1f, 0f, 0f)]
	[InlineData(1, 0, 0f, 0f, 0f)]
	public void Propeller_SpinsAboutTheAxisOfItsType(int type, int axis, float x, float y, float z)
	{
		Load();
		Propeller_FA propeller = GameObject.Find("OurForces_0").GetComponentInChildren<Propeller_FA>();
		propeller.type_Propeller = type;
		propeller.type_Axis = axis;
		propeller.angularVelocity = 100;
		Quaternion before = propeller.transform.localRotation;
		Host.Run(1);
		// 100 degrees a second for 0.02 s.
		Quaternion expected = before * Quaternion.Euler(new Vector3(x, y, z) * 2f);
		Assert.True(Quaternion.Angle(expected, propeller.transform.localRotation) < 0.01f);
	}

	// ---- flight path markers ----

	// The return points' markers, with the view held still (view group 0): seen ahead, the flag
	// and label stand at the point; turned away or sideways, the flag is pinned to a screen edge.
	[Theory]
	[InlineData(0f, false)]
	[InlineData(180f, true)]
	[InlineData(-90f, true)]
	public void FlightPath_DrawsItsFlagAtThePointOrPinnedToTheEdge(float yaw, bool pinned)
	{
		Load();
		WC.view_Group = 0;
		Transform view = GameObject.Find("MainView_FA").transform;
		view.position = new Vector3(100, 650, 0);
		view.rotation = Quaternion.Euler(0, yaw, 0);
		Host.Run(1);
		FlightPath_FA marker = GameObject.Find("ReturnPoint_OurForces").GetComponent<FlightPath_FA>();
		List<GuiDraw> draws = Host.Draws.Where(d => d.Owner == marker).ToList();
		GuiDraw flag = Assert.Single(draws, d => d.Kind == "DrawTexture" && d.Texture == "FlightPathFlag");
		int size = Screen.height / 15;
		Vector2 c = flag.Rect.center;
		bool atEdge = Mathf.Abs(c.x - size / 2) < 1f || Mathf.Abs(c.x - (Screen.width - size / 2)) < 1f
			|| Mathf.Abs(c.y - size / 2) < 1f || Mathf.Abs(c.y - (Screen.height - size / 2)) < 1f;
		Assert.Equal(pinned, atEdge);
		Assert.Equal(pinned ? 0 : 1, draws.Count(d => d.Kind == "Label" && d.Text == "OurForces Return Point"));
		if (!pinned)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(marker.transform.position);
			Assert.True(Vector2.Distance(c, new Vector2(p.x, Screen.height - p.y)) < 1f);
		}
	}

	// ---- FlightLoop_FA ----

	[Fact]
	public void FlightLoop_PassesItsFivePointsInOrderAndPullsTheCameraAfterIt()
	{
		SceneLoader.Load("FlightLoop_FA");
		Transform aircraft = GameObject.Find("GeneralFlight_FA").transform;
		Transform view = GameObject.Find("MainView_FA").transform;
		List<int> passed = new List<int>();
		float farthestView = 0f;
		for (int f = 0; f < 2600 && passed.Count < 6; f++)
		{
			Host.Run(1);
			for (int p = 0; p < 5; p++)
				if (Vector3.Distance(aircraft.position, Scenes_FA.LoopPoints[p]) < 25f && (passed.Count == 0 || passed[passed.Count - 1] != p + 1))
					passed.Add(p + 1);
			farthestView = Mathf.Max(farthestView, Vector3.Distance(view.position, aircraft.position));
			if (Vector3.Distance(view.position, aircraft.position) > 1f)
				Assert.True(Vector3.Angle(view.forward, aircraft.position - view.position) < 1f);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 1 }, passed);
		// Pulled back in once it drifts over 150 units away, to 150 units ahead of the aircraft.
		Assert.InRange(farthestView, 149f, 150.01f);
		Assert.Empty(Host.Errors);
	}
}
