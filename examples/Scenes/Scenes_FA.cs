// The wing-commander air war (_FA): scene builders.
using System.Linq;
using UnityEngine;

public static partial class Scenes_FA
{
	// Our airfield runs north from the origin; the enemy's runs south from z 8000. The enemy
	// formation starts in the air over its return point, 5000 north of our airfield.
	public static readonly Vector3[] PathOurForces = { new Vector3(0, 10, 0), new Vector3(0, 10, 250), new Vector3(0, 40, 600), new Vector3(0, 120, 1000) };
	public static readonly Vector3[] PathEnemy = { new Vector3(0, 10, 8000), new Vector3(0, 10, 7750), new Vector3(0, 40, 7400), new Vector3(0, 120, 7000) };
	public static readonly Vector3 ReturnOurForces = new Vector3(0, 600, 3000);
	public static readonly Vector3 ReturnEnemy = new Vector3(0, 700, 5000);

	// Fires the ground forces' part of the scene (land units, the AA unit, the full explosion).
	static partial void AddGroundForces(GameObject land, GameObject wingCommander, GameObject explosionPrefab);

	public static void WingCommander()
	{
		MainView(new Vector3(0, 50, -100));

		GameObject land = new GameObject("Land");
		land.tag = "Land";
		BoxCollider ground = land.AddComponent<BoxCollider>();
		ground.size = new Vector3(40000, 20, 40000);
		ground.center = new Vector3(0, -10, 0);

		Texture green = new Texture("TargetGreen"), red = new Texture("TargetRed"), flag = new Texture("FlightPathFlag");

		GameObject explosion = Host.Prefab("Explosion_FA");
		explosion.AddComponent<Explosion_FA>().typeExplosion = 0;
		Sphere(explosion, 40f, true);

		GameObject bulletHit = Host.Prefab("BulletHit_FA");
		bulletHit.AddComponent<DestroyByTime>();
		// Each side's guns fire their own bullet, told apart by tag: a bullet hurts only the other side.
		GameObject bullet = Bullet("Bullet_FA", "OurForcesBullet", bulletHit);
		GameObject enemyBullet = Bullet("EnemyBullet_FA", "EnemyBullet", bulletHit);

		GameObject bomb = Host.Prefab("Bomb_FA");
		bomb.AddComponent<Rigidbody>();
		Sphere(bomb, 5f, true);
		Bomb_FA bo = bomb.AddComponent<Bomb_FA>();
		bo.type_Bomb = 1; bo.image_TargetGreen = green; bo.image_TargetRed = red; bo.explosion = explosion;

		GameObject rocket = Host.Prefab("Rocket_FA");
		rocket.AddComponent<Rigidbody>();
		Sphere(rocket, 5f, false);
		Rocket_FA ro = rocket.AddComponent<Rocket_FA>();
		ro.image_TargetGreen = green; ro.image_TargetRed = red; ro.explosion = explosion; ro.airExplosion = explosion;

		GameObject flightPath = Host.Prefab("FlightPath_FA");
		FlightPath_FA fp = flightPath.AddComponent<FlightPath_FA>();
		fp.type_FlightPath = 1; fp.image_FlightPathFlag = flag;

		Transform[] pathO = Path("OurForces", PathOurForces), pathE = Path("Enemy", PathEnemy);
		Transform returnO = Marker("ReturnPoint_OurForces", ReturnOurForces, 0, flag);
		Transform returnE = Marker("ReturnPoint_Enemy", ReturnEnemy, -1, flag);

		GameObject[] weapons = { bullet, bomb, rocket, explosion, enemyBullet };
		Texture[] marks = { green, red };
		// Ours wait on the airfield: two fighters, a bomber and a ground-attack jet.
		int[] typesO = { 0, 0, 1, 2 };
		for (int i = 0; i < 4; i++)
			Aircraft("OurForces_" + i, typesO[i], 0, new Vector3(-90 + 60 * i, 10, -30), Quaternion.identity, pathO, returnO, weapons, marks);
		// The enemy flies: two fighters (formation 1) and two ground-attack jets (formation 51).
		int[] typesE = { 0, 0, 2, 2 };
		for (int i = 0; i < 4; i++)
			Aircraft("Enemy_" + i, typesE[i], 1, ReturnEnemy + new Vector3(-150 + 100 * i, 0, 200 + 50 * i), Quaternion.Euler(0, 180, 0), pathE, returnE, weapons, marks);

		GameObject wingCommander = new GameObject("WingCommander_FA");
		wingCommander.AddComponent<Ctrl_WingCommander_FA>().flightPath = flightPath;

		AddGroundForces(land, wingCommander, explosion);
		SceneLoader.Report = () => string.Join(", ", Host.Objects().Select(o => o.GetComponent<Ctrl_Aircraft_FA>()).Where(a => a != null)
			.Select(a => a.name + " status " + a.statusFlight + " order " + a.flightOrder + (a.signal_TakingOff == 1 || a.signal_Landing == 1 ? " TL " + a.destination_TL : "") + " y " + a.transform.position.y.ToString("F0")));
	}

	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// An empty child at a local position under parent (world position when parent is null).
	static Transform Child(Transform parent, string name, Vector3 local)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = local;
		return go.transform;
	}

	// The main camera, named as the _FA scripts find it, with its view controller.
	static GameObject MainView(Vector3 position)
	{
		GameObject view = new GameObject("MainView_FA");
		view.tag = "MainCamera";
		view.transform.position = position;
		view.AddComponent<Camera>();
		view.AddComponent<Ctrl_MainView_FA>();
		return view;
	}

	static Transform[] Path(string side, Vector3[] points)
	{
		Transform[] path = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			path[i] = new GameObject("TLPath_" + side + "_" + i).transform;
			path[i].position = points[i];
		}
		return path;
	}

	static Transform Marker(string name, Vector3 position, int type, Texture flag)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		FlightPath_FA f = go.AddComponent<FlightPath_FA>();
		f.type_FlightPath = type;
		f.image_FlightPathFlag = flag;
		return go.transform;
	}

	static GameObject Bullet(string name, string tag, GameObject bulletHit)
	{
		GameObject bullet = Host.Prefab(name);
		bullet.tag = tag;
		bullet.AddComponent<Rigidbody>();
		// A bullet gains 26 a step on an aircraft it chases: radius 6 with the aircraft's 8 spans
		// that, so it cannot skip over the aircraft between two steps.
		Sphere(bullet, 6f, true);
		Bullet_FA b = bullet.AddComponent<Bullet_FA>();
		b.velocityBullet = 1500f;
		b.bulletHit = bulletHit;
		return bullet;
	}

	// One aircraft with its parts: point markers, a body that tilts on the runway with the wheels,
	// control surfaces, gear, engine trail, propeller or rotor, and a gun at the nose outside the
	// aircraft's own collider.
	static GameObject Aircraft(string name, int type, int isEnemy, Vector3 position, Quaternion rotation,
		Transform[] path, Transform returnPoint, GameObject[] weapons, Texture[] marks)
	{
		GameObject go = new GameObject(name);
		go.tag = isEnemy == 0 ? "OurForces" : "Enemy";
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.AddComponent<Rigidbody>();
		Sphere(go, 8f, true);
		Ctrl_Aircraft_FA a = go.AddComponent<Ctrl_Aircraft_FA>();
		a.type_Aircraft = type;
		a.signal_IsEnemy = isEnemy;
		a.signal_InAirport = isEnemy == 0 ? 1 : 0;
		Transform t = go.transform;
		a.point_Left = Child(t, "point_Left", new Vector3(-10, 0, 0));
		a.point_Right = Child(t, "point_Right", new Vector3(10, 0, 0));
		a.point_Up = Child(t, "point_Up", new Vector3(0, 5, 0));
		a.point_Down = Child(t, "point_Down", new Vector3(0, -5, 0));
		a.point_Weapon = Child(t, "point_Weapon", new Vector3(0, -14, 0));
		a.point_TLPath = path;
		a.point_ReturnPoint = returnPoint;
		a.bomb = weapons[1];
		a.rocket = weapons[2];
		a.explosion = weapons[3];
		a.image_TargetGreen = marks[0];
		a.image_TargetRed = marks[1];

		Transform body = Child(t, "Body", Vector3.zero);
		body.gameObject.AddComponent<Ctrl_TLBody_FA>();
		a.point_RightWingWheel = Child(body, "point_RightWingWheel", new Vector3(5, -3, 1));
		a.point_TailWheel = Child(body, "point_TailWheel", new Vector3(0, -2.5f, -8));
		int[] surfaces = { -1, 1, -2, 2, -3, 3, 4 };
		foreach (int s in surfaces)
			Child(body, "Surface_" + s, Vector3.zero).gameObject.AddComponent<AircraftControl_FA>().init_Controller = s;
		for (int side = -1; side <= 1; side += 2)
		{
			LandingGear_FA leg = Child(body, "Gear_" + side, new Vector3(3 * side, -2, 1)).gameObject.AddComponent<LandingGear_FA>();
			leg.position = side;
			leg.init_Status = isEnemy == 0 ? -1 : 1;
		}
		Child(body, "TailWheel", new Vector3(0, -2, -8)).gameObject.AddComponent<LandingGear_FA>().isTailWheel = 1;
		Child(body, "EngineTrail", new Vector3(0, 0, -9)).gameObject.AddComponent<EngineTrail_FA>();
		Propeller_FA prop = Child(body, "Propeller", type == 3 ? new Vector3(0, 4, 0) : new Vector3(0, 0, 9)).gameObject.AddComponent<Propeller_FA>();
		prop.type_Propeller = type == 3 ? 3 : 0;
		prop.angularVelocity = 1800;
		Child(t, "Gun", new Vector3(0, 0, 15)).gameObject.AddComponent<OnBoardGun_FA>().bullet = weapons[isEnemy == 0 ? 0 : 4];
		return go;
	}
}
