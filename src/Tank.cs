/*
 * Runs one land unit each frame. Awake places it at a random spot and registers it in
 * CombatManager's player or enemy arrays under an ID. While isLive is true, Update does four steps
 * in order: it settles the tank onto ground tagged Land, chases and shoots the target the combat
 * manager assigns, reports death back to the manager, and moves the camera onto this tank when it
 * is selected. The player and enemy branches mirror each other and differ only in which side's
 * arrays they read and write. AttackMyTarget, Operation and MoveForward share holdPosition: the
 * attack step sets it to brake, the off-aim branch clears it, and MoveForward ramps acceleration
 * from it.
 */
using UnityEngine;

public class Tank : MonoBehaviour
{
    //------------------------Parameter-----------------------
    /// <summary>
    /// Never set true in this class, so a tank must start with isLive true or Update does nothing.
    /// </summary>
    public bool isLive;
    public bool isEnemy;

    /// <summary>
    /// Index into this side's CombatManager arrays. Player and enemy IDs come from separate calls,
    /// so an ID means something only on its own side. View_Manager also compares it with
    /// ViewManager.viewID_selected.
    /// </summary>
    private int myID;
    /// <summary>
    /// Set to 100 in Awake and lowered only by OnTriggerEnter. It can go below zero, and HP_Manager
    /// treats anything at or below zero as dead.
    /// </summary>
    private int myHP;

    private float velocity_Tank;

    // Turret
    private float time_Fire;
    private float wait_Fire;

    /// <summary>
    /// Angle in degrees within which the turret counts as on target. Twice this value is the cone
    /// that makes the tank halt.
    /// </summary>
    private float angleFire;
    /// <summary>
    /// Shots are allowed only while the target's pivot is farther than this from the turret pivot.
    /// </summary>
    private float distanceMinimumFire;


    /// <summary>
    /// Hull steering markers. TacticalMovement turns the hull toward whichever of these two points
    /// is nearer the goal.
    /// </summary>
    public Transform point_Left;
    public Transform point_Right;

    public Transform axis_Turret;
    /// <summary>
    /// Turret yaw markers, used by AimToTarget in the same nearer-point way.
    /// </summary>
    public Transform point_TurretLeft;
    public Transform point_TurretRight;

    // Gun
    public Transform axis_Gun;
    /// <summary>
    /// Gun elevation markers, compared the same way once the turret is roughly aimed.
    /// </summary>
    public Transform point_GunUp;
    public Transform point_GunDown;

    public Transform point_Muzzle;

    public GameObject tankBullet;

    // Game Object Component
    private Transform pos_Camera;

    // Unity Component
    private Transform m_transform;
    private Transform myTargetTransform;

    private CombatManager combat;
    private ViewManager view;

    private float distanceFront;
    private float distanceBehind;
    private float distanceLeft;
    private float distanceRight;
    private RaycastHit hitLand;
    private RaycastHit hitFront;
    private RaycastHit hitBehind;
    private RaycastHit hitLeft;
    private RaycastHit hitRight;
    private Vector3 landPosition = new Vector3();
    //----------------------------
    private bool holdPosition;
    /// <summary>
    /// Speed multiplier that MoveForward ramps at 5 per second. A single step can overshoot past 1
    /// or dip below 0, for example from 0.02 down to -0.08 at deltaTime 0.02. Vector3.Lerp clamps
    /// t, so a negative value just stops the tank.
    /// </summary>
    private float acceleration;

    //--------------------- Unity Behaviour ---------------------
    private void Awake()
    {
        // Parameter
        myHP = 100;

        // Seconds between shots. time_Fire only accumulates while the turret faces the target within
        // angleFire.
        wait_Fire = 5;

        angleFire = 5;
        distanceMinimumFire = 3;

        velocity_Tank = 0.75f;

        m_transform = transform;

        // Startposition
        m_transform.position += new Vector3(Random.Range(-100f, 100f), 0, Random.Range(-100f, 100f));

        // Find Script
        pos_Camera = GameObject.Find("Main Camera").GetComponent<Transform>();

        combat = GameObject.Find("CombatManager").GetComponent<CombatManager>();
        view = GameObject.Find("ViewManager").GetComponent<ViewManager>();

        // Tank Init
        if (isEnemy == false)
        {
            myID = combat.UnregisteredID_Player();

            combat.unitOn_Player[myID] = true;
            combat.isLive_Player[myID] = true;
            combat.isPlane_Player[myID] = false;
            combat.transform_Player[myID] = m_transform;
        }

        if (isEnemy == true)
        {
            myID = combat.UnregisteredID_Enemy();

            combat.unitOn_Enemy[myID] = true;
            combat.isLive_Enemy[myID] = true;
            combat.isPlane_Enemy[myID] = false;
            combat.transform_Enemy[myID] = m_transform;
        }
    }

    //----------------------------

    private void AttachToLand()
    {
        // Casts down along the tank's own negative up axis from 2550 units above, first 5 units
        // ahead and then 5 units behind. The || stops at the first hit, so the rear ray is cast
        // only when the front ray misses. Only y moves, eased toward the hit height by deltaTime*5
        // each frame.
        if (Physics.Raycast(m_transform.TransformPoint(Vector3.forward * 5 + Vector3.up * 2550), m_transform.up * -1, out hitLand, 3500) ||
            Physics.Raycast(m_transform.TransformPoint(Vector3.forward * -5 + Vector3.up * 2550), m_transform.up * -1, out hitLand, 3500))
        {
            if (hitLand.collider.gameObject.CompareTag("Land"))
            {
                landPosition.x = m_transform.position.x;
                landPosition.y = hitLand.point.y;
                landPosition.z = m_transform.position.z;

                m_transform.position = Vector3.Lerp(m_transform.position, landPosition, Time.deltaTime * 5);
            }
        }

        // Tilt levelling casts four rays, front, back, right and left, each 5 units out and
        // starting 550 units up. It acts only if all four rays hit Land.
        if (Physics.Raycast(m_transform.TransformPoint(Vector3.forward * 5 + Vector3.up * 550), m_transform.up * -1, out hitFront, 700) &&
            Physics.Raycast(m_transform.TransformPoint(Vector3.forward * -5 + Vector3.up * 550), m_transform.up * -1, out hitBehind, 700) &&
            Physics.Raycast(m_transform.TransformPoint(Vector3.right * 5 + Vector3.up * 550), m_transform.up * -1, out hitRight, 700) &&
            Physics.Raycast(m_transform.TransformPoint(Vector3.right * -5 + Vector3.up * 550), m_transform.up * -1, out hitLeft, 700) &&
            hitFront.collider.gameObject.CompareTag("Land") && hitBehind.collider.gameObject.CompareTag("Land") &&
            hitLeft.collider.gameObject.CompareTag("Land")  && hitRight.collider.gameObject.CompareTag("Land"))
        {
            // Distance from each ray origin to its hit point. A shorter distance means the ground
            // is higher at that corner.
            distanceFront = Vector3.Distance(m_transform.TransformPoint(Vector3.forward * 5 + Vector3.up * 550), hitFront.point);
            distanceBehind = Vector3.Distance(m_transform.TransformPoint(Vector3.forward * -5 + Vector3.up * 550), hitBehind.point);

            distanceRight = Vector3.Distance(m_transform.TransformPoint(Vector3.right * 5 + Vector3.up * 550), hitRight.point);
            distanceLeft = Vector3.Distance(m_transform.TransformPoint(Vector3.right * -5 + Vector3.up * 550), hitLeft.point);

            // Pitches and rolls at 1.7 degrees per second toward the higher ground on each axis.
            // When the two distances are equal, nothing turns on that axis.
            if (distanceFront < distanceBehind)
            {
                m_transform.Rotate(Time.deltaTime * -1.7f, 0, 0);
            }

            if (distanceFront > distanceBehind)
            {
                m_transform.Rotate(Time.deltaTime * 1.7f, 0, 0);
            }

            if (distanceRight < distanceLeft)
            {
                m_transform.Rotate(0, 0, Time.deltaTime * 1.7f);
            }

            if (distanceRight > distanceLeft)
            {
                m_transform.Rotate(0, 0, Time.deltaTime * -1.7f);
            }
        }
    }

    //----------------------------

    private void Operation()
    {
        if (isEnemy == false)
        {
            // Without a target, this frame only asks the manager to find one. MoveForward is
            // reached only through TacticalMovement, so a tank with no target stands still.
            if (combat.haveOwnTarget_Player[myID] == false)
            {
                combat.FindMyLandTarget_Player(myID);
            }
            else
            {
                myTargetTransform = combat.GetMyLandTargetTransform_Player(myID);

                // System cancel
                if (combat.isLive_Enemy[combat.myLandTargetID_Player[myID]] == false)
                {
                    combat.haveOwnTarget_Player[myID] = false;
                }

                if (myTargetTransform != null)
                {
                    // The hull drives at a point 150 units to the target's local right, not at the
                    // target itself. The turret and the shot aim 3 units above the target's pivot.
                    TacticalMovement(myTargetTransform.TransformPoint(Vector3.right * 150));
                    AimToTarget(myTargetTransform.TransformPoint(Vector3.up * 3));

                    // Fires only when all three hold: the target is alive, the turret is within
                    // angleFire, and the target is beyond distanceMinimumFire.
                    if (combat.isLive_Enemy[combat.myLandTargetID_Player[myID]] == true && Vector3.Angle(axis_Turret.forward, myTargetTransform.TransformPoint(Vector3.up * 3) - axis_Turret.position) < angleFire &&
                        Vector3.Distance(myTargetTransform.position, axis_Turret.position) > distanceMinimumFire)
                    {
                        AttackMyTarget(myTargetTransform.TransformPoint(Vector3.up * 3));
                    }
                    else
                    {
                        // Off aim: the halt AttackMyTarget called ends, so the tank drives on.
                        holdPosition = false;
                    }
                }
            }
        }


        if (isEnemy == true)
        {
            // Same flow as the player branch, using the enemy-side arrays and player targets.
            if (combat.haveOwnTarget_Enemy[myID] == false)
            {
                combat.FindMyLandTarget_Enemy(myID);
            }
            else
            {
                myTargetTransform = combat.GetMyLandTargetTransform_Enemy(myID);

                // System cancel
                if (combat.isLive_Player[combat.myLandTargetID_Enemy[myID]] == false)
                {
                    combat.haveOwnTarget_Enemy[myID] = false;
                }

                if (myTargetTransform != null)
                {
                    TacticalMovement(myTargetTransform.TransformPoint(Vector3.right * 150));
                    AimToTarget(myTargetTransform.TransformPoint(Vector3.up * 3));

                    if (combat.isLive_Player[combat.myLandTargetID_Enemy[myID]] == true && Vector3.Angle(axis_Turret.forward, myTargetTransform.TransformPoint(Vector3.up * 3) - axis_Turret.position) < angleFire &&
                        Vector3.Distance(myTargetTransform.position, axis_Turret.position) > distanceMinimumFire)
                    {
                        AttackMyTarget(myTargetTransform.TransformPoint(Vector3.up * 3));
                    }
                    else
                    {
                        holdPosition = false;
                    }
                }
            }
        }

    }

    //----------------------------

    private void AimToTarget(Vector3 target)
    {
        //Поворот башни
        if (Vector3.Distance(point_TurretLeft.position, target) < Vector3.Distance(point_TurretRight.position, target))
        {
            axis_Turret.Rotate(0, Time.deltaTime * -35, 0);
        }

        if (Vector3.Distance(point_TurretLeft.position, target) > Vector3.Distance(point_TurretRight.position, target))
        {
            axis_Turret.Rotate(0, Time.deltaTime * 35, 0);
        }

        // Gun
        if (Vector3.Angle(axis_Turret.forward, target - axis_Turret.position) < 3)
        {
            if (Vector3.Distance(point_GunUp.position, target) < Vector3.Distance(point_GunDown.position, target))
            {
                axis_Gun.Rotate(Time.deltaTime * -15, 0, 0);
            }

            if (Vector3.Distance(point_GunUp.position, target) > Vector3.Distance(point_GunDown.position, target))
            {
                axis_Gun.Rotate(Time.deltaTime * 15, 0, 0);
            }
        }
    }

    //----------------------------

    private void MoveForward()
    {
        if (holdPosition == false)
        {
            // At 5 per second, acceleration goes from 0 to 1 in about 0.2 seconds, and takes as
            // long to fall back.
            if (acceleration < 1)
            {
                acceleration += Time.deltaTime * 5;
            }
        }

        if (holdPosition == true)
        {
            if (acceleration > 0)
            {
                acceleration -= Time.deltaTime * 5;
            }
        }

        // Lerps toward a point 10 units ahead by deltaTime*velocity_Tank*acceleration. At full
        // acceleration that is 10*0.75 = 7.5 units per second; at 60 fps each frame moves about
        // 0.125 units.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10), Time.deltaTime * velocity_Tank * acceleration);
    }

    private void TacticalMovement(Vector3 target)
    {
        //Поворот корпуса
        if (Vector3.Distance(point_Left.position, target) < Vector3.Distance(point_Right.position, target))
        {
            m_transform.Rotate(0, Time.deltaTime * -5, 0);
        }

        if (Vector3.Distance(point_Left.position, target) > Vector3.Distance(point_Right.position, target))
        {
            m_transform.Rotate(0, Time.deltaTime * 5, 0);
        }

        MoveForward();

    }

    //----------------------------

    private void AttackMyTarget(Vector3 myTarget)
    {
        // Checks the turret's forward, so the hull may point elsewhere while the tank fires.
        if (Vector3.Angle(axis_Turret.forward, myTarget - axis_Turret.position) < angleFire)
        {
            // At a wait_Fire of 5, the turret must stay on target for 5 seconds in total, about
            // 300 frames at 60 fps, before each shot. The bullet prefab gets the muzzle's position
            // and rotation, and its flight is left to the prefab.
            time_Fire += Time.deltaTime;

            if (time_Fire > wait_Fire)
            {
                // The timer resets only on a shot and keeps its value while the turret is off
                // target.
                time_Fire = 0;

                //Выстрел из дула пушки
                Instantiate(tankBullet, point_Muzzle.position, point_Muzzle.rotation);
            }
        }

        //Остановка для более точного выстрела
        if (Vector3.Angle(axis_Turret.forward, myTargetTransform.position - m_transform.position) < angleFire * 2)
        {
            if (holdPosition == false)
            {
                holdPosition = true;
            }
        }
        else
        {
            if (holdPosition == true)
            {
                holdPosition = false;
            }
        }
    }

    //-------------------------------

    private void HP_Manager()
    {
        // Setting isLive false stops Update, so this check runs at most once per death. unitOn
        // stays true while isLive turns false, so the manager sees the unit as present but dead.
        if (myHP <= 0)
        {
            isLive = false;

            if (isEnemy == false)
            {
                combat.unitOn_Player[myID] = true;
                combat.isLive_Player[myID] = false;
            }

            if (isEnemy == true)
            {
                combat.unitOn_Enemy[myID] = true;
                combat.isLive_Enemy[myID] = false;
            }
        }
    }

    //-------------------------------

    private void View_Manager()
    {
        // Only player tanks move the camera. An enemy tank whose ID matches the selection does
        // nothing.
        if (view.viewID_selected == myID)
        {
            if (isEnemy == false)
            {
                // Eases the camera toward a spot 25 units behind and 5 units above the turret, and
                // toward the turret's rotation, by a fraction of deltaTime*3 each frame.
                pos_Camera.position = Vector3.Lerp(pos_Camera.position, axis_Turret.TransformPoint(Vector3.forward * -25 + Vector3.up * 5), Time.deltaTime * 3);
                pos_Camera.rotation = Quaternion.Lerp(pos_Camera.rotation, axis_Turret.rotation, Time.deltaTime * 3);
            }
        }
    }

    //-------------------------------

    private void OnTriggerEnter(Collider other)
    {
        // Bullets from the opposing side take off 5 HP. A TankBullet from either side takes off 30
        // to 119, because the integer Random.Range excludes its upper bound. This runs even after
        // death, but nothing reads myHP then.
        if (isEnemy == false)
        {
            if (other.gameObject.CompareTag("EnemyBullet"))
            {
                myHP -= 5;
            }
        }

        if (isEnemy == true)
        {
            if (other.gameObject.CompareTag("PlayerBullet"))
            {
                myHP -= 5;
            }
        }

        if (other.gameObject.CompareTag("TankBullet"))
        {
            myHP -= Random.Range(30, 120);
        }
    }

    //-------------------------------

    private void Update()
    {
        // The order matters. HP_Manager runs after Operation, so in the frame HP reaches zero the
        // tank still moves and may fire once.
        if (isLive == true)
        {
            AttachToLand();
            Operation();

            HP_Manager();
            View_Manager();
        }
    }
}
