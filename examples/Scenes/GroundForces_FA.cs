// FA scenes, ground side: the land units, munitions and effects that join the 'WingCommander_FA'
// scene, and the 'FlightLoop_FA' scene (one GeneralFlight_FA aircraft flying its five points).
using UnityEngine;

public static partial class Scenes_FA
{
	// ---- WingCommander_FA: the ground forces ----

	// Our land units stand beside our airfield; the enemy's hold the front short of our return
	// point, their AA unit behind them watching the east flank.
	static readonly Vector3[] LandOurForces = { new Vector3(-400, 0, 1000), new Vector3(400, 0, 1100) };
	static readonly Vector3[] LandEnemy = { new Vector3(-300, 0, 2300), new Vector3(300, 0, 2400) };
	static readonly Vector3 AAEnemy = new Vector3(0, 0, 2700);

	static partial void AddGroundForces(GameObject land, GameObject wingCommander, GameObject explosionPrefab)
	{
		// The explosion of bombs, rockets and crashes: it leaves a scorch decal and a wreck zone
		// (type 0 spawns both) and throws fragments.
		GameObject decal = Host.Prefab("Decal_FA");
		decal.transform.localScale = new Vector3(40, 0.1f, 40);
		GameObject deathZone = Host.Prefab("DeathZone_FA");
		deathZone.AddComponent<DeathZone_FA>();
		SphereCollider zone = deathZone.AddComponent<SphereCollider>();
		zone.radius = 50f;
		zone.isTrigger = true;
		Explosion_FA explosion = explosionPrefab.GetComponent<Explosion_FA>();
		explosion.decal = decal;
		explosion.deathZone = deathZone;
		explosion.explosionSoundClip = new AudioClip("Explosion");
		for (int i = 0; i < 4; i++)
		{
			Transform fragment = Child(explosionPrefab.transform, "Fragment_" + i, new Vector3(i - 1.5f, 1, 0));
			fragment.gameObject.AddComponent<Rigidbody>();
			fragment.gameObject.AddComponent<Fragments_FA>();
		}

		// The AA guns' bullets, the enemy's; a hit on Land leaves a short-lived speck.
		GameObject bulletHit = Host.Prefab("AABulletHit_FA");
		bulletHit.AddComponent<Rigidbody>();
		bulletHit.AddComponent<Fragments_FA>();
		GameObject bullet = Host.Prefab("AABullet_FA");
		bullet.tag = "EnemyBullet";
		bullet.AddComponent<Rigidbody>();
		SphereCollider bulletCollider = bullet.AddComponent<SphereCollider>();
		bulletCollider.radius = 1f;
		bulletCollider.isTrigger = true;
		Bullet_FA b = bullet.AddComponent<Bullet_FA>();
		b.type_Bullet = 1;
		b.velocityBullet = 1500f;
		b.bulletHit = bulletHit;

		for (int i = 0; i < LandOurForces.Length; i++)
			GroundKit.LandUnit("LandUnit_OurForces_" + i, LandOurForces[i], Quaternion.identity, i, 0);
		for (int i = 0; i < LandEnemy.Length; i++)
			GroundKit.LandUnit("LandUnit_Enemy_" + i, LandEnemy[i], Quaternion.Euler(0, 180, 0), i, 1);
		Ctrl_LandUnit_FA aa = GroundKit.LandUnit("AAUnit_Enemy", AAEnemy, Quaternion.Euler(0, 90, 0), 2, 1);
		GroundKit.AAGuns(aa.transform, bullet);

		// A flare drifting down over the enemy's ground forces.
		GameObject flare = new GameObject("Flare_FA");
		flare.transform.position = AAEnemy + new Vector3(0, 1500, -400);
		flare.AddComponent<Rigidbody>();
		flare.AddComponent<Flare_FA>();
	}

	// ---- FlightLoop_FA ----

	public static readonly Vector3[] LoopPoints =
	{
		new Vector3(0f, 500f, 2500f),
		new Vector3(2500f, 650f, 4000f),
		new Vector3(4500f, 500f, 2000f),
		new Vector3(3000f, 400f, -1000f),
		new Vector3(500f, 450f, -1500f),
	};

	public static void FlightLoop()
	{
		MainView(new Vector3(0f, 560f, -300f));

		GameObject aircraft = new GameObject("GeneralFlight_FA");
		aircraft.transform.position = new Vector3(0f, 500f, 0f);
		GeneralFlight_FA flight = aircraft.AddComponent<GeneralFlight_FA>();
		flight.point_Left = Child(aircraft.transform, "point_Left", new Vector3(-5f, 0f, 0f));
		flight.point_Right = Child(aircraft.transform, "point_Right", new Vector3(5f, 0f, 0f));
		flight.point_Front = Child(aircraft.transform, "point_Front", new Vector3(0f, 0f, 5f));
		flight.point_Behind = Child(aircraft.transform, "point_Behind", new Vector3(0f, 0f, -5f));
		flight.point_Up = Child(aircraft.transform, "point_Up", new Vector3(0f, 5f, 0f));
		flight.point_Down = Child(aircraft.transform, "point_Down", new Vector3(0f, -5f, 0f));
		flight.point_FlightPoint1 = Child(null, "FlightPoint1", LoopPoints[0]);
		flight.point_FlightPoint2 = Child(null, "FlightPoint2", LoopPoints[1]);
		flight.point_FlightPoint3 = Child(null, "FlightPoint3", LoopPoints[2]);
		flight.point_FlightPoint4 = Child(null, "FlightPoint4", LoopPoints[3]);
		flight.point_FlightPoint5 = Child(null, "FlightPoint5", LoopPoints[4]);
		flight.signal_IsMain = 1;

		Transform view = GameObject.Find("MainView_FA").transform;
		SceneLoader.Report = () => "aircraft " + GroundKit.Fmt(aircraft.transform.position) + " view " + GroundKit.Fmt(view.position);
	}

	// Helpers of the ground side (the markers and the camera come from the aircraft side's file).
	static class GroundKit
	{
		// A land unit: a box on the ground with a kinematic body, so explosions and wreck zones
		// reach it. It is tagged Land, as the ground is: bombs, rockets and bullets end on it.
		internal static Ctrl_LandUnit_FA LandUnit(string name, Vector3 position, Quaternion rotation, int type, int isEnemy)
		{
			GameObject go = new GameObject(name);
			go.tag = "Land";
			go.transform.position = position;
			go.transform.rotation = rotation;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(10, 4, 12);
			box.center = new Vector3(0, 2, 0);
			go.AddComponent<Rigidbody>().isKinematic = true;
			Ctrl_LandUnit_FA unit = go.AddComponent<Ctrl_LandUnit_FA>();
			unit.unitType = type;
			unit.signal_IsEnemy = isEnemy;
			return unit;
		}

		// The AA mount: Radar_FA, a horizontal axis carrying a vertical one, its side and top
		// markers, and two guns with muzzle flashes, on a mast: a bullet ends on Land within 15 of
		// it, and the unit's own box is Land.
		internal static void AAGuns(Transform unit, GameObject bullet)
		{
			Radar_FA radar = Child(unit, "Radar", new Vector3(0, 20, 0)).gameObject.AddComponent<Radar_FA>();
			Transform axisH = Child(unit, "AxisH", new Vector3(0, 20, 0));
			axisH.gameObject.AddComponent<Rotator_FA>();
			Transform axisV = Child(axisH, "AxisV", new Vector3(0, 1, 0));
			axisV.gameObject.AddComponent<Rotator_FA>();
			radar.axisH = axisH.gameObject;
			radar.axisV = axisV.gameObject;
			radar.point_Left = Child(axisV, "point_Left", new Vector3(-3, 0, 0));
			radar.point_Right = Child(axisV, "point_Right", new Vector3(3, 0, 0));
			radar.point_Up = Child(axisV, "point_Up", new Vector3(0, 3, 0));
			radar.point_Down = Child(axisV, "point_Down", new Vector3(0, -3, 0));
			radar.point_GunL = Child(axisV, "GunL", new Vector3(-1.5f, 0, 7));
			radar.point_GunR = Child(axisV, "GunR", new Vector3(1.5f, 0, 7));
			Child(radar.point_GunL, "MuzzleFlash", Vector3.zero).gameObject.AddComponent<MuzzleFlash_FA>();
			Child(radar.point_GunR, "MuzzleFlash", Vector3.zero).gameObject.AddComponent<MuzzleFlash_FA>();
			radar.bullet = bullet;
		}

		internal static string Fmt(Vector3 v)
		{
			return "(" + v.x.ToString("F0") + ", " + v.y.ToString("F0") + ", " + v.z.ToString("F0") + ")";
		}
	}
}
