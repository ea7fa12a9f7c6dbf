using UnityEngine;

public class Ctrl_Aircraft_LE : MonoBehaviour
{
    public int aircraftLevel;
    public bool isLive, isEnemy, isPlayerControl, isBomber, isNotRandomPosition, isMissionPoint;
    public int myID;
    int myHP;
    public int currentEnemyID;
    float velocity_Aircraft, velocity_Advanced, velocity_GravityEffect, time_Fire, wait_Fire;
    int count_Fire;
    bool seletedGunLR;
    float pilotage, accelerationPull, accelerationPush, accelerationTiltL, accelerationTiltR, accelerationTurnL, accelerationTurnR = 0.05f,
    angleOutofSight, angleHigh, angleLow, angleFire;
    float maxAircraftVelocity = 1.0f;
    float altitudeLimit = 350f;
    float altitudeLowLimit = 50f;
    float operationRange = 3500f;
    public GameObject smoke, landExplosion, waterExplosion, airExplosion, passEffect_Fighter, passEffect_Bomber;
    public Transform point_Left, point_Right, point_Up, point_Down, point_Front, point_Behind, point_GunL, point_GunR,
     point_GunLExtended, point_GunRExtended, point_AileronL, point_AileronR, point_Elevator, point_Rudder;
    public GameObject bullet, rocket, flashL, flashR, gunBarrelLExtended, gunBarrelRExtended, flashLExtended, flashRExtended;
    public AudioClip clip_GunfireSound, clip_EngineSound;
    AudioSource source_GunfireSound, source_EngineSound;
    CombatManager_LE combat;
    MissionPlayManager_LE missionPlay;
    MissionClientManager_LE missionClient;
    public float verticalValue;
    public float horizontalValue;
    bool extendedGunActivated;
    int flightTactics;
    bool combatReady;
    Vector3 myOriginPosition;
    Transform pos_View;
    Transform m_transform;
    Transform myTargetTransform;
    Transform point_Center;
    float value_AileronL, value_AileronR, value_Elevator, value_Rudder;
    float sensitivityOfValue = 100f;
    Vector3 targetOnHorizon;        //흩어진 편대들과 유저 시점 정렬을 위한 화면 기준 목표 지점
    float criticalAngle = 40f;      //기체 틸트 값 기준
    public bool playerGunfireOn, aiGunfireOn;
    float headDistance = 0.000005f; //적기 전방으로 향하며 공격시 쫓아가지 못하고 동일 거리(시각적 400m) 유지를 위한 조정
    bool stopMoving;
    public bool turnLeftByDevice, turnRightByDevice, tiltLeftByButton, tiltRightByButton, pullByButton, pushByButton;
    float fineAngle = 5f;
    public int ID_AutoAim;
    bool returnToCenter;
    float wait_Pilotage = 7f;
    bool activate_PassEffect;
    float time_Pilotage;
    bool COT_LandExplosion, COT_WaterExplosion, COT_AirExplosion, COT_WaterEffect, COT_InitIdentification;


    void Awake()
    {
        m_transform = transform;
        // Captured before the random offset below, so AI planes return to the exact spawn point
        // and not to their shifted start position.
        myOriginPosition = m_transform.position;        //출발 지점 정위치를 원점으로 설정 (대기시엔 공중 체공)
        if (!isPlayerControl && !isNotRandomPosition)   //적기와 아군 nonePlayer는 출발 지점을 기준으로 랜덤한 위치 선정
        {
            // Offset range is ±500 in x, -30..50 in y, ±100 in z around the placed spawn point.
            m_transform.position += new Vector3(Random.Range(-500.0f, 500.0f), Random.Range(-30.0f, 50.0f), Random.Range(-100.0f, 100.0f));
        }

        //사운드는 클립을 등록해서 각각 생성시에 AudioSource 컴포넌트 생성해서 등록 후 Play
        source_GunfireSound = gameObject.AddComponent<AudioSource>();   //기관총 사격음
        source_GunfireSound.clip = clip_GunfireSound;
        source_GunfireSound.volume = 0.0f;
        source_GunfireSound.loop = true;
        source_GunfireSound.Play();

        source_EngineSound = gameObject.AddComponent<AudioSource>();   //엔진 체공음
        source_EngineSound.clip = clip_EngineSound;
        if (isPlayerControl) { source_EngineSound.volume = 0.2f; }
        else { source_EngineSound.volume = 0.05f; }
        source_EngineSound.loop = true;
        source_EngineSound.Play();

        // These GameObject.Find lookups need objects with exactly these names in the scene; a
        // missing one makes GetComponent throw here.
        pos_View = GameObject.Find("MissionView_LE").GetComponent<Transform>();     //플레이어 시점

        //유니티 공간상 맵 중앙 지점 기준 해상의 순회지점은 사격/탐색 지역 중심지점을 기준으로 함
        point_Center = GameObject.Find("point_Center").GetComponent<Transform>();

        combat = GameObject.Find("CombatManager_LE").GetComponent<CombatManager_LE>();
        missionPlay = GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>();
        missionClient = GameObject.Find("MissionClientManager_LE").GetComponent<MissionClientManager_LE>();

        smoke.SetActive(false);     //탑재 하드포인트 폭발 이펙트(검은 연기 등) 초기 비활성화 전환
        myHP = 100;
        wait_Fire = 0.05f;
        // Angle bands in degrees used by FlightToTarget (beyond 90, 10..90, 4..10, within 4) and
        // the cone for AI firing.
        angleOutofSight = 90f; angleHigh = 10f; angleLow = 4f; angleFire = 4.2f;

        if (isPlayerControl)
        {
            pilotage = 1.5f;   //플레이어 작용 조종성
            flashL.SetActive(false); flashR.SetActive(false); gunBarrelLExtended.SetActive(false); gunBarrelRExtended.SetActive(false);
            flashLExtended.SetActive(false); flashRExtended.SetActive(false);
        }
        else
        {
            // AI pilotage starts in 0.5..1.0 and is later cycled by Pilotage_Manager; bombers
            // override it just below.
            pilotage = Random.Range(0.5f, 1.0f);   //nonePlayer 기체(아군, 적기) 작용 조종성
            // Random.Range with ints excludes the upper bound, so tactics are 0..3, matching the
            // four branches in Operation.
            flightTactics = Random.Range(0, 4);
        }

        //비행 난이도 및 기체에 대한 이동 속도 설정
        if (aircraftLevel == 0) { velocity_Aircraft = 0.4f; }   //복엽기 류(빠르나 가볍고 민감하여 탑승자 체감은 느림)
        if (aircraftLevel == 1) { velocity_Aircraft = 0.45f; }   //Fw 187 전투기
        if (aircraftLevel == 2) { velocity_Aircraft = 0.5f; }    //MiG 대공 전투기
        if (aircraftLevel == 3) { velocity_Aircraft = 0.9f; }    //Rafale 최신 전투기
        // Checked after the level table so the bomber values always win over aircraftLevel.
        if (isBomber) { pilotage = Random.Range(0.2f, 0.35f); velocity_Aircraft = 0.3f; }    //폭격 임무기 (일부 예외적 중시형 기체 제외 기본 민첩성이 매우 낮음)

        // velocity_Advanced is the speed actually used for movement; velocity_Aircraft only seeds
        // it.
        velocity_Advanced = velocity_Aircraft;

        // AI planes on the player side search for targets only after this 5 s delay; enemy planes
        // search from the first frame regardless.
        Invoke("CombatReady", 5f);      //미션 시작 딜레이 후 AI 기체 자동 비행 및 탐색
    }



    void CombatReady() { combatReady = true; }



    void Init_Identification()
    {

        if (!isEnemy)   //병렬로 구동되는 CombatSystem과 동기화(가장 중요, 누락/overindexexc 에러 방지)       
        {
            // myID indexes the player-side arrays, so every later write to unitOn_Player,
            // isLive_Player and haveOwnTarget_Player depends on this call running first.
            myID = combat.UnregisteredID_Player();      //가용 가능한 서브 인덱스를 부여
            combat.unitOn_Player[myID] = true;          //대상 유닛 식별을 위한 인덱스 on/off                                         
            combat.isLive_Player[myID] = true;
            combat.isPlane_Player[myID] = true;
            combat.transform_Player[myID] = m_transform;

            if (isMissionPoint)     //민간인 피해지역 or 해상 활성화중 섬 근처 사전 배정
            {
                missionPlay.missionPoints_Player++;
            }
        }

        else
        {
            // Enemy IDs come from a separate pool, so the same number can be in use on both sides;
            // always pair myID with the array of the matching side.
            myID = combat.UnregisteredID_Enemy();
            combat.unitOn_Enemy[myID] = true;
            combat.isLive_Enemy[myID] = true;
            combat.isPlane_Enemy[myID] = true;
            combat.transform_Enemy[myID] = m_transform;
            // Only enemies set ID_AutoAim, and the player's auto-aim skips ID 0, so an enemy
            // registered with ID 0 can never be auto-aimed at.
            ID_AutoAim = myID;

            if (isMissionPoint)     //적진 활성화중 해상 or 전차 제2방어선 근처 사전 배정
            {
                missionPlay.missionPoints_Enemy++;
            }
        }


    }



    /// <summary>
    /// Each control surface eases back toward 0 every frame once moved; a value exactly 0 skips the
    /// update and leaves the last angle on the model.
    /// </summary>
    void SubWing_Manager()      //플레이어 입력에 대한 미세 조종 회복용(무리한 이동 후 복귀 감속 작용)
    {
        if (value_AileronL != 0)
        {
            point_AileronL.localEulerAngles = new Vector3(value_AileronL, 12f, 0f);
            // Rate is deltaTime*10, so at 60 fps about 17% of the deflection is removed per frame;
            // the rudder eases back twice as fast.
            value_AileronL = Mathf.Lerp(value_AileronL, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
        }

        if (value_AileronR != 0)
        {
            point_AileronR.localEulerAngles = new Vector3(value_AileronR, -12f, 0f);
            value_AileronR = Mathf.Lerp(value_AileronR, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
        }

        if (value_Elevator != 0)
        {
            point_Elevator.localEulerAngles = new Vector3(value_Elevator, 0f, 0f);
            value_Elevator = Mathf.Lerp(value_Elevator, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
        }

        if (value_Rudder != 0)
        {
            point_Rudder.localEulerAngles = new Vector3(0f, value_Rudder, 0f);
            value_Rudder = Mathf.Lerp(value_Rudder, 0f, Time.deltaTime * sensitivityOfValue * 0.2f);
        }
    }



    /// <summary>
    /// Acceleration ramps from 0.01 to about 1 within a second of holding, and resets the opposite
    /// direction to 0.01 so reversing starts slow.
    /// </summary>
    void Lever_Pull(float angle)    //기체가 아닌 직속 부모 0번 인덱스 대상 위치 및 보조 날개 기울기 조정
    {
        accelerationPush = 0.01f;
        if (accelerationPull < 1.0f) { accelerationPull += Time.deltaTime; }
        // Pitch rate is angle*pilotage*40*acceleration degrees per second, e.g. 0.425*1.5*40*1 =
        // 25.5 °/s for the player at full ramp.
        m_transform.Rotate(-angle * pilotage * Time.deltaTime * 40f * accelerationPull, 0f, 0f);

        // The deflection is only added while inside ±criticalAngle, so it can overshoot 40 by one
        // frame's step but never grow further.
        if (isPlayerControl && value_Elevator < criticalAngle && value_Elevator > -criticalAngle)
        {
            value_Elevator += Time.deltaTime * sensitivityOfValue * 3f;
        }
    }

    void Lever_Push(float angle)
    {
        accelerationPull = 0.01f;
        if (accelerationPush < 1.0f) { accelerationPush += Time.deltaTime; }
        m_transform.Rotate(angle * pilotage * Time.deltaTime * 40f * accelerationPush, 0f, 0f);

        if (isPlayerControl && value_Elevator < criticalAngle && value_Elevator > -criticalAngle)
        {
            value_Elevator -= Time.deltaTime * sensitivityOfValue * 1f;
        }
    }

    void Lever_TiltL(float angle)
    {
        accelerationTiltR = 0.01f;
        if (accelerationTiltL < 1.0f) { accelerationTiltL += Time.deltaTime; }
        // Roll uses a factor of 70 against 40 for pitch and 30 for yaw, so the same angle rolls
        // fastest.
        m_transform.Rotate(0f, 0f, angle * pilotage * Time.deltaTime * 70f * accelerationTiltL);

        if (isPlayerControl)
        {
            if (value_AileronL < criticalAngle && value_AileronL > -criticalAngle)
            {
                value_AileronL += Time.deltaTime * sensitivityOfValue * 3f;
            }
            if (value_AileronR < criticalAngle && value_AileronR > -criticalAngle)
            {
                value_AileronR -= Time.deltaTime * sensitivityOfValue * 3f;
            }
        }
    }

    void Lever_TiltR(float angle)
    {
        accelerationTiltL = 0.01f;
        if (accelerationTiltR < 1.0f) { accelerationTiltR += Time.deltaTime; }
        m_transform.Rotate(0f, 0f, -angle * pilotage * Time.deltaTime * 70f * accelerationTiltR);

        if (isPlayerControl)
        {
            if (value_AileronL < criticalAngle && value_AileronL > -criticalAngle)
            {
                value_AileronL -= Time.deltaTime * sensitivityOfValue * 3f;
            }
            if (value_AileronR < criticalAngle && value_AileronR > -criticalAngle)
            {
                value_AileronR += Time.deltaTime * sensitivityOfValue * 3f;
            }
        }
    }

    void Lever_TurnL(float angle)
    {
        accelerationTurnR = 0.01f;
        if (accelerationTurnL < 1.0f) { accelerationTurnL += Time.deltaTime; }
        m_transform.Rotate(0f, -angle * pilotage * Time.deltaTime * 30f * accelerationTurnL, 0f);

        if (isPlayerControl && value_Rudder < criticalAngle && value_Rudder > -criticalAngle)
        {
            value_Rudder += Time.deltaTime * sensitivityOfValue * 3f;
        }
    }

    void Lever_TurnR(float angle)
    {
        accelerationTurnL = 0.01f;
        if (accelerationTurnR < 1.0f) { accelerationTurnR += Time.deltaTime; }
        m_transform.Rotate(0f, angle * pilotage * Time.deltaTime * 30f * accelerationTurnR, 0f);

        if (isPlayerControl && value_Rudder < criticalAngle && value_Rudder > -criticalAngle)
        {
            value_Rudder -= Time.deltaTime * sensitivityOfValue * 3f;
        }
    }



    public void Reset_PullPushAcceleration() { accelerationPull = 0.01f; accelerationPush = 0.01f; }

    public void Reset_TiltAcceleration() { accelerationTiltL = 0.01f; accelerationTiltR = 0.01f; }

    public void Reset_TurnAcceleration() { accelerationTurnL = 0.01f; accelerationTurnR = 0.01f; }



    /// <summary>
    /// Values are compared after rounding to 0.1 units, giving a dead zone so a nearly level wing
    /// does not jitter between left and right.
    /// </summary>
    void Control_WingToHorizontality(float angle)   //기체 전체 롤 로직 하이 피치 기동 제어              
    {
        if (Mathf.Round(point_Left.position.y * 10f) > Mathf.Round(point_Right.position.y * 10f))
        {
            Lever_TiltL(angle);
        }
        if (Mathf.Round(point_Left.position.y * 10f) < Mathf.Round(point_Right.position.y * 10f))
        {
            Lever_TiltR(angle);
        }
    }

    void Control_MainBodyToHorizontally(float angle)
    {
        if (Mathf.Round(point_Front.position.y * 10f) > Mathf.Round(point_Behind.position.y * 10f))
        {
            Lever_Push(angle);
        }
        if (Mathf.Round(point_Front.position.y * 10f) < Mathf.Round(point_Behind.position.y * 10f))
        {
            Lever_Pull(angle);
        }
    }

    void Control_WingToTarget(Vector3 target, float angle)      //주 날개 목표 지점 방향에 대한 롤 로직 (조건마다 다르게 적용하기 위한 분류)
    {
        // Distances are rounded to 0.2 units; when both round the same neither lever fires.
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5f) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 5f))
        {
            Lever_TiltR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5f) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 5f))
        {
            Lever_TiltL(angle);
        }
    }

    /// <summary>
    /// Both branches make the same choice, so the upright and inverted cases act alike here.
    /// </summary>
    void Control_WingToVerticality(Vector3 target, float angle)     //주 날개 목표 지점에 대한 좌우 수직 기울기 로직 (조건마다 다르게 적용하기 위한 분류)
    {
        //머리 부분이 위로 올라간 정방향 기울기 상태(일반 수직 위치 기울기 조종)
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

        //머리 부분이 아래로 내려온 역방향 기울기 상태(수직 위치 기울기 조종)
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

    void Control_WingToVerticalityMax(Vector3 target, float angle)      //주 날개 목표 지점에 대한 최대 수직 기울기 로직 (Vector 좌표차로 인한 Tilt 방식)
    {
        //머리 부분이 위로 올라간 정방향 기울기 상태(Tilt max 로직)
        if (point_Up.position.y > point_Down.position.y)
        {
            if (point_Left.position.y < point_Right.position.y)
            {
                Lever_TiltL(angle);
            }
            if (point_Left.position.y > point_Right.position.y)
            {
                Lever_TiltR(angle);
            }
        }

        //머리 부분이 아래로 내려온 역방향 기울기 상태(반대 방향 수직 Tilt max 로직)
        if (point_Up.position.y < point_Down.position.y)
        {
            // Inverted flight flips the roll direction compared with the upright case above.
            if (point_Left.position.y < point_Right.position.y)
            {
                Lever_TiltR(angle);
            }
            if (point_Left.position.y > point_Right.position.y)
            {
                Lever_TiltL(angle);
            }
        }
    }

    void Control_HeadToTarget(Vector3 target, float angle)      //기체 상하부 목표 지점 방향에 대한 피치 로직
    {
        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5f) < Mathf.Round(Vector3.Distance(point_Down.position, target) * 5f))
        {
            Lever_Pull(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5f) > Mathf.Round(Vector3.Distance(point_Down.position, target) * 5f))
        {
            Lever_Push(angle);
        }
    }

    void Control_WingToTargetByTurning(Vector3 target, float angle)     //주 날개에 대한 목표 지점 방향으로의 요 로직
    {
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10f) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 10f))
        {
            Lever_TurnR(angle);
        }
        if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10f) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 10f))
        {
            Lever_TurnL(angle);
        }
    }
    //source https://docs.unity3d.com/ScriptReference/Mathf.Round.html

    //기체 요, 피치, 롤 제어를 특정 목표 지점에 대하여 세분화 하여 적용
    void FlightToTarget(Vector3 myTarget)
    {
        //기체 좌우 X 축 기본 공통 가속도 적용
        //source https://docs.unity3d.com/ScriptReference/Vector3.Lerp.html
        m_transform.position = Vector3.Lerp(m_transform.position,
        m_transform.TransformPoint(Vector3.forward * 10.0f), Time.deltaTime * velocity_Advanced);

        /////////////////////////기본 조종 방식         
        //비행기의 동체는 수평면인 aceLine(point) 대상 좌우 대칭 구조를 이룸
        //aceLine(point)는 입체 구조상 공간이 아닌 동체에 붙어서 이동하는 수평면적 속성 부여(mechanic)
        //source https://docs.unity3d.com/ScriptReference/Vector3.Angle.html

        //target이 하이 피치 상공에 있는 경우 좌우 회전 없이 정방향 수평 피치 회전 각도 산정
        //기체의 절대 좌표 수준에서의 시선 방향을 향하는 vector(임의 지점 확장 합산) vs. 상대 목표 vector 각도 계산

        //tilt(mechanic) : 무기 장착 유닛이 수평면 vs. 수직면 사이에서 각도에 따라 주 날개의 평형 조정 등
        //aceRadius(point) : ace가 평형을 유지하는 지점(point)에서 동체 앞부분(point_Front)과 날개의 끝점(point_Up/Down)이 수직 방향으로 교차하는 궤도
        //wing이 vector_target을 향하도록 함
        //aceLine에서 수직으로 내려보아 body의 앞/뒤 방향 point(facing, counterpart)가 등거리에서
        //vector_target이라도 해도 target이 point(up_down)에 가까이 있으면 pull


        //main body가 vector_target을 향하게 함


        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleOutofSight)
        {
            //서로 이동 하에 상승 중인데 목표가 공중에 치우쳐 있는 경우 해면/지표로 최대한 낮춤

            //x 축과 z 축은 기존 목표 그대로
            targetOnHorizon.x = myTarget.x;
            if (m_transform.position.y > altitudeLimit)
            {
                // Above altitudeLimit the height is pulled toward the center: e.g. plane at 400
                // and center at 50 gives (400+50+50)*0.33 = 165.
                targetOnHorizon.y = (m_transform.position.y + point_Center.position.y + point_Center.position.y) * 0.33f;
            }
            //subc flight에 대해 별도로 설정되는 지하 해면 또는 지표면 아래로의 직선 강하 방지
            else if (m_transform.position.y < altitudeLowLimit)
            {
                // Below altitudeLowLimit the height stays near the plane's own: e.g. plane at 30
                // and center at 50 gives (30+30+50)*0.33 ≈ 36.3.
                targetOnHorizon.y = (m_transform.position.y + m_transform.position.y + point_Center.position.y) * 0.33f;
            }
            else
            {
                targetOnHorizon.y = m_transform.position.y;
            }
            targetOnHorizon.z = myTarget.z;


            //targetOnHorizon(시선 수평 상쇄 조정 목표 vector 지점)에 대하여 pitch는 적절하게 조절
            if (Vector3.Distance(point_Up.position, targetOnHorizon) < Vector3.Distance(point_Down.position, targetOnHorizon))
            {
                // When the substitute point is on the canopy side a firm pull is used; otherwise
                // the finer pitch control handles it.
                Lever_Pull(0.425f);
            }
            else
            {
                Control_HeadToTarget(targetOnHorizon, 0.1f);    //조종의 간섭(pitch에 대한 관여)
            }

            //wing과 body를 수평 방향으로 조정함 Wing : roll / Body : yaw
            //보완적 동시 작동 체계
            Control_WingToVerticality(targetOnHorizon, 1.2f);
            Control_WingToTargetByTurning(targetOnHorizon, 1.5f);

        } //기체 좌우 틸트 수직 vs. 수평 목표 vector 각도 계산






        //target이 angleOutofSight 이하, angleHigh 초과 각도에 있는 경우 수평한 각도에서 좌우 회전 산정
        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleOutofSight &&
        Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleHigh)
        {
            //본체가 겪는 중력과 원심력을 인간 조종사개념의 체감 기준으로 설정
            //main body의 pitch에 대한 aileron(날개 전체에 대한 roll 관여)의 조정
            //tick에서 main body가 날개 전체에 대한 pitch tilt의 영향을 보지 못하지만(세로 방향 무관)
            //Vector 간 상대값을 파악하는 메소드가 따로 존재

            //수평 롤 Wing/tilt 방식 추진 기체의 수직 기준 pitch pull/push 비행 조종
            if (Vector3.Distance(point_Up.position, myTarget) < Vector3.Distance(point_Down.position, myTarget))
            {
                Lever_Pull(0.425f);
            }
            else
            {
                Control_HeadToTarget(myTarget, 0.1f);    //조종의 간섭(obstacle) : 엔진 추력
            }

            //Wing과 Body의 수직, 수평 각도 조정, 직각에 가까운 선회를 위한 별도 자세 제어
            Control_WingToVerticality(myTarget, 1.2f);
            Control_WingToTargetByTurning(myTarget, 1.2f);
        }




        //목표가 angleHigh 이하, angleLow 초과 각도에 있는 경우의 감도(맞기 직전의 조종 방식)
        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleHigh &&
        Vector3.Angle(myTarget - m_transform.position, m_transform.forward) > angleLow)
        {
            if (Vector3.Distance(point_Up.position, myTarget) < Vector3.Distance(point_Down.position, myTarget))
            {
                Control_WingToTarget(myTarget, 0.5f);
                Lever_Pull(0.4f);
            }
            else
            {
                Control_HeadToTarget(myTarget, 0.1f);
            }

            Control_WingToTarget(myTarget, 0.5f);
            Control_WingToTargetByTurning(myTarget, 0.05f);
        }






        //목표가 바로 앞에 있는 경우 각도 보정 피치와 수평 날개 정렬 요
        if (Vector3.Angle(myTarget - m_transform.position, m_transform.forward) <= angleLow)
        {
            Control_WingToTarget(myTarget, 0.1f);
            Control_WingToTargetByTurning(myTarget, 0.15f);
            Control_HeadToTarget(myTarget, 0.1f);
            Control_WingToHorizontality(1.2f);
        }

        // Bombers also get a strong wing-leveling pull each frame on top of the band steering,
        // which keeps their turns flat.
        if (isBomber)
        {
            Control_WingToHorizontality(5f);
            Control_WingToTargetByTurning(myTarget, 0.9f);
        }   //기체 전체 기준 위 방향(상공 정 방향)의 tilt 조정 동시 적용
    }

    void Operation()
    {
        //////////////////////////////////////////////////////아군 유닛 알고리즘
        if (!isEnemy)
        {
            // Without a target the plane flies back to its origin; for this side the search itself
            // waits for combatReady.
            if (combat.haveOwnTarget_Player[myID] == false)         //교량 유닛등의 사전 목표 배정 상태가 아닐 시
            {
                if (combatReady)
                {
                    combat.FindMyAirTarget_Player(myID);            //교전 유닛간 상대 유닛 목표 설정
                }
                //목표가 없을 때는 출발 원점으로 비행
                FlightToTarget(myOriginPosition);
            }


            else
            {
                //현재 가장 가까운 목표물 정보
                myTargetTransform = combat.GetMyAirTargetTransform_Player(myID);

                //목표 유닛으로 표적 초기화(false는 초기형 타입)
                //목표의 산탄 및 사망, nonePlayer unit의 사망시(SetActive 방식의 시각적 비활성화는 ObjectPool)
                if (combat.isLive_Enemy[combat.myAirTargetID_Player[myID]] == false ||
                myTargetTransform == null)
                {
                    combat.haveOwnTarget_Player[myID] = false;
                }


                // Fires only when the target's nose point is closer to this plane's front point
                // than to its behind point, meaning the target is ahead.
                if (myTargetTransform != null)      //목표 유닛이 살아 있는 경우 discrete search(not linear) //체인 chain linked data set
                {
                    //유닛 간의 교전 중, 적의 전방에 포착된 경우
                    if (Vector3.Distance(point_Front.position,          //내기체 스코핑 판단을 위한 정면 point, 목표 vector point -> 전방
                    myTargetTransform.TransformPoint(Vector3.forward * headDistance))
                    <
                    Vector3.Distance(point_Behind.position,              //내기체 정면 point, 적기 스코핑 판단을 위한 전방을 벗어난 point -> 후방
                    myTargetTransform.TransformPoint(Vector3.forward * headDistance)))
                    {
                        AttackMyTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance));        //목표물 공격
                    }

                    currentEnemyID = combat.myAirTargetID_Player[myID];     //의도적 전환 찰나 끼어 들더라도 제자리 반복 유도, 앰비규어스 고려

                    if (flightTactics == 0) { FlightToTarget(
                    myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }      //목표물 추적 기동    

                    // Tactics 1 to 3 aim at an offset point until within 250 units, then chase the
                    // target directly; enemies switch at 150 units.
                    if (flightTactics == 1) { if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 250f)
                    { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                    else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.right * 200f + Vector3.up * 20f)); } }
                    //30을 넣으면 수직 목표 지점이나 사실상 무시 or 후진스러운 비행 결과

                    if (flightTactics == 2) { if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 250f)
                    { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                    else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.right * -200f + Vector3.up * 20f)); }}

                    if (flightTactics == 3) { if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 250f)
                    { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                    else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.up * 20f)); }}
                }     
            }
        }

        //////////////////////////////////////////////////즉석 유닛 추가 시 알고리즘 구현용 적기 전용 유닛 추적 함수 별도 등록
        else
        {
                if (combat.haveOwnTarget_Enemy[myID] == false)
                {
                    // Enemies search again every frame while they have no target, with no
                    // combatReady wait.
                    combat.FindMyAirTarget_Enemy(myID); FlightToTarget(myOriginPosition); }
                else
                {
                    myTargetTransform = combat.GetMyAirTargetTransform_Enemy(myID);
                    if (combat.isLive_Player[combat.myAirTargetID_Enemy[myID]] == false || myTargetTransform == null)
                    { combat.haveOwnTarget_Enemy[myID] = false; }
                    if (myTargetTransform != null)
                    {
                        if (Vector3.Distance(point_Front.position, myTargetTransform.TransformPoint(Vector3.forward * headDistance)) <
                        Vector3.Distance(point_Behind.position, myTargetTransform.TransformPoint(Vector3.forward * headDistance)))
                        { AttackMyTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }

                        currentEnemyID = combat.myAirTargetID_Enemy[myID];

                        if (flightTactics == 0)
                        { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }      //목표물 추적 기동

                        if (flightTactics == 1) { if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 150f)
                        { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                        else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.right * 100f + Vector3.up * 20f)); } }
                        //30을 넣으면 수직 목표 지점이나 사실상 무시 or 후진스러운 비행 결과

                        if (flightTactics == 2)
                        {
                            if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 150f)
                            { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                            else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.right * -100f + Vector3.up * 20f)); }
                        }

                        if (flightTactics == 3)
                        {
                            if (Vector3.Distance(m_transform.position, myTargetTransform.position) < 150f)
                            { FlightToTarget(myTargetTransform.TransformPoint(Vector3.forward * headDistance)); }
                            else { FlightToTarget(myTargetTransform.TransformPoint(Vector3.up * 100f)); }
                        }


                    }
                }            
        }
    }

    void AttackMyTarget(Vector3 myTarget)
    {
        // Fires only inside a 4.2° cone and under 120 units of range.
        if (Vector3.Angle(m_transform.forward, myTarget - m_transform.position) < angleFire &&
        Vector3.Distance(m_transform.position, myTarget) < 120f)
        {
            time_Fire += Time.deltaTime;
            if (time_Fire > wait_Fire)
            {
                time_Fire = 0f;
                count_Fire++;
                // After six shots the target is dropped, forcing a fresh search; the burst count
                // then resets on the seventh tick without firing.
                if (count_Fire < 7)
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

                        // Volume is raised only on the right-gun shot; outside the cone it fades
                        // at 1.5 per second.
                        source_GunfireSound.volume = 0.35f;
                    }
                }
                else
                {
                    if (!isEnemy) { combat.haveOwnTarget_Player[myID] = false; }
                    else { combat.haveOwnTarget_Enemy[myID] = false; }
                    count_Fire = 0;
                }
            }
        }
        else { if (source_GunfireSound.volume > 0) { source_GunfireSound.volume -= Time.deltaTime * 1.5f; } }
    }



    void FieldOfView_Manager() { if (Camera.main.fieldOfView != 60f) { Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60f, Time.deltaTime * 0.35f); } }



    public void PlayerGunfireOn()
    {
        // With the extended gun each shot uses two bullets, so the count can reach -1 when only
        // one bullet is left.
        if (missionPlay.num_Bullets > 0)
        {
            time_Fire += Time.deltaTime;
            if (time_Fire > wait_Fire)
            {
                if (!seletedGunLR)
                {
                    Instantiate(bullet, point_GunL.position, point_GunL.rotation);
                    missionPlay.num_Bullets--;
                    seletedGunLR = true;

                    //extended laser barrel
                    if (extendedGunActivated)
                    {
                        Instantiate(bullet, point_GunLExtended.position, point_GunLExtended.rotation);
                        missionPlay.num_Bullets -= 1;
                    }
                    // Returning here skips the reset of time_Fire, so after a left shot the right
                    // gun fires on the next frame; the pair then waits for wait_Fire.
                    return;
                }

                Instantiate(bullet, point_GunR.position, point_GunR.rotation);
                missionPlay.num_Bullets--;
                seletedGunLR = false;

                if (extendedGunActivated)
                {
                    Instantiate(bullet, point_GunRExtended.position, point_GunRExtended.rotation);
                    missionPlay.num_Bullets -= 1;
                }
                time_Fire = 0;
            }
            // While firing, the view zooms to 19.5°; FieldOfView_Manager eases it back toward 60
            // afterwards.
            if (Camera.main.fieldOfView > 20) { Camera.main.fieldOfView = 19.5f; }
        }
    }

    /// <summary>
    /// No delay between rockets: one goes out on each call while any remain, alternating guns with
    /// the same flag the machine guns use.
    /// </summary>
    public void PlayerRocketfireOn()
    {
        if (missionPlay.num_Rockets > 0)
        {
            if (!seletedGunLR)
            {
                Instantiate(rocket, point_GunL.position, point_GunL.rotation);
                missionPlay.num_Rockets--;
                seletedGunLR = true;
            }
            else
            {
                Instantiate(rocket, point_GunR.position, point_GunR.rotation);
                missionPlay.num_Rockets--;
                seletedGunLR = false;
            }
        }
    }



    /// <summary>
    /// The falling plane keeps 90% of its forward speed and rolls at 35 °/s; once it is inverted
    /// its nose is also rotated down.
    /// </summary>
    void FallToLand()
    {
        if (!stopMoving)
        {
            m_transform.position = Vector3.Lerp(m_transform.position,
            m_transform.TransformPoint(Vector3.forward * 10.0f), Time.deltaTime * velocity_Advanced * 0.9f);
            m_transform.Rotate(0f, 0f, Time.deltaTime * 35f);
            if (point_Up.position.y < point_Down.position.y)
            {
                m_transform.Rotate(Time.deltaTime * -15f, 0f, 0f);
            }
        }
    }



    void HP_Manager()
    {
        // Runs every live frame, but isLive turns false here, so the Update guard stops it from
        // running again and the counters are lowered once.
        if (myHP <= 0)
        {
            isLive = false; source_EngineSound.volume = 0f; smoke.SetActive(true);

            if (!isEnemy)   //자군에 대한 처리(비병렬 작동 방지)
            {
                combat.unitOn_Player[myID] = false;     //유닛 정보 배열 초기화
                combat.isLive_Player[myID] = false;

                if (isMissionPoint)     //섬 근방에서의 해상 or 전차 진지 구조기
                { missionPlay.missionPoints_Player--; }

                if (isPlayerControl)
                {
                    // Losing the player sets the player's mission points to zero, whatever the
                    // other planes still hold.
                    missionPlay.missionPoints_Player = 0;      //플레이어 손실시 모든 마지노선 붕괴 패널티
                    Camera.main.fieldOfView = 60f;              //extended gun 응답성 유지를 위한 확장 시야 초기화
                    if (flashL.activeSelf) { flashL.SetActive(false); }
                    if (flashR.activeSelf) { flashR.SetActive(false); }

                    if (extendedGunActivated)
                    {
                        if (flashLExtended.activeSelf) { flashLExtended.SetActive(false); }
                        if (flashRExtended.activeSelf) { flashRExtended.SetActive(false); }
                    }
                }
            }

            else    //적기에 대한 처리(비병렬 작동 방지)
            {
                combat.unitOn_Enemy[myID] = false;      //유닛 정보 배열 초기화
                combat.isLive_Enemy[myID] = false;


                if (isMissionPoint) //전차부대 호위 임무 및 섬 근방의 대지 방어선 유지기
                { missionPlay.missionPoints_Enemy--; }
            }
        }

        // The Delete key sets the player's HP to zero; the next frame then runs the loss logic.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            if (isPlayerControl) { myHP = 0; }
        }
    }

    void PlayerControl_Manager()
    {
        // Input between ±0.4 and ±0.5 moves nothing and resets nothing, so the acceleration is
        // held at its last value.
        if (verticalValue > 0.5f) { Lever_Push(verticalValue * 0.2f); } 
        if (verticalValue < -0.5f) { Lever_Pull(-verticalValue * 0.5f); } 
        if (verticalValue <= 0.4f && verticalValue >= -0.4f) { Reset_PullPushAcceleration(); }

        if (horizontalValue < -0.5f) { Lever_TiltL(-horizontalValue * 0.8f); } 
        if (horizontalValue > 0.5f) { Lever_TiltR(horizontalValue * 0.8f); } 
        if (horizontalValue <= 0.4f && horizontalValue >= -0.4f) { Reset_TiltAcceleration(); } 

        if (missionPlay.readyMSI)
        {
            //기체 좌우 기울기 방식
            if (Input.acceleration.x < -0.1f)
            {
                m_transform.Rotate(0f, 0f, 1f * pilotage * Time.deltaTime * 40f);
            }
            if (Input.acceleration.x > 0.1f)
            {
                m_transform.Rotate(0f, 0f, -1f * pilotage * Time.deltaTime * 40f);
            }

            if (turnLeftByDevice) { Lever_TurnL(0.5f); }

            if (turnRightByDevice) { Lever_TurnR(0.5f); } 

            if (tiltLeftByButton) { Lever_TiltL(0.9f); } 
            if (tiltRightByButton) { Lever_TiltR(0.9f); }

            if (pullByButton) { Lever_Pull(0.9f); }        
            if (pushByButton) { Lever_Push(0.3f); }                  
        }
        
        //PC 키보드의 경우 임계값 정지 방지를 위한 Reset Acceleration Up 필요
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Key inputs use large angles, so at full ramp this pitches about 20*1.5*40 = 1200
            // °/s.
            Lever_Push(20f);        
        }
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            Reset_PullPushAcceleration();
        }


        if (Input.GetKey(KeyCode.DownArrow))
        {
            Lever_Pull(25f);                
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            Reset_PullPushAcceleration();
        }


        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Lever_TiltL(55f);
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            Reset_TiltAcceleration();
        }


        if (Input.GetKey(KeyCode.RightArrow))
        {
            Lever_TiltR(55f);
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            Reset_TiltAcceleration();
        }


        if (Input.GetKey(KeyCode.Comma))
        {
            Lever_TurnL(0.1f);
        }

        if (Input.GetKey(KeyCode.Period))
        {
            Lever_TurnR(0.1f);
        }

        if (Input.GetKey(KeyCode.Space))
        {
            playerGunfireOn = true;
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            playerGunfireOn = false;
        }
    }

    void PlayerAutoAim()
    {
        // Nudges pitch and yaw toward the chosen enemy at 5 °/s; ID 0 or a null transform switches
        // it off.
        if (ID_AutoAim != 0 && combat.transform_Enemy[ID_AutoAim] != null)
        {
            //작동 조건 : 특정 적기와 조건 충족시 ID_AutoAim to myID == action ready
            if (Vector3.Distance(point_Up.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)) >
            Vector3.Distance(point_Down.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)))
            {
                m_transform.Rotate(Time.deltaTime * 5f, 0f, 0f);
            }
            if (Vector3.Distance(point_Up.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)) <
            Vector3.Distance(point_Down.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)))
            {
                m_transform.Rotate(Time.deltaTime * -5f, 0f, 0f);
            }
            if (Vector3.Distance(point_Left.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)) >
            Vector3.Distance(point_Right.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)))
            {
                m_transform.Rotate(0f, Time.deltaTime * 5f, 0f);
            }
            if (Vector3.Distance(point_Left.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)) <
            Vector3.Distance(point_Right.position, combat.transform_Enemy[ID_AutoAim].TransformPoint(Vector3.forward * 3.5f)))
            {
                m_transform.Rotate(0f, Time.deltaTime * -5f, 0f);
            }

        }
    }



    void OperationRange_Manager()
    {
        // Touching water (y below 0.1) sets HP to zero; the flag stops a second splash.
        if (m_transform.position.y < 0.1f && !COT_WaterEffect)
        {
            Instantiate(waterExplosion, m_transform.position, m_transform.rotation);
            COT_WaterEffect = true;
            myHP = 0;
        }

        //운용 가능 제한 영역 벗어난 유닛에 대하여
        if (!isPlayerControl)
        {
            // AI that goes past operationRange flies back to the center for 5 s and then resumes
            // normal operation; the flag blocks a second timer from starting.
            if (Vector3.Distance(m_transform.position, point_Center.position) > operationRange && !returnToCenter)
            {
                returnToCenter = true;
                Invoke("ReleaseReturnToCenter", 5.0f);
            }
            if (m_transform.position.y < altitudeLowLimit)
            {
                m_transform.Rotate(Time.deltaTime * -35f, 0f, 0f);
            }
        }
        else
        {
            // The player is steered back toward the center every frame while above 1.2 *
            // altitudeLimit (420) or out of range.
            if (m_transform.position.y > altitudeLimit * 1.2f ||
            Vector3.Distance(m_transform.position, point_Center.position) > operationRange)
            {
                FlightToTarget(point_Center.position);
            }
        }
    }

    void ReleaseReturnToCenter() { returnToCenter = false; }



    void View_Manager()
    {
        // Every component is set before the vector is used, so the compiler accepts it without
        // initialization.
        Vector3 newPosition;        //NaN value 방지를 위한 복사값(mirror) 초기화
        if (!missionPlay.missionFinished)       //실시간 임무 진행 동안 플레이어 미션 포착
        {
            pos_View.position = Vector3.Lerp(pos_View.position, m_transform.TransformPoint(Vector3.forward * -0.75f + Vector3.up * 0.2f), Time.deltaTime * 7f);
            pos_View.rotation = Quaternion.Lerp(pos_View.rotation, m_transform.rotation, Time.deltaTime * 15f);
        }
        //////임무 종료 감시 단계에서 플레이어 임무 포착
        else
        {
            //임무 종료시 목표 유닛과 시선 거리가 벌어져 있는 경우 즉시 앞쪽으로 이동
            if (Vector3.Distance(m_transform.position, pos_View.position) > 100f)
            {
                // Once the mission ends and the camera is over 100 units away, it jumps 20 units
                // ahead of the plane with a random sideways offset and a floor of 10 in height;
                // when close it only turns to look at the plane.
                newPosition.x = m_transform.TransformPoint(Vector3.forward * 20.0f).x;     //보조 mirror vector 삽입 후
                newPosition.y = m_transform.TransformPoint(Vector3.forward * 20.0f
                +Vector3.right * Random.Range(-5f, 5f)).y;      //촬영 화면 흔들림 연출 (고도)
                if (newPosition.y < 10f) { newPosition.y = 10f; }   //촬영 화면 최저 고도 보정
                newPosition.z = m_transform.TransformPoint(Vector3.forward * 20.0f).z;
                pos_View.position = newPosition;
            }
                
            //추적 음영
            else
            {
                pos_View.LookAt(m_transform.position);
            }
        }
    }



    void GunfireEffects_Manager()
    {
        if (isPlayerControl)
        {
            if (playerGunfireOn)
            {
                if (missionPlay.num_Bullets > 0)
                {
                    source_GunfireSound.volume = 1f;

                    if (!flashL.activeSelf) { flashL.SetActive(true); }
                    if (!flashR.activeSelf) { flashR.SetActive(true); }

                    //동일한 발사 효과 파티클 시스템 활성화 이하 동문
                    if (extendedGunActivated)
                    {
                        if (!flashLExtended.activeSelf) { flashLExtended.SetActive(true); }
                        if (!flashRExtended.activeSelf) { flashRExtended.SetActive(true); }
                    }
                }
                else
                {                    
                    source_GunfireSound.volume = 0f;

                    if (flashL.activeSelf) { flashL.SetActive(false); }
                    if (flashR.activeSelf) { flashR.SetActive(false); }

                    if (extendedGunActivated)
                    {
                        if (flashLExtended.activeSelf) { flashLExtended.SetActive(false); }
                        if (flashRExtended.activeSelf) { flashRExtended.SetActive(false); }
                    }
                }
            }
            else
            {
                source_GunfireSound.volume = 0f;

                if (flashL.activeSelf) { flashL.SetActive(false); }
                if (flashR.activeSelf) { flashR.SetActive(false); }

                if (extendedGunActivated)
                {
                    if (flashLExtended.activeSelf) { flashLExtended.SetActive(false); }
                    if (flashRExtended.activeSelf) { flashRExtended.SetActive(false); }
                }
            }
        }
        
    }



    void FlightEffects_Manager()
    {
        //랙 보정치
        m_transform.Rotate(Time.deltaTime * Random.Range(-fineAngle, fineAngle), Time.deltaTime * Random.Range(-fineAngle, fineAngle),
        Time.deltaTime * Random.Range(-fineAngle, fineAngle));

        // Shown altitude is the y position times 10, cut to an integer.
        missionPlay.altitude = (int)(m_transform.position.y * 10f);
    }

    void SoundEffects_Manager()
    {
    }

    void GravityEffects_Manager()
    {
    }

    void PassEffect_Manager()
    {

        // A pass-by effect shows when an AI plane comes within 8 units of the view, at most once
        // every 3 s per plane.
        if (!activate_PassEffect && Vector3.Distance(m_transform.position, pos_View.position) < 8f)
        {
            activate_PassEffect = true;

            if (!isBomber) { Instantiate(passEffect_Fighter, m_transform.position, m_transform.rotation); }

            else { Instantiate(passEffect_Bomber, m_transform.position, m_transform.rotation); }

            Invoke("ReleasePassEffectLock", 3f);
        }

    }

    void ReleasePassEffectLock() { activate_PassEffect = false; }



    public void Activate_PlayerExtendedGun()
    {
        if (isPlayerControl)
        {
            extendedGunActivated = true;
            gunBarrelLExtended.SetActive(true);
            gunBarrelRExtended.SetActive(true);
        }
    }



    /// <summary>
    /// Every 7 s pilotage steps up by 0.1 and wraps to 0.5 past 1.0, cycling AI handling, including
    /// a bomber's low start value.
    /// </summary>
    void Pilotage_Manager()
    {
        time_Pilotage += Time.deltaTime;
        if (time_Pilotage > wait_Pilotage)
        {
            pilotage += 0.1f;
            if (pilotage > 1f) { pilotage = 0.5f; }
            time_Pilotage = 0f;
        }

    }



    void OnTriggerEnter(Collider other)
    {
        if (!isEnemy)
        {
            // An enemy bullet or enemy plane takes 50 HP from the player, so two hits bring it
            // down; other planes on the player side are lost at once.
            if (other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("Enemy"))
            {
                if (isPlayerControl) { myHP -= 50; }
                else { myHP = 0; }

                if (!COT_AirExplosion)
                {
                    Instantiate(airExplosion, m_transform.TransformPoint(Vector3.forward * 1f), m_transform.rotation);
                    COT_AirExplosion = true;
                }
            }
        }
        //적기 : player 및 전함 포격 조우
        else
        {
            if (other.gameObject.CompareTag("PlayerBullet") || other.gameObject.CompareTag("Player"))
            {
                myHP = 0;
                if (!COT_AirExplosion)
                {
                    Instantiate(airExplosion, m_transform.TransformPoint(Vector3.forward * 0.7f), m_transform.rotation);
                    COT_AirExplosion = true;
                }
            }
        }

        if (other.gameObject.CompareTag("Land"))
        {
            // Hitting land also freezes the falling motion.
            myHP = 0; stopMoving = true; if (!COT_LandExplosion)
            {
                Vector3 explosionPos = m_transform.TransformPoint(Vector3.forward * -0.5f);
                // Quaternion.Euler(Vector3.up) is a rotation of 1° around x, close to upright.
                Instantiate(landExplosion, explosionPos, Quaternion.Euler(Vector3.up));
                COT_LandExplosion = true;
            }
        }
    }

    void Update()
    {
        // Registration runs on the first Update rather than in Awake, so CombatManager_LE is read
        // only after every object's Awake has run; myID is not valid before this frame.
        if (!COT_InitIdentification)
        {
            Init_Identification();      //play mode와 무관하게 동기 식별 지표가 결여된 적기 기체에 상대 식별 정보 부여 및 교전 관리 대기    
            COT_InitIdentification = true;
        }
            

        //실시간 조정
        if (isLive)
        {
            HP_Manager();
            OperationRange_Manager();
            GunfireEffects_Manager();
            if (!isPlayerControl)   //AI
            {
                if (!returnToCenter)    //사용 가능 범위 벗어난 유닛 제어
                {
                    Operation();
                }
                else
                {
                    FlightToTarget(point_Center.position);
                }
                Pilotage_Manager();

            }

            else    //플레이어
            {
                PlayerControl_Manager();
                PlayerAutoAim();

                FlightEffects_Manager();
                View_Manager();
                FieldOfView_Manager();      //충분한 줌 아웃 촬영
                GravityEffects_Manager();
                SoundEffects_Manager();
                SubWing_Manager();      //roll / yaw / pitch 비행 조종의 복원력 연산 (반복 작동)

                if (missionPlay.missionFinished) { playerGunfireOn = false; }

                if (playerGunfireOn) { PlayerGunfireOn(); }

                // The player never stops: each frame it closes deltaTime*velocity_Advanced of the
                // gap to a point 10 units ahead, e.g. 0.45*0.016*10 ≈ 0.07 units per frame at
                // level 1 and 60 fps.
                m_transform.position = Vector3.Lerp(m_transform.position,
                m_transform.TransformPoint(Vector3.forward * 10.0f), Time.deltaTime * velocity_Advanced);       //Player must keep advancing
            }

        }
        else
        {
            // Falling planes still run PassEffect_Manager below, so wrecks passing the view show
            // the effect.
            FallToLand();
        }

        if (!isPlayerControl)   //AI 기체가 시점 근처를 지나갈 때 통과 이펙트 실행
        {
            PassEffect_Manager();
        }

        // The G key turns on the extended gun; it has effect only on the player's plane.
        if (Input.GetKeyDown(KeyCode.G))
        {
            Activate_PlayerExtendedGun();
        }
    }
}
