/*
 * Each frame a live plane picks or chases a target, then checks its HP, then moves the camera if
 * selected. A dead plane only drifts forward and spins. Steering compares the world positions of
 * child marker points (left/right, up/down, front/behind) with a goal point and calls the Lever_
 * methods. Those methods rotate the transform at a rate that ramps up while one direction is used
 * and starts over when the opposite direction was used. Targets come from CombatManager's shared
 * per-ID arrays, indexed by the slot claimed in Awake.
 */
using UnityEngine;

//自機・敵機の飛行
//自機・敵機の戦闘
/// <summary>
/// One component per plane, friendly or enemy by isEnemy. Each frame it steers, fires and
/// reports its state to CombatManager under the slot ID it claims in Awake.
/// </summary>
public class Aircraft : MonoBehaviour
{
    /// <summary>
    /// Slot index in CombatManager's player or enemy arrays; it is 0 only when slots 1 to 30 were
    /// all taken at registration.
    /// </summary>
    private int myID;
    /// <summary>
    /// Only ever set to false here, when HP runs out, so it must already be true for the plane to
    /// fly rather than fall from the start.
    /// </summary>
    public bool isLive;
    public bool isEnemy;
    /// <summary>
    /// Starts at 100 and loses 5 per opposing bullet trigger, so 20 hits bring it to 0.
    /// </summary>
    private int myHP;
    public bool randomPosition;
    /// <summary>
    /// This is a Lerp factor, not a speed: each frame the plane covers Time.deltaTime*12 of the way
    /// to a point 10 units ahead, e.g. at 60 fps t = 0.2, so about 2 units a frame or 120 per
    /// second.
    /// </summary>
    private float velocity_Aircraft;
    /// <summary>
    /// Ramp factors, one per control direction. Each grows by Time.deltaTime while its input is
    /// used until it reaches about 1, and is reset to 0.01 when the opposite input is used, so a
    /// reversal starts slowly.
    /// </summary>
    private float accelerationPull;
    private float accelerationPush;
    private float accelerationTiltL;
    private float accelerationTiltR;
    private float accelerationTurnL;
    private float accelerationTurnR = 0.05f;
    /// <summary>
    /// Seconds gathered while the aim point is inside angleFire; it is cleared on every gun tick.
    /// </summary>
    private float time_Fire;
    private float wait_Fire;
    /// <summary>
    /// Tick counter that wraps after 30; shots are fired only on counts below 10, which gives
    /// bursts.
    /// </summary>
    private int count_Fire;
    private bool seletedGunLR;
    /// <summary>
    /// Angle bands in degrees between the nose and the goal; they select the steering mode in
    /// FlightToTarget, and angleFire is the cone in which the guns fire.
    /// </summary>
    private float angleOutofSight;
    private float angleHigh;
    private float angleLow;
    private float angleFire;

    /// <summary>
    /// Multiplier on every rotation rate: 2 for player planes and 1 for enemies, so player planes
    /// turn twice as fast.
    /// </summary>
    private float pilotage;

    /// <summary>
    /// Marker transforms around the airframe; steering never reads Euler angles, it only compares
    /// these markers' world heights or their distances to a goal.
    /// </summary>
    public Transform point_Left;
    public Transform point_Right;
    public Transform point_Up;
    public Transform point_Down;
    public Transform point_Front;
    public Transform point_Behind;
    public Transform point_GunL;
    public Transform point_GunR;



    /// <summary>
    /// Prefab spawned at a gun point for each shot.
    /// </summary>
    public GameObject bullet;

    private Transform pos_Camera;
    private Transform m_transform;
    private Transform myTargetTransform;
    /// <summary>
    /// Stored after any random offset; the plane flies back toward it whenever it has no air
    /// target.
    /// </summary>
    private Vector3 myOriginPosition;

    private CombatManager combat;
    private ViewManager view;

    private void Awake()
    {
        myHP = 100;
        wait_Fire = 0.05f;
        velocity_Aircraft = 12f;
        angleOutofSight = 85f;
        angleHigh = 10f;
        angleLow = 4f;
        angleFire = 4f;

        m_transform = transform;
        if (randomPosition)
        {
            // Offset within ±750 in x, ±150 in y and ±500 in z, applied before myOriginPosition is
            // recorded.
            m_transform.position += new Vector3(Random.Range(-750f,750f), Random.Range(-150f,150f), Random.Range(-500f,500f));
        }
        myOriginPosition = m_transform.position;

        // Looked up by exact object name; if an object is missing, Find returns null and the
        // GetComponent call throws.
        pos_Camera = GameObject.Find("Main Camera").GetComponent<Transform>();
        combat = GameObject.Find("CombatManager").GetComponent<CombatManager>();
        view = GameObject.Find("ViewManager").GetComponent<ViewManager>();
        
        if (!isEnemy)//自機の場合
        {
            pilotage = 2f;

            //何も代入されていないID番号を取得し、与える
            myID = combat.UnregisteredID_Player();
            // Marks the slot as used, alive and a plane, and publishes the transform so the
            // opposing side's Find and Get methods can reach this plane.
            combat.unitOn_Player[myID] = true;
            combat.isLive_Player[myID] = true;
            combat.isPlane_Player[myID] = true;
            combat.transform_Player[myID] = m_transform;
        }
        else//敵機の場合
        {
            pilotage = 1f;

            //何も代入されていないID番号を取得し、与える
            myID = combat.UnregisteredID_Enemy();
            // Same registration on the enemy arrays.
            combat.unitOn_Enemy[myID] = true;
            combat.isLive_Enemy[myID] = true;
            combat.isPlane_Enemy[myID] = true;
            combat.transform_Enemy[myID] = m_transform;
        }
    }

    //=================================================================================================================
    //方向転換
    private void Lever_Pull(float angle)
    {
        // Pitch rate is angle*pilotage*40*ramp degrees per second, so callers pass fractions of
        // 40. E.g. Lever_Pull(18/40) on a player plane at full ramp gives 18/40*2*40 = 36 degrees
        // per second, and 18 for an enemy.
        accelerationPush = 0.01f;
        if (accelerationPull < 1f)
        { accelerationPull += Time.deltaTime; }
        m_transform.Rotate(-angle * pilotage * Time.deltaTime * 40f * accelerationPull, 0f, 0f);
    }
    private void Lever_Push(float angle)
    {
        accelerationPull = 0.01f;
        if (accelerationPush < 1f)
        { accelerationPush += Time.deltaTime; }
        m_transform.Rotate(+angle * pilotage * Time.deltaTime * 40f * accelerationPush, 0f, 0f);
    }
    /// <summary>
    /// Roll uses a factor of 70 and the Tilt ramps.
    /// </summary>
    private void Lever_TiltL(float angle)
    {
        accelerationTiltR = 0.01f;
        if (accelerationTiltL < 1f)
        { accelerationTiltL += Time.deltaTime; }
        m_transform.Rotate(0f, 0f, angle * pilotage * Time.deltaTime * 70f * accelerationTiltL);
    }
    private void Lever_TiltR(float angle)
    {
        accelerationTiltL = 0.01f;
        if (accelerationTiltR < 1f)
        { accelerationTiltR += Time.deltaTime; }
        m_transform.Rotate(0f, 0f, -angle * pilotage * Time.deltaTime * 70f * accelerationTiltR);
    }
    private void Lever_TiltL_Max(float angle)
    {
        accelerationTiltR = 0.01f;
        if (accelerationTiltL < 1f)
        { accelerationTiltL += Time.deltaTime; }
        m_transform.Rotate(0f, 0f, angle * pilotage * Time.deltaTime * 70f * accelerationTiltL);
    }
    private void Lever_TiltR_Max(float angle)
    {
        accelerationTiltL = 0.01f;
        if (accelerationTiltR < 1f)
        { accelerationTiltR += Time.deltaTime; }
        m_transform.Rotate(0f, 0f, -angle * pilotage * Time.deltaTime * 70f * accelerationTiltR);
    }

    /// <summary>
    /// Yaw about the local y axis uses a factor of 30 and the Turn ramps.
    /// </summary>
    private void Lever_TurnL(float angle)
    {
        accelerationTurnR = 0.01f;
        if (accelerationTurnL < 1f)
        { accelerationTurnL += Time.deltaTime; }
        m_transform.Rotate(0f, -angle * pilotage * Time.deltaTime * 30f * accelerationTurnL, 0f);
    }
    private void Lever_TurnR(float angle)
    {
        accelerationTurnL = 0.01f;
        if (accelerationTurnR < 1f)
        { accelerationTurnR += Time.deltaTime; }
        m_transform.Rotate(0f, +angle * pilotage * Time.deltaTime * 30f * accelerationTurnR, 0f);
    }

    private void Control_WingToHorizontality(float angle)//主翼が水平になるように横方向の角度を調整する
    {
        // Heights are scaled by 10 and rounded first, so a gap under about a tenth of a unit
        // counts as level and no roll is applied; this is a dead band around level.
        if (Mathf.Round((point_Left.position.y) * 10) > Mathf.Round((point_Right.position.y) * 10))//Round型四捨五入
        {
            Lever_TiltL(angle);
        }
        if (Mathf.Round((point_Left.position.y) * 10) < Mathf.Round((point_Right.position.y) * 10))
        {
            Lever_TiltR(angle);
        }
    }
    private void Control_MainBodyToHorizontally(float angle)//機首を水平にする
    {
        if (Mathf.Round((point_Front.position.y) * 10) > Mathf.Round((point_Behind.position.y) * 10))
        {
            Lever_Push(angle);
        }
        if (Mathf.Round((point_Front.position.y) * 10) < Mathf.Round((point_Behind.position.y) * 10))
        {
            Lever_Pull(angle);
        }
    }
    private void Control_WingToTarget(Vector3 target, float angle)//主翼がターゲットに向くように横方向の角度を調整する　変更…ローリング
    {
        // Distances are scaled by 5 before rounding, so a gap under about 0.2 units between the
        // two wing points' distances to the goal gives no roll.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 5))
        {
            Lever_TiltR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 5))
        {
            Lever_TiltL(angle);
        }
    }
    private void Control_WingToVerticality(Vector3 target, float angle)//主翼がターゲットに向くほうに横方向を傾ける ターゲットの方向を見ようとする
    {
        // Both the upright and the inverted branch choose the roll only from which wing point is
        // nearer the goal. There is no rounding here, and nothing happens when Up and Down are at
        // exactly the same height.
        if (point_Up.position.y > point_Down.position.y)
        {
            if (Vector3.Distance(point_Left.position, target) < Vector3.Distance(point_Right.position, target))
            {
                Lever_TiltL(angle);
            }
            if (Vector3.Distance(point_Left.position, target) > Vector3.Distance(point_Right.position, target))
            {
                Lever_TiltR(angle);
            }
        }
        if (point_Up.position.y < point_Down.position.y)
        {
            if (Vector3.Distance(point_Left.position, target) < Vector3.Distance(point_Right.position, target))
            {
                Lever_TiltL(angle);
            }
            if (Vector3.Distance(point_Left.position, target) > Vector3.Distance(point_Right.position, target))
            {
                Lever_TiltR(angle);
            }
        }
    }
    private void Control_HeadToTarget(Vector3 target, float angle)//機首がターゲットに向くように縦方向の角度を調整する
    {
        // Uses the same 0.2-unit rounded dead band; it pulls when the Up marker is nearer the goal
        // and pushes when the Down marker is.
        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5) < Mathf.Round(Vector3.Distance(point_Down.position, target) * 5))
        {
            Lever_Pull(angle);
        }

        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5) > Mathf.Round(Vector3.Distance(point_Down.position, target) * 5))
        {
            Lever_Push(angle);
        }
    }
    private void Control_WingToTargetByTurning(Vector3 target, float angle)//主翼がターゲットに向くように横方向の角度を調整する　変更…ヨーイング　 目標を見ようとする
    {
        // Yaws toward the side whose wing point is nearer, with a 0.1-unit dead band.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 10))
        {
            Lever_TurnR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 10))
        {
            Lever_TurnL(angle);
        }
    }
    private void FlightToTarget(Vector3 myTarget)
    {
        // Forward motion happens on every call, before any steering; Lerp clamps its factor to 1,
        // so even a long frame moves at most 10 units.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10f), Time.deltaTime * velocity_Aircraft);

        // There are four bands by the angle between the nose and the goal: over 85°, 10–85°, 4–10°
        // and 4° or less. Each test recomputes the angle after rotations made by an earlier
        // branch, so one frame can run more than one band.
        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleOutofSight)//前後方向ベクトルで計算している
        {
            Lever_Pull(18f / 40f);

            // Goal far off the nose: keep pulling while rolling and yawing toward the goal's x and
            // z taken at a fixed height of 500, ignoring its real height.
            Vector3 targetAtFixedHeight = new Vector3();
            targetAtFixedHeight.x = myTarget.x;
            targetAtFixedHeight.y = 500f;
            targetAtFixedHeight.z = myTarget.z;
            Control_WingToVerticality(targetAtFixedHeight, 1.2f);
            Control_WingToTargetByTurning(targetAtFixedHeight, 20f / 40f);
        }

        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleOutofSight && Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleHigh)
        {
            // Goal on the plane's upper side: pull at a fixed rate; otherwise Control_HeadToTarget
            // picks pull or push at a small rate.
            if (Vector3.Distance(point_Up.position, myTarget) < Vector3.Distance(point_Down.position, myTarget))
            {
                Lever_Pull(17f / 40f);
            }
            else
            {
                Control_HeadToTarget(myTarget, 4f / 40f);
            }
            Control_WingToVerticality(myTarget, 1.2f);
            Control_WingToTargetByTurning(myTarget, 6f / 40f);
        }

        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleHigh && Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleLow)
        {
            if (Vector3.Distance(point_Up.position, myTarget) < Vector3.Distance(point_Down.position, myTarget))
            {
                // On the upper side the wing roll toward the goal runs here and again below, so it
                // is applied twice in that frame.
                Control_WingToTarget(myTarget, 20f / 40f);
                Lever_Pull(16f / 40f);
            }
            else
            {
                Control_HeadToTarget(myTarget, 4f / 40f);
            }
            Control_WingToTarget(myTarget, 20f / 40f);
            Control_WingToTargetByTurning(myTarget, 2f / 40f);
        }

        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleLow)
        {
            // Nearly on target: small corrections on all three axes, plus a strong wing-leveling
            // roll at 36/40.
            Control_WingToTarget(myTarget, 4f / 40f);
            Control_WingToTargetByTurning(myTarget, 6f / 40f);
            Control_HeadToTarget(myTarget, 4f / 40f);
            Control_WingToHorizontality(36f / 40f);
        }
    }

    /// <summary>
    /// Without a target, it asks CombatManager to search and flies toward its origin point. With a
    /// target, a dead target clears the flag so a new search runs next frame. The getter already
    /// returns null for a dead target, so in that frame the plane neither moves nor steers.
    /// </summary>
    private void Operation()
    {
        if(!isEnemy)//自機の場合
        {
            //自分に空の目標がない場合は、空の目標を探す
            if (!combat.haveOwnTarget_Player[myID])
            {
                combat.FindMyAirTarget_Player(myID);
                FlightToTarget(myOriginPosition);
            }
            else
            {
                //交戦する相手に指定した位置を取得する
                myTargetTransform = combat.GetMyAirTargetTransform_Player(myID);
                if(!combat.isLive_Enemy[combat.myAirTargetID_Player[myID]]){combat.haveOwnTarget_Player[myID] = false;}//交戦する相手が死んでいれば、ターゲットの更新を行う

                if (myTargetTransform != null)
                {
                    //自分の機体の前後どちらに相手がいるかを判断する
                    if (Vector3.Distance(point_Front.position, myTargetTransform.position) < Vector3.Distance(point_Behind.position, myTargetTransform.position))
                    {
                        //交戦する
                        FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * +150f));//相手の機体から150m先を目指すことによりターンをさせる
                        // The fire check uses the same lead point, 150 units ahead of the target's
                        // nose, not the target itself.
                        AttackMyTarget(myTargetTransform.TransformPoint(Vector3.forward * +150f));//機銃の射撃判定
                    }
                    else
                    {
                        //相手の後ろ側に移動
                        FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * -150f));
                    }
                }
            }
        }
        else//敵機の場合 ↑と同じ
        {
            if (!combat.haveOwnTarget_Enemy[myID])
            {
                combat.FindMyAirTarget_Enemy(myID);
                FlightToTarget(myOriginPosition);
            }
            else
            {
                myTargetTransform = combat.GetMyAirTargetTransform_Enemy(myID);
                if (!combat.isLive_Player[combat.myAirTargetID_Enemy[myID]]) { combat.haveOwnTarget_Enemy[myID] = false; }

                if (myTargetTransform != null)
                {
                    if (Vector3.Distance(point_Front.position, myTargetTransform.position) < Vector3.Distance(point_Behind.position, myTargetTransform.position))
                    {
                        FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * +150f));
                        AttackMyTarget(myTargetTransform.TransformPoint(Vector3.forward * +150f));
                    }
                    else
                    {
                        FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * -150f));
                    }
                }
            }
        }
    }
    //機銃
    private void AttackMyTarget(Vector3 myTarget)
    {
        // Ticks come after more than 0.05 s inside the 4° cone. count_Fire runs 1..30 and then
        // wraps to 0, and only counts 0–9 fire, so each 31-tick cycle is a 10-shot burst (the
        // first has 9, since counting starts at 1), alternating the left and right gun.
        if (Vector3.Angle(m_transform.forward, (myTarget - m_transform.position)) < angleFire)
        {
            time_Fire += Time.deltaTime;
            if (time_Fire > wait_Fire)
            {
                // Set to zero rather than reduced by wait_Fire, so leftover time is dropped and
                // ticks come at most once per frame.
                time_Fire = 0f;
                count_Fire += 1;
                if (count_Fire > 30)
                {
                    count_Fire = 0;
                }
                if (count_Fire < 10)
                {
                    if (!seletedGunLR)
                    {
                        Instantiate(bullet, point_GunL.position, point_GunL.rotation);
                        seletedGunLR = true;
                    }
                    else
                    {
                        Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                        seletedGunLR = false;
                    }
                }
            }
        }
    }
    private void FallToLand()
    {
        // Keeps moving forward at 0.9 of the usual Lerp factor and rolls 3° per frame; the roll is
        // not scaled by deltaTime, so its rate follows the frame rate.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10f), Time.deltaTime * velocity_Aircraft * 0.9f);
        m_transform.Rotate(0f, 0f, 3f);
    }

    //HPと生存管理
    private void HP_Manager()
    {
        // Clearing unitOn frees the slot for UnregisteredID to hand out again, and clearing isLive
        // makes attackers drop this plane. Update stops calling this method afterwards, so it runs
        // once per death.
        if (myHP <= 0)
        {
            isLive = false;
            if (!isEnemy)
            {
                combat.unitOn_Player[myID] = false;
                combat.isLive_Player[myID] = false;
            }
            else
            {
                combat.unitOn_Enemy[myID] = false;
                combat.isLive_Enemy[myID] = false;
            }
        }
    }
    //視点の操作する
    private void View_Manager()
    {
        // Only the player plane whose ID equals the selected view moves the camera, easing at a
        // factor of deltaTime*3 toward a point 15 units behind and 5 above in the plane's local
        // frame.
        if (view.viewID_selected == myID && !isEnemy)
        {
            //カメラは機体の一定位置を追いかける
            pos_Camera.position = Vector3.Lerp(pos_Camera.position, m_transform.TransformPoint(Vector3.forward * -15f + Vector3.up * (+5f)), Time.deltaTime * 3f);
            pos_Camera.rotation = Quaternion.Lerp(pos_Camera.rotation, m_transform.rotation, Time.deltaTime * 3f);
        }
    }
    //相手の機銃の弾が当たったら、ダメージを受ける
    private void OnTriggerEnter(Collider other)
    {
        // Each trigger with the opposing side's bullet tag costs 5 HP; the result is acted on in
        // the next HP_Manager call.
        if(!isEnemy)
        {if (other.gameObject.CompareTag("EnemyBullet")) { myHP = myHP - 5; }}
        else
        { if (other.gameObject.CompareTag("PlayerBullet")) { myHP = myHP - 5; } }
    }

    /// <summary>
    /// Operation runs before HP_Manager, so a plane whose HP reached 0 still steers once more in
    /// that frame.
    /// </summary>
    private void Update()
    {
        //生きていない場合は飛行しない
        if (isLive)
        {
            Operation();
            HP_Manager();
            View_Manager();
        }
        else
        {
            FallToLand();
        }
    }
}
