// The 'Battle' game (scripts with no suffix), run through its scene (BattleScene): first one test a
// job, then the rules those jobs rest on.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static CombatManager Combat { get { return GameObject.Find("CombatManager").GetComponent<CombatManager>(); } }
	static ViewManager View { get { return GameObject.Find("ViewManager").GetComponent<ViewManager>(); } }
	static Aircraft Plane(string name) { return GameObject.Find(name).GetComponent<Aircraft>(); }
	static Tank TankOf(string name) { return GameObject.Find(name).GetComponent<Tank>(); }
	static Transform Cam { get { return GameObject.Find("Main Camera").transform; } }
	static GameObject PlayerBullet { get { return Plane("PlayerAircraft1").bullet; } }
	static GameObject EnemyBullet { get { return Plane("EnemyAircraft1").bullet; } }

	static int Slot(MonoBehaviour unit)
	{
		CombatManager c = Combat;
		return System.Array.IndexOf(unit.CompareTag("Enemy") ? c.transform_Enemy : c.transform_Player, unit.transform);
	}

	// Hit points are private and nothing shows them but death: read them to see a hit's cost.
	static int HP(MonoBehaviour unit)
	{
		return (int)unit.GetType().GetField("myHP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(unit);
	}

	// n bullets set off 12 behind the unit, flying along it; the physics step that brings them inside
	// delivers them: the next frame's for a plane's bullet (12 a step), the fifth for a shell (2.4).
	static void Shoot(Component unit, GameObject bullet, int n, float up = 0f)
	{
		Transform t = unit.transform;
		for (int i = 0; i < n; i++) Object.Instantiate(bullet, t.TransformPoint(new Vector3(0f, up, -12f)), t.rotation);
		Host.Run(bullet.CompareTag("TankBullet") ? 5 : 1);
	}

	static void Down(params string[] planes)
	{
		foreach (string p in planes) Shoot(Plane(p), p.StartsWith("Enemy") ? PlayerBullet : EnemyBullet, 20);
	}

	// Bullets with a tag that appeared since the last call.
	static List<GameObject> New(string tag, HashSet<GameObject> seen)
	{
		return Host.Objects().Where(o => o.CompareTag(tag) && seen.Add(o)).ToList();
	}

	// ---------------------------------------------------------------- jobs

	// Left alone, the tanks shell their targets, each at most once in 5 s, with the turret on the
	// target while the hull may point aside (at a point 150 to the target's side); a shell costs a
	// tank 30 or more at once. Bullets of both sides hit planes, and within a minute one goes down.
	[Fact]
	public void LeftAlone_TanksShellTheirTargets_AndPlanesShootOneDown()
	{
		SceneLoader.Load("Battle", 9);
		CombatManager c = Combat;
		Tank[] tanks = Host.Objects().Select(o => o.GetComponent<Tank>()).Where(k => k != null).ToArray();
		Aircraft[] planes = Host.Objects().Select(o => o.GetComponent<Aircraft>()).Where(a => a != null).ToArray();
		int[] hp = tanks.Select(HP).ToArray();
		Dictionary<Tank, float> last = new Dictionary<Tank, float>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		bool shelled = false, aside = false;
		while (planes.All(a => a.isLive) && Time.time < 60f)
		{
			Host.Run(1);
			foreach (GameObject s in New("TankBullet", seen))
			{
				Tank k = Assert.Single(tanks, t => t.point_Muzzle.position == s.transform.position);
				Transform target = k.isEnemy ? c.GetMyLandTargetTransform_Enemy(Slot(k)) : c.GetMyLandTargetTransform_Player(Slot(k));
				Assert.True(Vector3.Angle(k.axis_Turret.forward, target.TransformPoint(Vector3.up * 3f) - k.axis_Turret.position) < 5f);
				aside |= Vector3.Angle(k.transform.forward, target.position - k.transform.position) > 10f;
				if (last.ContainsKey(k)) Assert.True(Time.time - last[k] > 5f);
				last[k] = Time.time;
			}
			for (int i = 0; i < tanks.Length; i++) { shelled |= hp[i] - HP(tanks[i]) >= 30; hp[i] = HP(tanks[i]); }
		}
		Assert.True(last.Count > 1 && aside && shelled);
		Assert.Contains(planes, a => !a.isLive);
		Assert.Contains(planes, a => !a.isEnemy && HP(a) < 100);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NextAndPrevious_ClickedOnScreen_PickTheFriendlyUnitTheCameraFollows()
	{
		SceneLoader.Load("Battle");
		Host.Run(1);
		Assert.True(Host.ClickButton("button_Next"));
		Host.RunSeconds(1.5f);
		Assert.Equal(2, View.viewID_selected);
		float[] gap = new float[4];
		for (int i = 1; i <= 3; i++) gap[i] = Vector3.Distance(Cam.position, Plane("PlayerAircraft" + i).transform.TransformPoint(new Vector3(0f, 5f, -15f)));
		Assert.True(gap[2] < 50f && gap[2] < gap[1] && gap[2] < gap[3], string.Join(" ", gap));

		Host.ClickButton("button_Next"); Host.Run(1);
		Host.ClickButton("button_Next"); Host.RunSeconds(2f);
		Transform turret = TankOf("PlayerTank1").axis_Turret;
		Assert.True(Vector3.Distance(Cam.position, turret.TransformPoint(new Vector3(0f, 5f, -25f))) < 5f);

		for (int i = 0; i < 5; i++) { Host.ClickButton("button_Previous"); Host.Run(1); }
		Assert.Equal(1, View.viewID_selected);
	}

	[Fact]
	public void Title_IsDrawn_AndPropellersTurn3000DegreesASecond()
	{
		SceneLoader.Load("Battle");
		Host.Run(1);
		GuiDraw title = Assert.Single(Host.Draws, d => d.Kind == "DrawTexture");
		Assert.Equal("title", title.Texture);
		Assert.Equal(new[] { 424f, 9.36f, 432f, 432f }, new[] { title.Rect.x, title.Rect.y, title.Rect.width, title.Rect.height }, (a, b) => Mathf.Abs(a - b) < 0.01f);
		Host.Run(1);
		foreach (Propeller p in Host.Objects().Select(o => o.GetComponent<Propeller>()).Where(p => p != null))
			Assert.Equal(120f, p.transform.localEulerAngles.z, 2);
	}

	// ---------------------------------------------------------------- planes

	[Fact]
	public void Planes_ClaimTheLowestFreeSlots_AndAFallenPlanesSlotIsTakenAgain()
	{
		SceneLoader.Load("Battle");
		CombatManager c = Combat;
		for (int i = 1; i <= 3; i++)
		{
			Assert.Same(Plane("PlayerAircraft" + i).transform, c.transform_Player[i]);
			Assert.Same(Plane("EnemyAircraft" + i).transform, c.transform_Enemy[i]);
		}
		Assert.False(c.unitOn_Player[6] || c.unitOn_Enemy[6] || c.unitOn_Player[0]);

		Down("PlayerAircraft2");
		Assert.False(c.unitOn_Player[2]);
		GameObject fresh = Object.Instantiate(Plane("PlayerAircraft1").gameObject);
		Assert.Same(fresh.transform, c.transform_Player[2]);
		Assert.True(c.unitOn_Player[2] && c.isLive_Player[2] && c.isPlane_Player[2]);
	}

	[Fact]
	public void Planes_WithNoLiveOpposingPlane_FlyBackToTheirOwnStart()
	{
		SceneLoader.Load("Battle");
		Down("EnemyAircraft1", "EnemyAircraft2", "EnemyAircraft3");
		Transform p = Plane("PlayerAircraft1").transform;
		Vector3 start = BattleScene.PlayerPlanes[0];
		p.position = start + new Vector3(600f, 0f, 0f);
		float nearest = float.MaxValue;
		for (int f = 0; f < 400; f++)
		{
			Host.Run(1);
			nearest = Mathf.Min(nearest, Vector3.Distance(p.position, start));
		}
		Assert.False(Combat.haveOwnTarget_Player[1]);
		Assert.True(nearest < 10f, "nearest " + nearest);
	}

	// The target is set still (inactive), 1000 ahead and 30 degrees off the nose: the plane turns
	// onto the point 150 ahead of it and fires only while that point is within 4 degrees of its
	// nose: a tick each 0.06 s, shots on 10 of each 31 ticks (9 in the first burst), left gun first.
	[Fact]
	public void Plane_ChasesItsTarget_AndFiresAlternateBurstsOnlyInsideIts4DegreeCone()
	{
		SceneLoader.Load("Battle");
		Down("EnemyAircraft2", "EnemyAircraft3");
		Aircraft a = Plane("PlayerAircraft1");
		Transform target = Plane("EnemyAircraft1").transform;
		target.gameObject.SetActive(false);
		target.position = a.transform.position + Quaternion.Euler(0f, 30f, 0f) * Vector3.forward * 1000f;
		target.rotation = Quaternion.identity;
		Vector3 lead = target.TransformPoint(Vector3.forward * 150f);

		HashSet<GameObject> seen = new HashSet<GameObject>(Host.Objects());
		List<(int frame, bool left)> shots = new List<(int, bool)>();
		float first = Vector3.Distance(a.transform.position, lead);
		for (int f = 1; f <= 200; f++)
		{
			Host.Run(1);
			float angle = Vector3.Angle(a.transform.forward, lead - a.transform.position);
			foreach (GameObject b in New("PlayerBullet", seen))
			{
				if (b.transform.position == a.point_GunL.position) shots.Add((f, true));
				else if (b.transform.position == a.point_GunR.position) shots.Add((f, false));
				else continue;
				Assert.True(angle < 4f, "shot at " + angle + " degrees");
			}
		}
		Assert.Equal(1, Combat.myAirTargetID_Player[1]);
		Assert.True(Vector3.Distance(a.transform.position, lead) < first - 200f);
		Assert.True(shots.Count >= 19, "shots " + shots.Count);
		Assert.True(shots[0].frame > 20);
		for (int i = 0; i < shots.Count; i++) Assert.Equal(i % 2 == 0, shots[i].left);
		int[] gaps = shots.Zip(shots.Skip(1), (x, y) => y.frame - x.frame).ToArray();
		Assert.All(gaps.Take(8), g => Assert.Equal(3, g));
		Assert.Equal(3 * 22, gaps[8]);
	}

	[Fact]
	public void Plane_PicksANewTarget_WhenItsTargetIsShotDown()
	{
		SceneLoader.Load("Battle");
		Host.Run(1);
		CombatManager c = Combat;
		int old = c.myAirTargetID_Player[1];
		Shoot(c.transform_Enemy[old], PlayerBullet, 20);
		Host.Run(2);
		Assert.True(c.haveOwnTarget_Player[1]);
		Assert.NotEqual(old, c.myAirTargetID_Player[1]);
		Assert.True(c.isLive_Enemy[c.myAirTargetID_Player[1]]);
	}

	[Fact]
	public void Plane_Dies_OnTheTwentiethOpposingBullet_FreesItsSlot_AndFalls()
	{
		SceneLoader.Load("Battle");
		Aircraft a = Plane("EnemyAircraft2");
		CombatManager c = Combat;
		Shoot(a, EnemyBullet, 20);
		Shoot(a, PlayerBullet, 19);
		Assert.Equal(5, HP(a));
		Assert.True(a.isLive && c.isLive_Enemy[2]);
		Shoot(a, PlayerBullet, 1);
		Assert.False(a.isLive || c.isLive_Enemy[2] || c.unitOn_Enemy[2]);

		Vector3 p = a.transform.position;
		float roll = a.transform.localEulerAngles.z;
		Host.Run(1);
		Assert.Equal(10f * 0.02f * 12f * 0.9f, Vector3.Distance(p, a.transform.position), 3);
		Assert.Equal((roll + 3f) % 360f, a.transform.localEulerAngles.z, 2);
	}

	// ---------------------------------------------------------------- tanks

	[Theory]
	[InlineData("Land", 0f)]
	[InlineData("Untagged", 20f)]
	public void Tank_EasesDownOntoLand_OnlyOntoAColliderTaggedLand(string tag, float height)
	{
		SceneLoader.Load("Battle");
		GameObject.Find("Land").tag = tag;
		Tank k = TankOf("PlayerTank1");
		k.transform.position += Vector3.up * 20f;
		Host.Run(60);
		Assert.Equal(height, k.transform.position.y, 1);
	}

	// Tanks hand their slots on to no one; planes do: a tank set up in a fallen plane's slot is
	// found by wrapping past the end of the list.
	[Fact]
	public void Tanks_CycleThroughLiveLandTargets_WrappingToLowerSlots()
	{
		SceneLoader.Load("Battle");
		Host.Run(1);
		CombatManager c = Combat;
		Assert.Equal(4, c.myLandTargetID_Player[4]);
		Down("EnemyAircraft1");
		GameObject fresh = Object.Instantiate(TankOf("EnemyTank1").gameObject);
		Assert.Same(fresh.transform, c.transform_Enemy[1]);

		Shoot(TankOf("EnemyTank1"), PlayerBullet, 20, 1f);
		Host.Run(2);
		Assert.Equal(5, c.myLandTargetID_Player[4]);
		Shoot(TankOf("EnemyTank2"), PlayerBullet, 20, 1f);
		Host.Run(2);
		Assert.Equal(1, c.myLandTargetID_Player[4]);
	}

	// A tank halts while its turret is on its target, and drives on once the target moves off aim.
	[Fact]
	public void Tank_HaltsOnAim_AndDrivesOnWhenTheTargetMovesAway()
	{
		SceneLoader.Load("Battle");
		Host.RunSeconds(10f);
		Tank k = TankOf("PlayerTank1");
		Vector3 at = k.transform.position;
		Host.RunSeconds(1f);
		Assert.True(Vector3.Distance(at, k.transform.position) < 0.1f);
		Combat.GetMyLandTargetTransform_Player(Slot(k)).position = k.transform.position + k.axis_Turret.right * 300f;
		at = k.transform.position;
		Host.RunSeconds(1f);
		Assert.True(Vector3.Distance(at, k.transform.position) > 1f, "moved " + Vector3.Distance(at, k.transform.position));
	}

	[Fact]
	public void Tank_ShellCosts30To119_OpposingBullet5_OwnSideNothing_AndTheSlotStaysTaken()
	{
		SceneLoader.Load("Battle");
		Tank k = TankOf("PlayerTank1");
		Shoot(k, PlayerBullet, 20, 1f);
		Shoot(k, EnemyBullet, 19, 1f);
		Assert.Equal(5, HP(k));
		Shoot(k, EnemyBullet, 1, 1f);
		Assert.False(k.isLive || Combat.isLive_Player[4]);
		Assert.True(Combat.unitOn_Player[4]);

		Tank other = TankOf("EnemyTank2");
		Shoot(other, other.tankBullet, 1, 1f);
		Assert.InRange(100 - HP(other), 30, 119);
	}

	// ---------------------------------------------------------------- screen, and the rest

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, false)]
	[InlineData(RuntimePlatform.Android, true)]
	public void ExitButton_IsDrawnOnlyOnAndroidOrTheWindowsEditor(RuntimePlatform platform, bool drawn)
	{
		SceneLoader.Load("Battle");
		Host.Platform = platform;
		Host.Run(1);
		Assert.Equal(drawn, Host.Draws.Any(d => d.Texture == "button_Exit"));
	}

	// A plane's bullet that comes down near Land leaves the scene's hit mark, which DestroyByTime
	// removes 150 s later. The units are switched off to keep the run short.
	[Fact]
	public void BulletHitMark_OnLand_IsRemovedAfter150Seconds()
	{
		SceneLoader.Load("Battle");
		GameObject bullet = PlayerBullet;
		foreach (GameObject o in Host.Objects().Where(o => o.GetComponent<Aircraft>() != null || o.GetComponent<Tank>() != null)) o.SetActive(false);
		Object.Instantiate(bullet, new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
		Host.Run(1);
		GameObject mark = Assert.Single(Host.Objects(), o => o.GetComponent<DestroyByTime>() != null);
		Host.RunSeconds(149.9f);
		Assert.True(mark != null);
		Host.RunSeconds(0.2f);
		Assert.True(mark == null, "at " + Time.time);
	}
}
