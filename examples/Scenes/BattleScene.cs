using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 'Battle' scene (the scripts with no suffix): three friendly and three enemy planes and two
/// tanks a side fight on their own over a flat Land; ViewManager's buttons pick which friendly
/// unit (slot ID) the camera follows.
/// Friendly units are tagged "Player", enemy ones "Enemy". The planes' bullets (Bullet_FA, which
/// outruns the planes) fly 5 s, stop on entering an "Enemy" unit and pass through "Player" ones; the
/// tank shell (Bullet_LE, neutral, as fast as a plane but far faster than a tank) stops 0.1 s after
/// entering any unit. Aircraft and Tank read the bullets' tags (own-side bullets cost nothing).
/// </summary>
public static class BattleScene
{
    public static readonly Vector3[] PlayerPlanes = { new Vector3(-100f, 300f, -600f), new Vector3(0f, 300f, -600f), new Vector3(100f, 300f, -600f) };
    public static readonly Vector3[] EnemyPlanes = { new Vector3(-100f, 300f, 600f), new Vector3(0f, 300f, 600f), new Vector3(100f, 300f, 600f) };
    // Tank.Awake adds up to ±100 on x and z to these.
    public static readonly Vector3[] PlayerTanks = { new Vector3(-60f, 0f, -200f), new Vector3(60f, 0f, -200f) };
    public static readonly Vector3[] EnemyTanks = { new Vector3(-60f, 0f, 200f), new Vector3(60f, 0f, 200f) };

    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 400f, -1100f);

        new GameObject("CombatManager").AddComponent<CombatManager>();

        ViewManager view = new GameObject("ViewManager").AddComponent<ViewManager>();
        view.button_Previous = new Texture("button_Previous");
        view.button_Next = new Texture("button_Next");
        view.button_Exit = new Texture("button_Exit");
        view.viewID_selected = 1;

        new GameObject("Title").AddComponent<Title>().title = new Texture("title");

        // Top face at y = 0.
        GameObject land = new GameObject("Land");
        land.tag = "Land";
        land.transform.position = new Vector3(0f, -5f, 0f);
        land.AddComponent<BoxCollider>().size = new Vector3(6000f, 10f, 6000f);

        // A plane's bullet that comes within 15 of Land leaves a hit mark there, which stays 150 s.
        GameObject bulletHit = Host.Prefab("BulletHit");
        bulletHit.AddComponent<DestroyByTime>();
        GameObject playerBullet = Bullet("PlayerBullet", "PlayerBullet", 1f);
        GameObject enemyBullet = Bullet("EnemyBullet", "EnemyBullet", 1f);
        foreach (GameObject b in new[] { playerBullet, enemyBullet })
        {
            // Five times the planes' 120 units/s.
            Bullet_FA f = b.AddComponent<Bullet_FA>();
            f.velocityBullet = 600f;
            f.bulletHit = bulletHit;
        }
        GameObject tankShell = Bullet("TankShell", "TankBullet", 0.5f);
        tankShell.AddComponent<Bullet_LE>().isNeutral = true;
        tankShell.AddComponent<ShellCount>();
        ShellCount.fired = 0;

        for (int i = 0; i < PlayerPlanes.Length; i++)
        { Plane("PlayerAircraft" + (i + 1), false, PlayerPlanes[i], Quaternion.identity, playerBullet); }
        for (int i = 0; i < EnemyPlanes.Length; i++)
        { Plane("EnemyAircraft" + (i + 1), true, EnemyPlanes[i], Quaternion.Euler(0f, 180f, 0f), enemyBullet); }
        for (int i = 0; i < PlayerTanks.Length; i++)
        { Tank("PlayerTank" + (i + 1), false, PlayerTanks[i], Quaternion.identity, tankShell); }
        for (int i = 0; i < EnemyTanks.Length; i++)
        { Tank("EnemyTank" + (i + 1), true, EnemyTanks[i], Quaternion.Euler(0f, 180f, 0f), tankShell); }

        SceneLoader.Report = Report;
    }

    // For the printout: counts the shells fired, as one flies 3.5 s at most and is rarely in flight
    // when the state is printed.
    private class ShellCount : MonoBehaviour
    {
        public static int fired;
        private void Awake() { fired++; }
    }

    // For the printout: each unit's state and place, the bullets in flight, the shells fired, the
    // followed slot.
    private static string Report()
    {
        List<string> units = new List<string>();
        int bullets = 0, shells = 0;
        foreach (GameObject go in Host.Objects())
        {
            Aircraft a = go.GetComponent<Aircraft>();
            Tank k = go.GetComponent<Tank>();
            if (a != null) { units.Add(go.name + (a.isLive ? " " : " down ") + Place(go.transform.position)); }
            if (k != null) { units.Add(go.name + (k.isLive ? " " : " dead ") + Place(go.transform.position)); }
            if (go.CompareTag("PlayerBullet") || go.CompareTag("EnemyBullet")) { bullets++; }
            if (go.CompareTag("TankBullet")) { shells++; }
        }
        ViewManager view = GameObject.Find("ViewManager").GetComponent<ViewManager>();
        return string.Join(", ", units) + "; bullets " + bullets + ", shells " + shells + " (" + ShellCount.fired + " fired); camera follows slot " + view.viewID_selected;
    }

    private static string Place(Vector3 p)
    {
        return "(" + p.x.ToString("F0") + "," + p.y.ToString("F0") + "," + p.z.ToString("F0") + ")";
    }

    private static GameObject Bullet(string name, string tag, float radius)
    {
        GameObject b = Host.Prefab(name);
        b.tag = tag;
        SphereCollider c = b.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        b.AddComponent<Rigidbody>();
        return b;
    }

    private static Transform Point(string name, Transform parent, Vector3 local)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent);
        t.localPosition = local;
        t.localRotation = Quaternion.identity;
        return t;
    }

    private static Aircraft Plane(string name, bool isEnemy, Vector3 pos, Quaternion rot, GameObject bullet)
    {
        GameObject go = new GameObject(name);
        go.tag = isEnemy ? "Enemy" : "Player";
        go.transform.position = pos;
        go.transform.rotation = rot;
        BoxCollider body = go.AddComponent<BoxCollider>();
        body.size = new Vector3(10f, 2f, 8f);
        body.isTrigger = true;

        Aircraft a = go.AddComponent<Aircraft>();
        a.isLive = true;
        a.isEnemy = isEnemy;
        a.bullet = bullet;
        Transform t = go.transform;
        a.point_Left = Point("point_Left", t, new Vector3(-5f, 0f, 0f));
        a.point_Right = Point("point_Right", t, new Vector3(5f, 0f, 0f));
        a.point_Up = Point("point_Up", t, new Vector3(0f, 2f, 0f));
        a.point_Down = Point("point_Down", t, new Vector3(0f, -2f, 0f));
        a.point_Front = Point("point_Front", t, new Vector3(0f, 0f, 4f));
        a.point_Behind = Point("point_Behind", t, new Vector3(0f, 0f, -4f));
        a.point_GunL = Point("point_GunL", t, new Vector3(-2f, 0f, 3f));
        a.point_GunR = Point("point_GunR", t, new Vector3(2f, 0f, 3f));
        Point("Propeller", t, new Vector3(0f, 0f, 4.5f)).gameObject.AddComponent<Propeller>();
        return a;
    }

    private static Tank Tank(string name, bool isEnemy, Vector3 pos, Quaternion rot, GameObject shell)
    {
        GameObject go = new GameObject(name);
        go.tag = isEnemy ? "Enemy" : "Player";
        go.transform.position = pos;
        go.transform.rotation = rot;
        // The hull box reaches 1.5 to the sides and 2.5 ahead: the muzzle, 5 from the turret axis,
        // is outside it whichever way the turret points, so a tank never shells itself.
        BoxCollider hull = go.AddComponent<BoxCollider>();
        hull.size = new Vector3(3f, 2f, 5f);
        hull.center = new Vector3(0f, 1f, 0f);
        hull.isTrigger = true;

        Tank k = go.AddComponent<Tank>();
        k.isLive = true;
        k.isEnemy = isEnemy;
        k.tankBullet = shell;
        Transform t = go.transform;
        k.point_Left = Point("point_Left", t, new Vector3(-2f, 1f, 0f));
        k.point_Right = Point("point_Right", t, new Vector3(2f, 1f, 0f));
        k.axis_Turret = Point("axis_Turret", t, new Vector3(0f, 2f, 0f));
        k.point_TurretLeft = Point("point_TurretLeft", k.axis_Turret, new Vector3(-1f, 0f, 0f));
        k.point_TurretRight = Point("point_TurretRight", k.axis_Turret, new Vector3(1f, 0f, 0f));
        k.axis_Gun = Point("axis_Gun", k.axis_Turret, new Vector3(0f, 0f, 1f));
        k.point_GunUp = Point("point_GunUp", k.axis_Gun, new Vector3(0f, 0.5f, 2f));
        k.point_GunDown = Point("point_GunDown", k.axis_Gun, new Vector3(0f, -0.5f, 2f));
        k.point_Muzzle = Point("point_Muzzle", k.axis_Gun, new Vector3(0f, 0f, 4f));
        return k;
    }
}
