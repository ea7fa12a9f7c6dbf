// Scenes of the _LE game: the main menu with its intro flight, the fifteen missions (one builder
// taking the mission number) and the ending. Object names are the ones the scripts GameObject.Find.
using CnControls;
using UnityEngine;

/// <summary>
/// Each builder creates objects with Make under the names the scripts look up, then sets
/// SceneLoader.Report to a closure over the objects it just made; the closure is read each time the
/// state is printed.
/// </summary>
public static class Scenes_LE
{
	// ---------------------------------------------------------------- main menu

	public static void MainMenu()
	{
		new GameObject("MainDataManager_LE").AddComponent<MainDataManager_LE>();

		MainClientManager_LE client = new GameObject("MainClientManager_LE").AddComponent<MainClientManager_LE>();
		client.image_MainTitle = new Texture("MainTitle_LE");
		client.image_StartButton = new Texture("Start_LE");
		client.image_ContinueButton = new Texture("Continue_LE");
		client.image_Exit = new Texture("Exit_LE");
		client.image_SoundOn = new Texture("SoundOn_LE");
		client.image_SoundOff = new Texture("SoundOff_LE");
		client.soundOn = true;

		Bgm("MainBGM_LE", false);

		// The intro flight: a slow bomber the camera follows, an escort and one fast fighter.
		GameObject bomber = IntroPlane("IntroBomber_LE", new Vector3(0f, 120f, 0f), false);
		IntroPlane("IntroEscort_LE", new Vector3(-15f, 125f, -10f), false);
		IntroPlane("IntroFastFighter_LE", new Vector3(20f, 130f, -60f), true);

		// The camera starts 4 above and 30 behind the bomber at (0, 120, 0), and
		// IntroActionManager_LE is given the bomber's transform.
		GameObject cam = Make("Main Camera", new Vector3(0f, 124f, -30f), null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<IntroActionManager_LE>().point_MainBomber = bomber.transform;

		// Shows "-" while the static MainDataManager_LE.mainData is null.
		SceneLoader.Report = () => "saved mission " + (MainDataManager_LE.mainData != null ? MainDataManager_LE.mainData.currentMissionNum.ToString() : "-")
			+ ", sound " + (client.soundOn ? "on" : "off");
	}

	// ---------------------------------------------------------------- missions

	/// <summary>Builds Mission_NN_LE; mission 10 is the final one.</summary>
	public static void Mission(int number)
	{
		// A mission started directly gets the data manager the menu would have kept for it.
		if(MainDataManager_LE.mainData == null)
		{
			// Runs only when the static mainData is null, as when Mission_03_LE is loaded straight
			// from the command line; otherwise no second manager is made.
			new GameObject("MainDataManager_LE").AddComponent<MainDataManager_LE>();
		}

		// All of this mission's prefabs are built once here and shared: the aircraft, the turret,
		// the destroyer and the play manager take their bullets, explosions and reinforcements
		// from fx.
		Prefabs_LE fx = new Prefabs_LE();

		MissionPlayManager_LE play = new GameObject("MissionPlayManager_LE").AddComponent<MissionPlayManager_LE>();
		play.thisMissionNum = number;
		// Only mission 10 is marked final; every other number, 11 to 15 included, builds the same
		// scene with isFinalMission false.
		play.isFinalMission = number == 10;
		play.info_PlayerBullet = new Texture("Info_Bullet_LE");
		play.info_PlayerRocket = new Texture("Info_Rocket_LE");
		play.info_PlayerAltitude = new Texture("Info_Altitude_LE");
		play.ads_ChargingAmmo = new Texture("Ads_ChargingAmmo_LE");
		play.ads_ExtendingGun = new Texture("Ads_ExtendingGun_LE");
		play.ads_CallAAGun = new Texture("Ads_CallAAGun_LE");
		play.ads_Reinforcements = new Texture("Ads_Reinforcements_LE");
		play.unit_PlayerAAGun = fx.flak;
		play.unit_PlayerReinforcement = fx.reinforcement_Player;
		play.unit_EnemyReinforcement = fx.reinforcement_Enemy;

		MissionClientManager_LE client = new GameObject("MissionClientManager_LE").AddComponent<MissionClientManager_LE>();
		client.image_Menu = new Texture("Menu_LE");
		client.image_MainTitle = new Texture("MainTitle_LE");
		client.image_ReturnButton = new Texture("Return_LE");
		client.image_RestartButton = new Texture("Restart_LE");
		client.image_HomeButton = new Texture("Home_LE");
		client.image_ExitButton = new Texture("ExitMission_LE");
		client.image_ConfirmButton = new Texture("Confirm_LE");
		client.image_Victory = new Texture("Victory_LE");
		client.image_Defeat = new Texture("Defeat_LE");
		client.button_DeviceControl = new Texture("DeviceControl_LE");
		client.button_JoystickControl = new Texture("JoystickControl_LE");

		new GameObject("CombatManager_LE").AddComponent<CombatManager_LE>();
		new GameObject("UnityAds_LE").AddComponent<UnityAds_LE>();
		new GameObject("MissionIntro_LE").AddComponent<MissionIntro_LE>();

		// The view starts 0.2 above and 0.75 behind the player aircraft at (0, 150, -200).
		GameObject view = Make("MissionView_LE", new Vector3(0f, 150.2f, -200.75f), null);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		view.AddComponent<Ctrl_MissionView_LE>();

		Make("point_Center", new Vector3(0f, 150f, 100f), null);
		// These are empty markers that the scripts find by name; the reinforcement point is 200
		// behind and 10 above the player's start.
		Make("point_PlayerReinforcement", new Vector3(0f, 160f, -400f), null);

		// Player side: the player, two fighters and a bomber with a gun turret; the bomber and the
		// second fighter hold the player's mission points.
		Transform player = Aircraft("PlayerAircraft_LE", new Vector3(0f, 150f, -200f), Quaternion.identity, fx, false, true, false, false, 1).transform;
		// The five trailing arguments are isEnemy, isPlayer, isMissionPoint, isBomber and level,
		// so Spitfire_01 is a plain level-1 escort, while Spitfire_02 also holds mission points.
		Aircraft("Spitfire_01_LE", new Vector3(-40f, 150f, -220f), Quaternion.identity, fx, false, false, false, false, 1);
		Aircraft("Spitfire_02_LE", new Vector3(40f, 150f, -220f), Quaternion.identity, fx, false, false, true, false, 1);
		GameObject bomber = Aircraft("Blenheim_01_LE", new Vector3(0f, 140f, -260f), Quaternion.identity, fx, false, false, true, true, 0);
		// The turret sits on the bomber at local (0, 0.6, -0.8), 1.0 from its centre and so inside
		// the bomber's 1.5 trigger sphere; it is given both sides' bullets.
		Ctrl_InstalledGun_LE gun = Make("Turret_LE", new Vector3(0f, 0.6f, -0.8f), bomber.transform).AddComponent<Ctrl_InstalledGun_LE>();
		gun.bullet_Player = fx.bullet_Player;
		gun.bullet_Enemy = fx.bullet_Enemy;

		// Enemy side: four fighters, two of them holding the enemy's mission points.
		Quaternion towardPlayer = Quaternion.Euler(0f, 180f, 0f);
		// Bf109_01 and _02 hold the enemy's mission points, and Bf109_04 is the only enemy at
		// level 0.
		Aircraft("Bf109_01_LE", new Vector3(-40f, 160f, 400f), towardPlayer, fx, true, false, true, false, 1);
		Aircraft("Bf109_02_LE", new Vector3(0f, 165f, 420f), towardPlayer, fx, true, false, true, false, 1);
		Aircraft("Bf109_03_LE", new Vector3(40f, 160f, 400f), towardPlayer, fx, true, false, false, false, 1);
		Aircraft("Bf109_04_LE", new Vector3(80f, 170f, 440f), towardPlayer, fx, true, false, false, false, 0);

		// A destroyer on the sea firing at enemy planes, and an enemy tank on the coast.
		GameObject ship = Make("Destroyer_LE", new Vector3(120f, 0f, -150f), null);
		// The ship is tagged Player like the friendly planes; its 20-long box lies along local z,
		// the ship's forward axis.
		ship.tag = "Player";
		Box(ship, new Vector3(4f, 3f, 20f));
		ship.AddComponent<Ctrl_Ship_LE>().bullet = fx.bullet_Player;

		GameObject land = Make("Land", new Vector3(0f, 0f, 650f), null);
		land.tag = "Land";
		// The land box spans x -400 to 400, z 500 to 800 and y -5 to 5; the tank at z 600 has its
		// 2-high box from y 5.5 to 7.5, just above the land's top face.
		Box(land, new Vector3(800f, 10f, 300f));

		GameObject tank = Make("Tank_LE", new Vector3(30f, 6.5f, 600f), null);
		tank.tag = "Enemy";
		Box(tank, new Vector3(3f, 2f, 5f));
		tank.AddComponent<Ctrl_Tank_LE>();

		// Touch controls: a joystick and four buttons (fire, rocket, turn left, turn right).
		GameObject controls = Make("Controls_LE", Vector3.zero, null);
		// ControlOnOff_LE holds the joystick and the four buttons, all of them children of
		// Controls_LE.
		ControlOnOff_LE onOff = controls.AddComponent<ControlOnOff_LE>();
		onOff.joystick = Make("Joystick_LE", Vector3.zero, controls.transform);
		onOff.joystick.AddComponent<SimpleJoystick>();
		// The flags after the parent are isRocket, isControl, turnLeft and turnRight: Fire sets
		// none, Rocket sets only isRocket, and each turn button sets isControl plus its direction.
		onOff.fireButton = TouchButton("Button_Fire_LE", "Fire", controls.transform, false, false, false, false);
		onOff.rocketButton = TouchButton("Button_Rocket_LE", "Rocket", controls.transform, true, false, false, false);
		onOff.turnLeftButton = TouchButton("Button_TurnLeft_LE", "TurnLeft", controls.transform, false, true, true, false);
		onOff.turnRightButton = TouchButton("Button_TurnRight_LE", "TurnRight", controls.transform, false, true, false, true);

		Bgm("MissionBGM_LE", true);

		// The manager is found once here, so the report closure reads its isLive arrays without a
		// lookup on each printout.
		CombatManager_LE combat = GameObject.Find("CombatManager_LE").GetComponent<CombatManager_LE>();
		SceneLoader.Report = () => "mission " + play.thisMissionNum + " points player " + play.missionPoints_Player
			+ " enemy " + play.missionPoints_Enemy + ", status " + play.missionStatus + ", bullets " + play.num_Bullets
			+ ", rockets " + play.num_Rockets + ", live planes player " + Count(combat.isLive_Player) + " enemy " + Count(combat.isLive_Enemy)
			+ ", player facing " + player.forward + " up " + player.up;
	}

	/// <summary>
	/// Counts the true entries; an empty array gives 0.
	/// </summary>
	static int Count(bool[] flags)
	{
		int n = 0;
		foreach(bool f in flags) if(f) n++;
		return n;
	}

	// ---------------------------------------------------------------- ending

	public static void Ending()
	{
		new GameObject("EndingManager_LE").AddComponent<EndingManager_LE>();

		// The view starts 10 to the right of, 2 above and 20 behind the plane at (0, 100, 0).
		GameObject plane = IntroPlane("EndingAircraft_LE", new Vector3(0f, 100f, 0f), false);

		GameObject cam = Make("EndingView_LE", new Vector3(10f, 102f, -20f), null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<EndingView_LE>().point_Aircraft = plane.transform;

		SceneLoader.Report = () => "plane at " + plane.transform.position + ", view at " + cam.transform.position
			+ " facing " + cam.transform.forward;
	}

	// ---------------------------------------------------------------- parts

	/// <summary>The effects and units the scene's scripts instantiate.</summary>
	sealed class Prefabs_LE
	{
		/// <summary>
		/// The constructor fills these in dependency order: fire before the land explosion that
		/// holds it, the land explosion before the rocket, and everything before the two
		/// reinforcements, whose Fill copies bullets and explosions out of this object; built any
		/// earlier, their fields would be null.
		/// </summary>
		public GameObject bullet_Player, bullet_Enemy, rocket, fire, landExplosion, airExplosion, waterExplosion, flak,
			passEffect_Fighter, passEffect_Bomber, reinforcement_Player, reinforcement_Enemy;

		public Prefabs_LE()
		{
			bullet_Player = Bullet("PlayerBullet_LE", "PlayerBullet", false);
			bullet_Enemy = Bullet("EnemyBullet_LE", "EnemyBullet", true);

			fire = Host.Prefab("Fire_LE");
			// Fire gets a destroy time of 20, against a destroyingTime of 3 for both explosions
			// and 2 for the air explosion's debris.
			fire.AddComponent<DestroyByTime_LE>().time_Destroy = 20f;

			landExplosion = Host.Prefab("LandExplosion_LE");
			Explosion_LE land = landExplosion.AddComponent<Explosion_LE>();
			land.isLandExplosion = true;
			land.fire = fire;
			land.destroyingTime = 3f;
			land.clip_Explosion = new AudioClip("LandExplosion_LE");

			airExplosion = Host.Prefab("AirExplosion_LE");
			Explosion_LE air = airExplosion.AddComponent<Explosion_LE>();
			air.destroyingTime = 3f;
			air.clip_Explosion = new AudioClip("AirExplosion_LE");
			Make("Debris_LE", Vector3.zero, airExplosion.transform).AddComponent<DestroyByTime_LE>().time_Destroy = 2f;

			// The splash: WaterExplosion_NE needs its AudioSource and a label to sink.
			waterExplosion = Host.Prefab("WaterExplosion_LE");
			waterExplosion.AddComponent<AudioSource>();
			WaterExplosion_NE water = waterExplosion.AddComponent<WaterExplosion_NE>();
			water.clip_Explosion = new AudioClip("WaterExplosion_LE");
			water.font = Make("WaterLabel_LE", new Vector3(0f, 6f, 0f), waterExplosion.transform).transform;

			rocket = Host.Prefab("Rocket_LE");
			// The rocket shares the PlayerBullet tag and the 0.3 trigger radius of the player's
			// bullet.
			rocket.tag = "PlayerBullet";
			Rocket_LE r = rocket.AddComponent<Rocket_LE>();
			r.landExplosion = landExplosion;
			r.clip_Sound = new AudioClip("Rocket_LE");
			Trigger(rocket, 0.3f);

			// The AA strike unit: a flak burst that downs the enemy planes it catches.
			flak = Host.Prefab("FlakExplosion_LE");
			flak.tag = "PlayerBullet";
			flak.AddComponent<FlakExplosion_LE>();
			// A radius of 3, ten times a bullet's 0.3, is the reach of the flak burst.
			Trigger(flak, 3f);

			passEffect_Fighter = Host.Prefab("PassEffect_Fighter_LE");
			passEffect_Fighter.AddComponent<PassEffect_LE>().clip_PassEffect = new AudioClip("PassFighter_LE");
			passEffect_Bomber = Host.Prefab("PassEffect_Bomber_LE");
			passEffect_Bomber.AddComponent<PassEffect_LE>().clip_PassEffect = new AudioClip("PassBomber_LE");

			reinforcement_Player = Host.Prefab("Reinforcement_Player_LE");
			// The reinforcement prefabs are whole level-1 planes, a friendly "Hurricane" and an
			// enemy "Bf110", built the same way as the scene's aircraft.
			Fill(reinforcement_Player, "Hurricane", this, false, false, false, false, 1);
			reinforcement_Enemy = Host.Prefab("Reinforcement_Enemy_LE");
			Fill(reinforcement_Enemy, "Bf110", this, true, false, false, false, 1);
		}

		/// <summary>
		/// Both the tag and isEnemy on Bullet_LE mark the side; each bullet gets a 0.3 trigger with
		/// a kinematic body.
		/// </summary>
		static GameObject Bullet(string name, string tag, bool isEnemy)
		{
			GameObject b = Host.Prefab(name);
			b.tag = tag;
			b.AddComponent<Bullet_LE>().isEnemy = isEnemy;
			Trigger(b, 0.3f);
			return b;
		}
	}

	static GameObject Aircraft(string name, Vector3 pos, Quaternion rot, Prefabs_LE fx, bool isEnemy, bool isPlayer,
		bool isMissionPoint, bool isBomber, int level)
	{
		GameObject go = Make(name, pos, null);
		go.transform.rotation = rot;
		// The label drops "_LE" wherever it occurs: "Bf109_01_LE" becomes "Bf109_01", which
		// AircraftInfo_LE gets as str_Name.
		Fill(go, name.Replace("_LE", ""), fx, isEnemy, isPlayer, isMissionPoint, isBomber, level);
		return go;
	}

	/// <summary>Puts a plane's parts on go: body collider, points, guns, flashes, smoke, propeller.</summary>
	static void Fill(GameObject go, string label, Prefabs_LE fx, bool isEnemy, bool isPlayer, bool isMissionPoint,
		bool isBomber, int level)
	{
		Transform t = go.transform;
		go.tag = isEnemy ? "Enemy" : "Player";
		// Bombers get a 1.5 trigger sphere and other planes get 1; the markers below all sit
		// within one unit of the centre.
		Trigger(go, isBomber ? 1.5f : 1f);

		Ctrl_Aircraft_LE a = go.AddComponent<Ctrl_Aircraft_LE>();
		a.isLive = true;
		a.isEnemy = isEnemy;
		a.isPlayerControl = isPlayer;
		a.isMissionPoint = isMissionPoint;
		a.isBomber = isBomber;
		a.aircraftLevel = level;
		a.point_Left = Point("point_Left", new Vector3(-1f, 0f, 0f), t);
		a.point_Right = Point("point_Right", new Vector3(1f, 0f, 0f), t);
		a.point_Up = Point("point_Up", new Vector3(0f, 0.5f, 0f), t);
		a.point_Down = Point("point_Down", new Vector3(0f, -0.5f, 0f), t);
		a.point_Front = Point("point_Front", new Vector3(0f, 0f, 1f), t);
		a.point_Behind = Point("point_Behind", new Vector3(0f, 0f, -1f), t);
		a.point_GunL = Point("point_GunL", new Vector3(-0.4f, 0f, 0.6f), t);
		a.point_GunR = Point("point_GunR", new Vector3(0.4f, 0f, 0.6f), t);
		a.point_AileronL = Point("point_AileronL", new Vector3(-0.8f, 0f, -0.1f), t);
		a.point_AileronR = Point("point_AileronR", new Vector3(0.8f, 0f, -0.1f), t);
		a.point_Elevator = Point("point_Elevator", new Vector3(0f, 0f, -0.9f), t);
		a.point_Rudder = Point("point_Rudder", new Vector3(0f, 0.3f, -0.9f), t);
		a.smoke = Make("Smoke", new Vector3(0f, 0f, -0.5f), t);
		a.landExplosion = fx.landExplosion;
		a.waterExplosion = fx.waterExplosion;
		a.airExplosion = fx.airExplosion;
		a.passEffect_Fighter = fx.passEffect_Fighter;
		a.passEffect_Bomber = fx.passEffect_Bomber;
		a.bullet = isEnemy ? fx.bullet_Enemy : fx.bullet_Player;
		a.clip_GunfireSound = new AudioClip("Gunfire_LE");
		a.clip_EngineSound = new AudioClip("Engine_LE");

		// Only the player's plane gets a rocket, extended gun points, barrels and muzzle flashes;
		// on the other planes these fields are not set here.
		if(isPlayer)
		{
			a.rocket = fx.rocket;
			// The extended gun points sit 0.2 further out and 0.1 further forward than point_GunL
			// and point_GunR (±0.6 against ±0.4, z 0.7 against 0.6).
			a.point_GunLExtended = Point("point_GunLExtended", new Vector3(-0.6f, 0f, 0.7f), t);
			a.point_GunRExtended = Point("point_GunRExtended", new Vector3(0.6f, 0f, 0.7f), t);
			a.flashL = Flash("Flash_L", a.point_GunL);
			a.flashR = Flash("Flash_R", a.point_GunR);
			a.flashLExtended = Flash("Flash_LExtended", a.point_GunLExtended);
			a.flashRExtended = Flash("Flash_RExtended", a.point_GunRExtended);
			a.gunBarrelLExtended = Make("GunBarrel_LExtended", new Vector3(-0.6f, 0f, 0.5f), t);
			a.gunBarrelRExtended = Make("GunBarrel_RExtended", new Vector3(0.6f, 0f, 0.5f), t);
		}

		// The propeller sits at z 1.1, just ahead of point_Front at 1.
		Make("Propeller", new Vector3(0f, 0f, 1.1f), t).AddComponent<Propeller_LE>().Speed = 1800;

		AircraftInfo_LE info = go.AddComponent<AircraftInfo_LE>();
		info.isPlayer = isPlayer;
		info.isEnemy = isEnemy;
		info.str_Name = label;
		info.image_TI = new Texture("TI_LE");
		// Only the edge marker texture differs by side; every plane shares the other textures.
		info.image_EdgeTI = new Texture(isEnemy ? "EdgeTI_Enemy_LE" : "EdgeTI_Player_LE");
		info.image_PlayerAim = new Texture("PlayerAim_LE");
		info.image_PlayerAutoAim = new Texture("PlayerAutoAim_LE");
		info.image_TiltBase = new Texture("TiltBase_LE");
		info.image_TiltPoint = new Texture("TiltPoint_LE");
	}

	static GameObject TouchButton(string name, string buttonName, Transform parent, bool isRocket, bool isControl,
		bool turnLeft, bool turnRight)
	{
		GameObject go = Make(name, Vector3.zero, parent);
		SimpleButton b = go.AddComponent<SimpleButton>();
		b.ButtonName = buttonName;
		b.isRocketButton = isRocket;
		b.isControlButton = isControl;
		b.isTurnLeftButton = turnLeft;
		b.isTurnRightButton = turnRight;
		return go;
	}

	static GameObject IntroPlane(string name, Vector3 pos, bool fast)
	{
		GameObject go = Make(name, pos, null);
		// Intro planes have no collider and no tag, only IntroAircraft_LE and a propeller with
		// Speed 1800.
		go.AddComponent<IntroAircraft_LE>().fast = fast;
		Make("Propeller", new Vector3(0f, 0f, 1.1f), go.transform).AddComponent<Propeller_LE>().Speed = 1800;
		return go;
	}

	static void Bgm(string name, bool exceptClient)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		MainBGM_LE bgm = go.AddComponent<MainBGM_LE>();
		bgm.exceptClient = exceptClient;
		bgm.soundLoop = true;
		bgm.volume = 0.3f;
		// The clip takes the object's name, so the menu's clip is "MainBGM_LE" and the mission's
		// is "MissionBGM_LE".
		bgm.clip_BGM = new AudioClip(name);
	}

	static GameObject Flash(string name, Transform gunPoint)
	{
		// The flash is a child of the gun point, 0.1 ahead of it, so it moves and turns with that
		// point.
		GameObject go = Make(name, new Vector3(0f, 0f, 0.1f), gunPoint);
		go.AddComponent<MuzzleFlash_LE>();
		return go;
	}

	static Transform Point(string name, Vector3 local, Transform parent)
	{
		return Make(name, local, parent).transform;
	}

	static GameObject Make(string name, Vector3 local, Transform parent)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			// Passing false keeps the local values as given; with no parent, the local position is
			// the world position.
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = local;
		return go;
	}

	static void Trigger(GameObject go, float radius)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = true;
		// Each trigger object also gets a kinematic Rigidbody: Unity sends trigger events only
		// when at least one side has a Rigidbody, and a kinematic body is not moved by physics,
		// which leaves its motion to the scripts.
		go.AddComponent<Rigidbody>().isKinematic = true;
	}

	static void Box(GameObject go, Vector3 size)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		// These boxes are triggers without a Rigidbody, so contacts with them are reported through
		// the kinematic bodies of the aircraft and bullets that reach them.
		c.isTrigger = true;
	}
}
