using UnityEngine;

/// <summary>
/// One aircraft under the wing commander: it registers in a slot of its side, takes the
/// commander's all, formation and individual orders, and flies them (take off, land, return,
/// dogfight, bombing, formation flight) with the lever logic of the other aircraft files.
/// </summary>
public class Ctrl_Aircraft_FA : MonoBehaviour {

	public int type_Aircraft;
	// 0: Fighter, 1: Bomber, 2: Ground-attack Jet, 3: Helicopter
	public int signal_IsEnemy;
	// 0: OurForces, 1: Enemy

	public int viewNum_OurForces;
	public int viewNum_Enemy;

	public int flightOrder;
	// -1: Landing, 0: Return, 1: Taking Off, 2: Dogfight, 3: Bombing, 4: Formation Flight
	public int statusFlight;
	// 0: Waiting at base, 1: Flying, -1: Landing, -2: Destroyed

	public int signal_TakingOff;
	public int signal_Landing;
	public int signal_InAirport;
	public int signal_LandingGearOn;
	public int destination_TL;				// 이착륙 경로에서 향하는 지점 (0 ~ 3)

	public float angleFlap;
	public float angleAileronL;
	public float angleAileronR;
	public float angleElevator;
	public float angleRudder;
	public float angleTailWheel;

	public Transform point_Left;
	public Transform point_Right;
	public Transform point_Up;
	public Transform point_Down;
	public Transform point_RightWingWheel;
	public Transform point_TailWheel;
	public Transform point_Weapon;			// 폭탄, 로켓 투하 지점

	public Transform[] point_TLPath = new Transform[4];		// 이착륙 경로 0 ~ 3
	public Transform point_ReturnPoint;

	public GameObject bomb;
	public GameObject rocket;
	public GameObject explosion;

	public Texture image_TargetGreen;
	public Texture image_TargetRed;

	// --------------------------------------------------------------------------

	private Transform m_transform;
	private Rigidbody m_rigidbody;
	private Ctrl_WingCommander_FA wingCommand;
	private Ctrl_MainView_FA view;
	private Transform pos_View;
	private Transform gun;

	private int myHP = 100;

	private float pilotage = 1f;
	private float accelerationPull = 0.05f;
	private float accelerationPush = 0.05f;
	private float accelerationTiltL = 0.05f;
	private float accelerationTiltR = 0.05f;
	private float accelerationTurnL = 0.05f;
	private float accelerationTurnR = 0.05f;
	private float angleHigh = 10f;
	private float angleLow = 2f;

	private float velocity_Aircraft;		// 비행 속도 (초당)
	private float velocity_Advanced;		// 현재 속도
	private float velocity_Taxi = 60f;		// 지상 이동 속도
	private float velocity_Fall;

	private float sensitivityOfValue = 100f;
	private float criticalAngle = 40f;
	private float angleFlapDown = 30f;

	private float distance_Formation = 60f;		// 편대 간격
	private float distance_HoldFormation = 200f;	// 이 거리 안에서는 편대 위치를 유지한다.
	private float distance_Release = 1500f;		// 폭탄, 로켓 투하 거리
	private float angle_Release = 30f;
	private float waitRelease = 1.0f;
	private float timeRelease;

	private float distance_Gunfire = 950f;		// OnBoardGun_FA's firing range
	private float angle_Gunfire = 30f;			// OnBoardGun_FA's firing angle
	private float altitude_PullOut = 500f;		// below this with its nose down, it pulls out to level flight

	private int size_TI;
	private int signal_IsExplosion;
	private Vector3 position_LastFrame;

	// --------------------------------------------------------------------------

	void Awake () {
		size_TI = Screen.height / 30;
		m_transform = this.transform;
		position_LastFrame = m_transform.position;
		m_rigidbody = this.GetComponent<Rigidbody>();
		wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
		pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();
		view = pos_View.GetComponent<Ctrl_MainView_FA>();
		gun = this.gameObject.GetComponentInChildren<OnBoardGun_FA>().transform;

		if (type_Aircraft == 0){ velocity_Aircraft = 200f;}
		if (type_Aircraft == 1){ velocity_Aircraft = 150f; pilotage = 0.6f;}
		if (type_Aircraft == 2){ velocity_Aircraft = 300f;}
		if (type_Aircraft == 3){ velocity_Aircraft = 100f;}

		// An aircraft placed on its airfield waits at base with its gear down; one placed in the
		// air is already flying.
		if (signal_InAirport == 1){
			statusFlight = 0;
			signal_LandingGearOn = 1;
			velocity_Advanced = 0f;
		} else {
			statusFlight = 1;
			signal_LandingGearOn = 0;
			velocity_Advanced = velocity_Aircraft;
		}

		Register_WingCommander();
	}

	// --------------------------------------------------------------------------

	void Register_WingCommander(){
		if (signal_IsEnemy == 0){
			viewNum_OurForces = wingCommand.UnregisteredNumber_OurForces(type_Aircraft);
			wingCommand.transform_OurForces[viewNum_OurForces] = m_transform;
			wingCommand.type_OurForces[viewNum_OurForces] = type_Aircraft;
			wingCommand.Init_FormationNumAndOrder_OurForces(viewNum_OurForces, type_Aircraft);
			wingCommand.totalNum_OurForces++;
		} else {
			viewNum_Enemy = wingCommand.UnregisteredNumber_Enemy(type_Aircraft);
			wingCommand.transform_Enemy[viewNum_Enemy] = m_transform;
			wingCommand.type_Enemy[viewNum_Enemy] = type_Aircraft;
			wingCommand.Init_FormationNumAndOrder_Enemy(viewNum_Enemy, type_Aircraft);
			wingCommand.totalNum_Enemy++;
		}
		Update_Status(statusFlight);
	}

	// Every change of status goes to the commander, which then marks or clears the formation leader.
	void Update_Status(int status){
		statusFlight = status;
		if (signal_IsEnemy == 0){
			wingCommand.status_OurForces[viewNum_OurForces] = statusFlight;
			wingCommand.Init_FormationLeader_OurForces(viewNum_OurForces, type_Aircraft);
		} else {
			wingCommand.status_Enemy[viewNum_Enemy] = statusFlight;
			wingCommand.Init_FormationLeader_Enemy(viewNum_Enemy, type_Aircraft);
		}
	}

	// A leader that leaves its formation hands it over to the next available member.
	void Handover_Leader(int wasLeader){
		if (wasLeader == 0){
			return;
		}
		if (signal_IsEnemy == 0){
			wingCommand.Init_NewFormationLeader_OurForces(viewNum_OurForces, type_Aircraft);
		} else {
			wingCommand.Init_NewFormationLeader_Enemy(viewNum_Enemy, type_Aircraft);
		}
	}

	int IsLeader(){
		if (signal_IsEnemy == 0){
			return wingCommand.isLeader_OurForces[viewNum_OurForces];
		}
		return wingCommand.isLeader_Enemy[viewNum_Enemy];
	}

	// --------------------------------------------------------------------------
	// Orders

	void Order_Manager(){
		if (signal_IsEnemy == 0){
			if (wingCommand._updateAllWingCommandOrder_OurForces == 1){
				TakeOrder(wingCommand.allOrderByWingCommander_OurForces);
			}
			if (wingCommand._updateFormationWingCommandOrder_OurForces == 1 && wingCommand.formationNum_OurForces[viewNum_OurForces] == wingCommand.selectedFormationNum_OurForces){
				TakeOrder(wingCommand.formationOrderByWingCommander_OurForces);
			}
			if (wingCommand._updateIndividualWingCommandOrder_OurForces == 1 && wingCommand.selectedIndividualNum_OurForces == viewNum_OurForces){
				TakeOrder(wingCommand.individualOrderByWingCommander_OurForces);
			}
			flightOrder = wingCommand.flightOrder_OurForces[viewNum_OurForces];
		} else {
			if (wingCommand._updateAllWingCommandOrder_Enemy == 1){
				TakeOrder(wingCommand.allOrderByWingCommander_Enemy);
			}
			if (wingCommand._updateFormationWingCommandOrder_Enemy == 1 && wingCommand.formationNum_Enemy[viewNum_Enemy] == wingCommand.selectedFormationNum_Enemy){
				TakeOrder(wingCommand.formationOrderByWingCommander_Enemy);
			}
			if (wingCommand._updateIndividualWingCommandOrder_Enemy == 1 && wingCommand.selectedIndividualNum_Enemy == viewNum_Enemy){
				TakeOrder(wingCommand.individualOrderByWingCommander_Enemy);
			}
			flightOrder = wingCommand.flightOrder_Enemy[viewNum_Enemy];
		}
	}

	/// <summary>
	/// At base only a take-off order is taken, and a landing aircraft finishes its landing first;
	/// otherwise the order is kept for the flight logic.
	/// </summary>
	void TakeOrder(int order){
		if (statusFlight == -2 || statusFlight == -1){
			return;
		}
		if (statusFlight == 0){
			if (order != 1){
				return;
			}
			StartTakingOff();
		}
		if (signal_IsEnemy == 0){
			wingCommand.flightOrder_OurForces[viewNum_OurForces] = order;
		} else {
			wingCommand.flightOrder_Enemy[viewNum_Enemy] = order;
		}
	}

	void StartTakingOff(){
		signal_TakingOff = 1;
		signal_LandingGearOn = 1;
		destination_TL = 0;
		Update_Status(1);
	}

	void StartLanding(){
		signal_Landing = 1;
		signal_LandingGearOn = 1;
		destination_TL = 3;
		Update_Status(-1);
	}

	// --------------------------------------------------------------------------
	// Levers (the control surfaces follow each lever, and ease back in SubWing_Manager)

	void Lever_Pull(float angle){
		accelerationPush = 0.01f;
		if (accelerationPull < 1f){ accelerationPull += Time.deltaTime;}
		m_transform.Rotate(-angle * pilotage * Time.deltaTime * 40f * accelerationPull, 0f, 0f);
		if (angleElevator < criticalAngle && angleElevator > -criticalAngle){
			angleElevator += Time.deltaTime * sensitivityOfValue * 3f;
		}
	}

	void Lever_Push(float angle){
		accelerationPull = 0.01f;
		if (accelerationPush < 1f){ accelerationPush += Time.deltaTime;}
		m_transform.Rotate(angle * pilotage * Time.deltaTime * 40f * accelerationPush, 0f, 0f);
		if (angleElevator < criticalAngle && angleElevator > -criticalAngle){
			angleElevator -= Time.deltaTime * sensitivityOfValue * 1f;
		}
	}

	void Lever_TiltL(float angle){
		accelerationTiltR = 0.01f;
		if (accelerationTiltL < 1f){ accelerationTiltL += Time.deltaTime;}
		m_transform.Rotate(0f, 0f, angle * pilotage * Time.deltaTime * 70f * accelerationTiltL);
		Aileron_Tilt(1f);
	}

	void Lever_TiltR(float angle){
		accelerationTiltL = 0.01f;
		if (accelerationTiltR < 1f){ accelerationTiltR += Time.deltaTime;}
		m_transform.Rotate(0f, 0f, -angle * pilotage * Time.deltaTime * 70f * accelerationTiltR);
		Aileron_Tilt(-1f);
	}

	// Only rolls while the up marker is above the down marker, so the aircraft never tips past its
	// side.
	void Lever_TiltL_Max(float angle){
		accelerationTiltR = 0.01f;
		if (accelerationTiltL < 1f){ accelerationTiltL += Time.deltaTime;}
		if (point_Up.position.y > point_Down.position.y){
			m_transform.Rotate(0f, 0f, angle * pilotage * Time.deltaTime * 70f * accelerationTiltL);
			Aileron_Tilt(1f);
		}
	}

	void Lever_TiltR_Max(float angle){
		accelerationTiltL = 0.01f;
		if (accelerationTiltR < 1f){ accelerationTiltR += Time.deltaTime;}
		if (point_Up.position.y > point_Down.position.y){
			m_transform.Rotate(0f, 0f, -angle * pilotage * Time.deltaTime * 70f * accelerationTiltR);
			Aileron_Tilt(-1f);
		}
	}

	void Aileron_Tilt(float direction){
		if (angleAileronL < criticalAngle && angleAileronL > -criticalAngle){
			angleAileronL += direction * Time.deltaTime * sensitivityOfValue * 3f;
		}
		if (angleAileronR < criticalAngle && angleAileronR > -criticalAngle){
			angleAileronR -= direction * Time.deltaTime * sensitivityOfValue * 3f;
		}
	}

	void Lever_TurnL(float angle){
		accelerationTurnR = 0.01f;
		if (accelerationTurnL < 1f){ accelerationTurnL += Time.deltaTime;}
		m_transform.Rotate(0f, -angle * pilotage * Time.deltaTime * 30f * accelerationTurnL, 0f);
		if (angleRudder < criticalAngle && angleRudder > -criticalAngle){
			angleRudder += Time.deltaTime * sensitivityOfValue * 3f;
		}
	}

	void Lever_TurnR(float angle){
		accelerationTurnL = 0.01f;
		if (accelerationTurnR < 1f){ accelerationTurnR += Time.deltaTime;}
		m_transform.Rotate(0f, angle * pilotage * Time.deltaTime * 30f * accelerationTurnR, 0f);
		if (angleRudder < criticalAngle && angleRudder > -criticalAngle){
			angleRudder -= Time.deltaTime * sensitivityOfValue * 3f;
		}
	}

	// --------------------------------------------------------------------------
	// Control steps

	void Control_WingToHorizontality(float angle){
		if (Mathf.Round(point_Left.position.y * 10f) > Mathf.Round(point_Right.position.y * 10f)){
			Lever_TiltL(angle);
		}
		if (Mathf.Round(point_Left.position.y * 10f) < Mathf.Round(point_Right.position.y * 10f)){
			Lever_TiltR(angle);
		}
	}

	void Control_WingToTargetVertically(Vector3 target, float angle){
		if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5f) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 5f)){
			Lever_TiltR(angle);
		}
		if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 5f) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 5f)){
			Lever_TiltL(angle);
		}
	}

	void Control_WingToTarget(Vector3 target, float angle){
		if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 50f) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 50f)){
			Lever_TiltR_Max(angle);
		} else if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 50f) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 50f)){
			Lever_TiltL_Max(angle);
		} else {
			Lever_Pull(angle);
		}
	}

	void Control_HeadToTarget(Vector3 target, float angle){
		if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5f) < Mathf.Round(Vector3.Distance(point_Down.position, target) * 5f)){
			Lever_Pull(angle);
		}
		if (Mathf.Round(Vector3.Distance(point_Up.position, target) * 5f) > Mathf.Round(Vector3.Distance(point_Down.position, target) * 5f)){
			Lever_Push(angle);
		}
	}

	void Control_WingToTargetByTurning(Vector3 target, float angle){
		if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10f) > Mathf.Round(Vector3.Distance(point_Right.position, target) * 10f)){
			Lever_TurnR(angle);
		}
		if (Mathf.Round(Vector3.Distance(point_Left.position, target) * 10f) < Mathf.Round(Vector3.Distance(point_Right.position, target) * 10f)){
			Lever_TurnL(angle);
		}
	}

	/// <summary>
	/// Steers toward a point by its angle off the nose, as GeneralFlight_FA does: far off the nose
	/// hard rolling and pulling, nearer gentler corrections, and close to it fine aiming with the
	/// wings levelled.
	/// </summary>
	void FlightToTarget(Vector3 target){
		// Below altitude_PullOut with its nose down, it first pulls out toward level flight there
		// (not on the take-off path, which starts on the runway).
		if (signal_TakingOff == 0 && m_transform.position.y < altitude_PullOut && m_transform.forward.y < 0f){
			target = m_transform.position + new Vector3(m_transform.forward.x, 0f, m_transform.forward.z) * 1000f;
			target.y = altitude_PullOut;
		}
		float angleToTarget = Vector3.Angle(target - m_transform.position, m_transform.forward);

		if (angleToTarget > 120f){
			Lever_Pull(0.05f);
		}
		if (angleToTarget > angleHigh){
			if (Vector3.Distance(point_Up.position, target) < Vector3.Distance(point_Down.position, target)){
				Lever_Pull(0.6f);
			} else {
				Control_HeadToTarget(target, 0.3f);
			}
			Control_WingToTarget(target, 1.2f);
			Control_WingToTargetVertically(target, 0.2f);
			Control_WingToTargetByTurning(target, 1f);
		}
		if (angleToTarget <= angleHigh && angleToTarget > angleLow){
			Control_WingToTargetVertically(target, 0.5f);
			if (Vector3.Distance(point_Up.position, target) < Vector3.Distance(point_Down.position, target)){
				Lever_Pull(0.55f);
			} else {
				Control_HeadToTarget(target, 0.3f);
			}
			Control_WingToTargetByTurning(target, 0.15f);
		}
		if (angleToTarget <= angleLow){
			Control_WingToTargetVertically(target, 0.1f);
			Control_WingToTargetByTurning(target, 0.15f);
			Control_HeadToTarget(target, 0.1f);
			Control_WingToHorizontality(0.9f);
		}
	}

	// On the airfield the aircraft only turns about its own vertical axis and keeps level; it
	// slows down to turn tightly while the point is well off its nose.
	void TaxiToTarget(Vector3 target){
		Control_WingToTargetByTurning(target, 2f);
		Vector3 flatForward = new Vector3(m_transform.forward.x, 0f, m_transform.forward.z);
		Vector3 flatTarget = new Vector3(target.x - m_transform.position.x, 0f, target.z - m_transform.position.z);
		if (Vector3.Angle(flatForward, flatTarget) > 20f){
			velocity_Advanced = Mathf.Min(velocity_Advanced, velocity_Taxi * 0.2f);
		}
		if (flatForward != Vector3.zero){
			m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(flatForward), Time.deltaTime * 5f);
		}
		Vector3 pos = m_transform.position;
		pos.y = Mathf.Lerp(pos.y, target.y, Time.deltaTime * 5f);
		m_transform.position = pos;
	}

	// --------------------------------------------------------------------------
	// Take-off and landing along the airfield path

	float DistanceFlat(Vector3 a, Vector3 b){
		return Vector3.Distance(new Vector3(a.x, 0f, a.z), new Vector3(b.x, 0f, b.z));
	}

	/// <summary>
	/// To point 0 it taxis, to point 1 it runs up to flight speed along the runway, and past points
	/// 2 and 3 it climbs; after point 3 it is airborne with its gear up.
	/// </summary>
	void TakingOff(){
		Vector3 point = point_TLPath[destination_TL].position;

		if (destination_TL == 0){
			velocity_Advanced = velocity_Taxi;
			TaxiToTarget(point);
			if (DistanceFlat(m_transform.position, point) < 15f){
				destination_TL = 1;
			}
		} else if (destination_TL == 1){
			velocity_Advanced = Mathf.Min(velocity_Aircraft, velocity_Advanced + Time.deltaTime * velocity_Aircraft * 0.75f);
			TaxiToTarget(point);
			if (DistanceFlat(m_transform.position, point) < 30f){
				destination_TL = 2;
			}
		} else {
			velocity_Advanced = velocity_Aircraft;
			FlightToTarget(point);
			if (Vector3.Distance(m_transform.position, point) < 60f){
				if (destination_TL == 3){
					signal_TakingOff = 0;
					signal_InAirport = 0;
					signal_LandingGearOn = 0;
				} else {
					destination_TL = 3;
				}
			}
		}
	}

	// On the approach the aircraft is guided straight at the next path point with its wings level,
	// turning at most 40 degrees per second, so it glides down the path without overshooting it.
	void GuideToTarget(Vector3 target){
		Quaternion toTarget = Quaternion.LookRotation(target - m_transform.position);
		m_transform.rotation = Quaternion.RotateTowards(m_transform.rotation, toTarget, Time.deltaTime * 40f);
	}

	/// <summary>
	/// From point 3 it descends past point 2 to touch down at point 1, then rolls to point 0 and
	/// stops there, waiting at base.
	/// </summary>
	void Landing(){
		Vector3 point = point_TLPath[destination_TL].position;

		if (destination_TL >= 1){
			if (destination_TL == 3){
				velocity_Advanced = velocity_Aircraft;
			} else {
				velocity_Advanced = Mathf.Lerp(velocity_Advanced, velocity_Aircraft * 0.6f, Time.deltaTime);
			}
			GuideToTarget(point);
			if (Vector3.Distance(m_transform.position, point) < (destination_TL == 3 ? 150f : 60f)){
				destination_TL--;
			}
		} else {
			velocity_Advanced = Mathf.Max(velocity_Taxi, velocity_Advanced - Time.deltaTime * velocity_Aircraft * 0.5f);
			TaxiToTarget(point);
			if (DistanceFlat(m_transform.position, point) < 15f){
				int wasLeader = IsLeader();
				signal_Landing = 0;
				signal_InAirport = 1;
				velocity_Advanced = 0f;
				Update_Status(0);
				Handover_Leader(wasLeader);
			}
		}
	}

	// --------------------------------------------------------------------------
	// Flight by order

	void Flight_Manager(){
		if (signal_TakingOff == 1){
			TakingOff();
			return;
		}
		if (signal_Landing == 1){
			Landing();
			return;
		}
		if (statusFlight == 0){
			velocity_Advanced = 0f;
			return;
		}

		velocity_Advanced = velocity_Aircraft;

		if (flightOrder == -1){
			StartLanding();
			return;
		}
		if (flightOrder == 0 || flightOrder == 1){
			FlightToTarget(point_ReturnPoint.position);
		}
		if (flightOrder == 2){
			Dogfight();
		}
		if (flightOrder == 3){
			Bombing();
		}
		if (flightOrder == 4){
			FormationFlight();
		}
	}

	void Dogfight(){
		Transform target;
		if (signal_IsEnemy == 0){
			if (wingCommand.haveAirTarget_OurForces[viewNum_OurForces] == 0){
				wingCommand.FindMyAirTarget_OurForces(viewNum_OurForces);
			} else if (wingCommand.status_Enemy[wingCommand.myAirTargetID_OurForces[viewNum_OurForces]] != 1 && wingCommand.status_Enemy[wingCommand.myAirTargetID_OurForces[viewNum_OurForces]] != -1){
				// The target was destroyed or has landed: take the next one, or return when none is left.
				wingCommand.FindMyNewAirTarget_OurForces(viewNum_OurForces);
			}
			target = wingCommand.FindMyAirTargetTransform_OurForces(viewNum_OurForces);
		} else {
			if (wingCommand.haveAirTarget_Enemy[viewNum_Enemy] == 0){
				wingCommand.FindMyAirTarget_Enemy(viewNum_Enemy);
			} else if (wingCommand.status_OurForces[wingCommand.myAirTargetID_Enemy[viewNum_Enemy]] != 1 && wingCommand.status_OurForces[wingCommand.myAirTargetID_Enemy[viewNum_Enemy]] != -1){
				wingCommand.FindMyNewAirTarget_Enemy(viewNum_Enemy);
			}
			target = wingCommand.FindMyAirTargetTransform_Enemy(viewNum_Enemy);
		}
		if (target == null){
			FlightToTarget(point_ReturnPoint.position);
			return;
		}
		// The gun fires 1.4 s after it locks on, along the aim it took then, so it hits only a
		// target that stays ahead. With its target behind it, in gun range and pointing at it, the
		// aircraft flies on level: the one of a pair that comes round first gets on the other's
		// tail instead of meeting it head-on again.
		if (Vector3.Angle(target.position - m_transform.position, m_transform.forward) > 90f &&
			Vector3.Angle(m_transform.position - target.position, target.forward) < angle_Gunfire &&
			Vector3.Distance(m_transform.position, target.position) < distance_Gunfire){
			FlightToTarget(m_transform.position + new Vector3(m_transform.forward.x, 0f, m_transform.forward.z) * 1000f);
		} else {
			FlightToTarget(target.position);
		}
	}

	void Bombing(){
		Transform target;
		if (signal_IsEnemy == 0){
			if (wingCommand.haveLandTarget_OurForces[viewNum_OurForces] == 0){
				wingCommand.FindMyLandTarget_OurForces(viewNum_OurForces);
			} else if (wingCommand.status_LandUnit[wingCommand.myLandTargetID_OurForces[viewNum_OurForces]] != 1){
				wingCommand.FindMyNewLandTarget_OurForces(viewNum_OurForces);
			}
			target = wingCommand.FindMyLandUnitTransform_OurForces(viewNum_OurForces);
		} else {
			if (wingCommand.haveLandTarget_Enemy[viewNum_Enemy] == 0){
				wingCommand.FindMyLandTarget_Enemy(viewNum_Enemy);
			} else if (wingCommand.status_LandUnit[wingCommand.myLandTargetID_Enemy[viewNum_Enemy]] != 1){
				wingCommand.FindMyNewLandTarget_Enemy(viewNum_Enemy);
			}
			target = wingCommand.FindMyLandUnitTransform_Enemy(viewNum_Enemy);
		}
		if (target == null){
			FlightToTarget(point_ReturnPoint.position);
			return;
		}

		// It keeps its altitude over the target and releases while the target is close ahead.
		Vector3 attackPoint = new Vector3(target.position.x, m_transform.position.y, target.position.z);
		FlightToTarget(attackPoint);

		timeRelease += Time.deltaTime;
		if (timeRelease > waitRelease &&
			DistanceFlat(m_transform.position, target.position) < distance_Release &&
			Vector3.Angle(attackPoint - m_transform.position, m_transform.forward) < angle_Release){
			if (type_Aircraft == 1){
				Instantiate(bomb, point_Weapon.position, m_transform.rotation);
			}
			if (type_Aircraft == 2){
				Instantiate(rocket, point_Weapon.position, m_transform.rotation);
			}
			timeRelease = 0f;
		}
	}

	/// <summary>
	/// The leader flies to its formation's flight path point, or to the return point when the
	/// commander holds none; the others keep their place by formationOrder beside the leader.
	/// </summary>
	void FormationFlight(){
		int formationNum;
		int formationOrder;
		Transform leader;
		if (signal_IsEnemy == 0){
			formationNum = wingCommand.formationNum_OurForces[viewNum_OurForces];
			formationOrder = wingCommand.formationOrder_OurForces[viewNum_OurForces];
			leader = wingCommand.FindFormationLeaderTransform_OurForces(viewNum_OurForces, formationNum);
		} else {
			formationNum = wingCommand.formationNum_Enemy[viewNum_Enemy];
			formationOrder = wingCommand.formationOrder_Enemy[viewNum_Enemy];
			leader = wingCommand.FindFormationLeaderTransform_Enemy(viewNum_Enemy, formationNum);
		}

		// No live leader (the enemy search answers with the commander itself): it leads itself.
		if (leader == null || leader == m_transform || leader == wingCommand.transform){
			Vector3 path = point_ReturnPoint.position;
			if (signal_IsEnemy == 0 && wingCommand.haveFormationFlightPath_OurForces[formationNum] == 1){
				path = wingCommand.transform_FormationFlightPath_OurForces[formationNum];
				path.y = m_transform.position.y;
			}
			if (signal_IsEnemy == 1 && wingCommand.haveFormationFlightPath_Enemy[formationNum] == 1){
				path = wingCommand.transform_FormationFlightPath_Enemy[formationNum];
				path.y = m_transform.position.y;
			}
			FlightToTarget(path);
			return;
		}

		Vector3 offset = Vector3.zero;
		if (wingCommand.formationTypeByWingCommand == 0){
			// Basic: echelon, each one back and to the right of the one before.
			offset = new Vector3(formationOrder * distance_Formation, 0f, -formationOrder * distance_Formation);
		}
		if (wingCommand.formationTypeByWingCommand == 1){
			// Rush: line abreast, alternately right and left of the leader.
			int side = (formationOrder % 2 == 1) ? 1 : -1;
			offset = new Vector3(side * ((formationOrder + 1) / 2) * distance_Formation, 0f, 0f);
		}
		if (wingCommand.formationTypeByWingCommand == 2){
			// Follow: in trail behind the leader.
			offset = new Vector3(0f, 0f, -formationOrder * distance_Formation);
		}
		Vector3 place = leader.TransformPoint(offset);

		if (Vector3.Distance(m_transform.position, place) > distance_HoldFormation){
			velocity_Advanced = velocity_Aircraft * 1.3f;
			FlightToTarget(place);
		} else {
			m_transform.position = Vector3.Lerp(m_transform.position, place, Time.deltaTime * 5f);
			m_transform.rotation = Quaternion.Lerp(m_transform.rotation, leader.rotation, Time.deltaTime * 5f);
		}
	}

	// --------------------------------------------------------------------------
	// Control surfaces

	void SubWing_Manager(){
		if (signal_TakingOff == 1 || signal_Landing == 1){
			angleFlap = Mathf.Lerp(angleFlap, angleFlapDown, Time.deltaTime * 2f);
		} else {
			angleFlap = Mathf.Lerp(angleFlap, 0f, Time.deltaTime * 2f);
		}

		if (angleAileronL != 0){
			angleAileronL = Mathf.Lerp(angleAileronL, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
		}
		if (angleAileronR != 0){
			angleAileronR = Mathf.Lerp(angleAileronR, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
		}
		if (angleElevator != 0){
			angleElevator = Mathf.Lerp(angleElevator, 0f, Time.deltaTime * sensitivityOfValue * 0.1f);
		}
		if (angleRudder != 0){
			angleRudder = Mathf.Lerp(angleRudder, 0f, Time.deltaTime * sensitivityOfValue * 0.2f);
		}

		if (signal_InAirport == 1){
			angleTailWheel = angleRudder;
		} else {
			angleTailWheel = 0f;
		}
	}

	// --------------------------------------------------------------------------
	// Damage

	void OnTriggerEnter(Collider other){
		// A live aircraft that meets Land away from its take-off, landing and base crashes as a
		// shot-down one does.
		if (statusFlight != -2 && other.gameObject.tag == "Land" && signal_TakingOff == 0 && signal_Landing == 0 && signal_InAirport == 0){
			Destroyed();
		}
		if (statusFlight == -2){
			if (other.gameObject.tag == "Land" && signal_IsExplosion == 0){
				signal_IsExplosion = 1;
				Instantiate(explosion, m_transform.position, other.transform.rotation);
				velocity_Advanced = 0f;
				velocity_Fall = 0f;
			}
			return;
		}
		if (other.gameObject.tag == (signal_IsEnemy == 0 ? "EnemyBullet" : "OurForcesBullet")){
			myHP -= 5;
		}
		if (other.GetComponent<Explosion_FA>() != null || other.GetComponent<DeathZone_FA>() != null){
			myHP = 0;
		}
		if (myHP <= 0){
			Destroyed();
		}
	}

	void Destroyed(){
		int wasLeader = IsLeader();
		signal_TakingOff = 0;
		signal_Landing = 0;
		Update_Status(-2);
		Handover_Leader(wasLeader);
		if (signal_IsEnemy == 0){
			wingCommand.totalNum_OurForces--;
		} else {
			wingCommand.totalNum_Enemy--;
		}
	}

	// The wreck keeps most of its speed, rolls, and drops faster and faster until it hits Land.
	void FallToLand(){
		if (signal_IsExplosion == 1){
			m_rigidbody.velocity = Vector3.zero;
			return;
		}
		velocity_Fall += Time.deltaTime * 30f;
		m_transform.Rotate(0f, 0f, Time.deltaTime * 35f);
		if (point_Up.position.y < point_Down.position.y){
			m_transform.Rotate(Time.deltaTime * -15f, 0f, 0f);
		}
		m_rigidbody.velocity = m_transform.forward * velocity_Advanced * 0.9f + Vector3.down * velocity_Fall;
	}

	// --------------------------------------------------------------------------
	// View

	int IsViewed(){
		if (wingCommand.view_Group == 1 && signal_IsEnemy == 0 && wingCommand.selectedViewNum_OurForces == viewNum_OurForces){
			return 1;
		}
		if (wingCommand.view_Group == 2 && signal_IsEnemy == 1 && wingCommand.selectedViewNum_Enemy == viewNum_Enemy){
			return 1;
		}
		return 0;
	}

	Transform MyTarget(){
		if (flightOrder == 2){
			if (signal_IsEnemy == 0){ return wingCommand.FindMyAirTargetTransform_OurForces(viewNum_OurForces);}
			return wingCommand.FindMyAirTargetTransform_Enemy(viewNum_Enemy);
		}
		if (flightOrder == 3){
			if (signal_IsEnemy == 0){ return wingCommand.FindMyLandUnitTransform_OurForces(viewNum_OurForces);}
			return wingCommand.FindMyLandUnitTransform_Enemy(viewNum_Enemy);
		}
		return null;
	}

	/// <summary>
	/// Cockpit and head views ride in the aircraft; the others trail it as Aircraft.View_Manager
	/// does, easing position and rotation by deltaTime * 3. While mouse look is on, the view turns
	/// and moves by Ctrl_MainView_FA and the aircraft only carries it along as it flies.
	/// </summary>
	void View_Manager(){
		Vector3 moved = m_transform.position - position_LastFrame;
		position_LastFrame = m_transform.position;
		if (IsViewed() == 0){
			return;
		}
		if (view.signal_MouseLook == 1){
			pos_View.position += moved;
			return;
		}

		Vector3 camPoint = m_transform.TransformPoint(Vector3.forward * -20f + Vector3.up * 5f);
		Quaternion camRotation = m_transform.rotation;

		if (view.camPos == 120){
			camPoint = m_transform.position + Vector3.up * 3000f;
			camRotation = Quaternion.Euler(90f, 0f, 0f);
			pos_View.position = Vector3.Lerp(pos_View.position, camPoint, Time.deltaTime * 3f);
			pos_View.rotation = Quaternion.Lerp(pos_View.rotation, camRotation, Time.deltaTime * 3f);
			return;
		}

		if (view.viewMode == 0){
			camPoint = m_transform.TransformPoint(Vector3.forward * 2f + Vector3.up * 1.5f);
		}
		if (view.viewMode == 1){
			camPoint = m_transform.TransformPoint(Vector3.forward * 25f + Vector3.up * 3f);
			camRotation = Quaternion.LookRotation(m_transform.position - camPoint, m_transform.up);
		}
		if (view.viewMode == 2){
			Transform target = MyTarget();
			if (target != null){
				camRotation = Quaternion.LookRotation(target.position - camPoint);
			}
		}
		if (view.viewMode == 3){
			camPoint = m_transform.TransformPoint(Vector3.forward * 0.5f + Vector3.up * 2.5f);
		}

		if (view.viewDirection == 1){ camRotation = camRotation * Quaternion.Euler(-60f, 0f, 0f);}
		if (view.viewDirection == 2){ camRotation = camRotation * Quaternion.Euler(60f, 0f, 0f);}
		if (view.viewDirection == 3){ camRotation = camRotation * Quaternion.Euler(0f, -90f, 0f);}
		if (view.viewDirection == 4){ camRotation = camRotation * Quaternion.Euler(0f, 90f, 0f);}

		if (view.viewMode == 0 || view.viewMode == 3){
			pos_View.position = camPoint;
			pos_View.rotation = camRotation;
		} else {
			pos_View.position = Vector3.Lerp(pos_View.position, camPoint, Time.deltaTime * 3f);
			pos_View.rotation = Quaternion.Lerp(pos_View.rotation, camRotation, Time.deltaTime * 3f);
		}
	}

	void OnGUI(){
		if (view.signal_TargetIndicatorOn == false || statusFlight == -2){
			return;
		}
		Vector3 gamePos = Camera.main.WorldToScreenPoint(m_transform.position);
		Vector3 gameVec = pos_View.position - m_transform.position;

		// Drawn only in front of the view and half a marker inside the screen edges, as Bomb_FA
		// draws its marker.
		if (Vector3.Dot(gameVec, pos_View.forward) <= 0f &&
			gamePos.x >= size_TI / 2 && gamePos.x <= Screen.width - size_TI / 2 &&
			gamePos.y >= size_TI / 2 && gamePos.y <= Screen.height - size_TI / 2){
			Rect rect = new Rect(gamePos.x - size_TI / 3, Screen.height - gamePos.y - size_TI / 3, size_TI / 1.5f, size_TI / 1.5f);
			if (signal_IsEnemy == 0){
				GUI.DrawTexture(rect, image_TargetGreen, ScaleMode.StretchToFill);
			} else {
				GUI.DrawTexture(rect, image_TargetRed, ScaleMode.StretchToFill);
			}
		}
	}

	// --------------------------------------------------------------------------

	void Update(){
		if (statusFlight != -2){
			Order_Manager();
		}
		SubWing_Manager();
	}

	void FixedUpdate(){
		if (statusFlight == -2){
			FallToLand();
			return;
		}
		Flight_Manager();
		m_rigidbody.velocity = m_transform.forward * velocity_Advanced;
	}

	// The nose gun turns to its target as it locks on, and its next lock is sought within 30
	// degrees of where it points then, so lock by lock it would drift off the nose. The aircraft
	// holds it along its nose: it locks on and fires where the aircraft points.
	void LateUpdate(){
		gun.localRotation = Quaternion.identity;
		View_Manager();
	}
}
