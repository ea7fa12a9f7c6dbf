/*
 * Keeps the shared roster and command state for an air battle between two aircraft sides and a
 * pool of ground units, draws the on-screen command bar, and turns button presses or proximity
 * checks into order codes. Each side's aircraft sit in parallel arrays indexed by slot numbers 1
 * to 100, grouped into formations whose number is the slot of their first member. Ground units use
 * a separate flat pool of 1 to 100. OnGUI only raises boolean request flags; Update drains them
 * through WingCommander_OurForces and WingCommander_Enemy into the WingCommandOrder_* methods,
 * which write an order value and raise an update flag that TurnOffUpdateSignals lowers about half
 * a second later. The public target-finding methods pair aircraft with enemy aircraft or ground
 * units through mirrored ID and claim arrays.
 */
using UnityEngine;

/// <summary>
/// For one side, every per-unit array shares the same index, so slot 7 of unitOn_OurForces,
/// status_OurForces, formationNum_OurForces and transform_OurForces all describe one aircraft. Slot
/// 0 is never handed out by the reservation methods, and 0 is what they return when they fail.
/// </summary>
public class Ctrl_WingCommander_FA : MonoBehaviour {

	/// <summary>
	/// Main view component, looked up by name in Awake; OnGUI and SelectFlightPath read and write
	/// its camPos, viewFrom and signal_TargetIndicatorOn fields.
	/// </summary>
	private Ctrl_MainView_FA view;

	public int type_Commander; // 0 : Airforce / 1 : Landcorps

	/// <summary>
	/// Set by the navigation buttons to 1 for our aircraft, 2 for enemy aircraft and 3 for ground
	/// units; Awake starts it at 1.
	/// </summary>
	public int view_Group;

	//About Flight Path
	public GameObject flightPath;

	//Wing Command
	public int formationTypeByWingCommand;		// 0 : 기본 / 1 : 돌격 / 2 : 추종 / 0 <= type <= 2
	/// <summary>
	/// Toggled by the Flight Path button and reset to 0 when the Map button leaves the map view;
	/// SelectFlightPath only places points while it is 1.
	/// </summary>
	public int signal_SelectFlightPath;		// 0 : 미선택 / 1 : 선택 

	public int initNum_OurForces;
	public int initNum_Enemy;
	public int initNum_LandUnit_OurForces;
	public int initNum_LandUnit_Enemy;

	/// <summary>
	/// Live counts that this class only reads: OnGUI uses them to withhold dogfight, bombing and
	/// formation orders, and WingCommander_Enemy uses them to gate its proximity check.
	/// </summary>
	public int totalNum_OurForces;
	public int totalNum_Enemy;
	public int totalNum_LandUnit_OurForces;
	public int totalNum_LandUnit_Enemy;

	public int selectedViewNum_OurForces;
	/// <summary>
	/// Formation number, which is the formation's first slot, that formation-scope orders apply to;
	/// TurnOffUpdateSignals resets it to 0 when the formation update flag expires.
	/// </summary>
	public int selectedFormationNum_OurForces;
	public int selectedIndividualNum_OurForces;
	public int selectedViewNum_Enemy;
	public int selectedFormationNum_Enemy;
	public int selectedIndividualNum_Enemy;
	/// <summary>
	/// Moved only by the ground unit navigation buttons; choosing a ground unit does not clear
	/// either aircraft selection.
	/// </summary>
	public int selectedViewNum_LandUnit;

	public int selectedTypeAicraft_OurForces;
	public int selectedTypeLandUnit_OurForces;
	public int selectedOppositeTypeAicraft_OurForces;
	public int selectedOppositeTypeLandUnit_OurForces;

	public int selectedTypeAicraft_Enemy;
	public int selectedTypeLandUnit_Enemy;
	public int selectedOppositeTypeAicraft_Enemy;
	public int selectedOppositeTypeLandUnit_Enemy;

	public int selectedGroupAicraft_OurForces;
	public int selectedGroupLandUnit_OurForces;
	public int selectedOppositeGroupAicraft_OurForces;
	public int selectedOppositeGroupLandUnit_OurForces;

	public int selectedGroupAicraft_Enemy;
	public int selectedGroupLandUnit_Enemy;
	public int selectedOppositeGroupAicraft_Enemy;
	public int selectedOppositeGroupLandUnit_Enemy;

	/// <summary>
	/// Each flag is set to 1 by every WingCommandOrder_* call for its scope and side, and is set
	/// back to 0 by TurnOffUpdateSignals once its timer passes the wait. These flags are the only
	/// sign in this class that a fresh order value was just written.
	/// </summary>
	public int _updateAllWingCommandOrder_OurForces;
	public int _updateFormationWingCommandOrder_OurForces;
	public int _updateIndividualWingCommandOrder_OurForces;
	public int _updateAllWingCommandOrder_Enemy;
	public int _updateFormationWingCommandOrder_Enemy;
	public int _updateIndividualWingCommandOrder_Enemy;


	/// <summary>
	/// Holds 1 once UnregisteredNumber_OurForces reserves the slot. The length of 101 gives slots 1
	/// to 100, and index 0 is never reserved. Navigation only stops on slots that hold 1.
	/// </summary>
	public int[] unitOn_OurForces = new int[101];
	/// <summary>
	/// Status codes as this class reads them: 1 or -1 count as available for leading, for being
	/// targeted and for the leader transform lookup. Only 1 lets an aircraft make an exclusive
	/// target claim. -2 and -3 clear the leader flag of a formation's first slot.
	/// </summary>
	public int[] status_OurForces = new int[101];
	public int[] type_OurForces = new int[101];
	public int[] group_OurForces = new int[101];
	/// <summary>
	/// 1 marks the slot that leads its formation. It is set by Init_FormationLeader_OurForces and
	/// Init_NewFormationLeader_OurForces. Formation-step navigation, the leader transform lookup
	/// and the engagement range checks all require it.
	/// </summary>
	public int[] isLeader_OurForces = new int[101];
	/// <summary>
	/// Slot number of the formation's first member; for example 5 for slots 5 to 8 of the type 0
	/// block. The flight path arrays are also indexed by this value.
	/// </summary>
	public int[] formationNum_OurForces = new int[101];
	/// <summary>
	/// Position within the formation, computed as viewNum minus formationNum, so the first slot is
	/// 0.
	/// </summary>
	public int[] formationOrder_OurForces = new int[101];
	/// <summary>
	/// Set to 0 here when no target can be found. The automatic engagement checks skip a leader
	/// whose value is 3 when testing for dogfights and 2 when testing for bombing.
	/// </summary>
	public int[] flightOrder_OurForces = new int[101];

	public Transform[] transform_OurForces = new Transform[101];

	/// <summary>
	/// Indexed by formation number, not by slot; SelectFlightPath writes the clicked ground point
	/// here.
	/// </summary>
	public Vector3[] transform_FormationFlightPath_OurForces = new Vector3[101];


	/// <summary>
	/// Also indexed by formation number; SelectFlightPath sets it to 1, and nothing in this class
	/// sets it back.
	/// </summary>
	public int[] haveFormationFlightPath_OurForces = new int[101];
	public int[] myAirTargetID_OurForces = new int[101];    // 내가 정해둔 타겟
	public int[] haveAirTarget_OurForces = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 
	public int[] myLandTargetID_OurForces = new int[101];    // 내가 정해둔 타겟
	public int[] haveLandTarget_OurForces = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 

	/// <summary>
	/// The enemy arrays mirror the OurForces set slot for slot, with the same 1 to 100 range and
	/// the same four type blocks. Slot numbers on the two sides are independent of each other.
	/// </summary>
	public int[] unitOn_Enemy = new int[101]; 
	public int[] status_Enemy = new int[101];
	public int[] type_Enemy = new int[101];
	public int[] group_Enemy = new int[101];
	public int[] isLeader_Enemy = new int[101];
	public int[] formationNum_Enemy = new int[101];
	public int[] formationOrder_Enemy = new int[101];
	public int[] flightOrder_Enemy = new int[101];

	public Transform[] transform_Enemy = new Transform[101];
	
	public Vector3[] transform_FormationFlightPath_Enemy = new Vector3[101];

	public int[] haveFormationFlightPath_Enemy = new int[101];

	/// <summary>
	/// Written when an enemy aircraft picks one of our slots, and also written from our side when
	/// FindMyAirTarget_OurForces forms a mutual pair.
	/// </summary>
	public int[] myAirTargetID_Enemy = new int[101];    // 내가 정해둔 타겟
	public int[] haveAirTarget_Enemy = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 
	public int[] myLandTargetID_Enemy = new int[101];    // 내가 정해둔 타겟
	public int[] haveLandTarget_Enemy = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 

	/// <summary>
	/// Ground unit pool: one flat range of 1 to 100, with no type blocks, formations or leaders.
	/// </summary>
	public int[] unitOn_LandUnit = new int[101];
	public int[] status_LandUnit = new int[101];
	public int[] type_LandUnit = new int[101];
	public int[] group_LandUnit = new int[101];
	/// <summary>
	/// Side tag. Our aircraft look for units tagged 2 as land targets, and enemy aircraft look for
	/// units tagged 1.
	/// </summary>
	public int[] affiliatedGroup_LandUnit = new int[101];

	public Transform[] transform_LandUnit = new Transform[101];

	/// <summary>
	/// Enemy aircraft slot that a ground unit is aimed at; set by FindMyAirTarget_LandUnit and
	/// FindMyNewAirTarget_LandUnit.
	/// </summary>
	public int[] myAirTargetID_LandUnit = new int[101];
	/// <summary>
	/// This single flag is set both when an aircraft claims the ground unit and when the ground
	/// unit claims an aircraft. Either kind of claim therefore keeps the unit out of the
	/// unclaimed-first searches.
	/// </summary>
	public int[] haveAirTarget_LandUnit = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 
	public int[] myLandTargetID_LandUnit = new int[101];    // 내가 정해둔 타겟
	public int[] haveLandTargetID_LandUnit = new int[101];    // 누구라도 정해둔 타겟이 있으면 1, 아니면 0 

	/// <summary>
	/// Members per formation by aircraft type: 4 for type 0, 8 for types 1 and 2, and 5 for type 3.
	/// The formation number and leader methods use these sizes to cut each 25-slot block into
	/// formations.
	/// </summary>
	int sizeOfFormation_OurForces = 4;
	int sizeOfFormation_Enemy = 4;

	int sizeOfFormationBomber_OurForces = 8;
	int sizeOfFormationBomber_Enemy = 8;

	int sizeOfFormationJet_OurForces = 8;
	int sizeOfFormationJet_Enemy = 8;

	int sizeOfFormationHel_OurForces = 5;
	int sizeOfFormationHel_Enemy = 5;





	// 정리된 순서에 따른 자동 교전 조건
	float distance_AvailableEnganging_Dogfight = 8500.0f;
	/// <summary>
	/// Range for the bombing test in EngagingDistanceIdentifier_*, compared against
	/// Vector3.Distance in world units; the dogfight range above uses the same 8500.
	/// </summary>
	float distance_AvailableEnganging_Bombing = 8500.0f;



	//항공기 공중전 Order
	public bool COT_Order_AllTakingOff_OurForces;
	/// <summary>
	/// Request flags raised by OnGUI or by EngagingDistanceIdentifier_*. The next
	/// WingCommander_OurForces or WingCommander_Enemy call consumes each one and clears it, so a
	/// true flag has no effect until Update runs.
	/// </summary>
	public bool COT_Order_FormationTakingOff_OurForces;
	public bool COT_Order_IndividualTakingOff_OurForces;
	public bool COT_Order_AllTakingOff_Enemy;
	public bool COT_Order_FormationTakingOff_Enemy;
	public bool COT_Order_IndividualTakingOff_Enemy;

	public bool COT_Order_AllLanding_OurForces;
	public bool COT_Order_FormationLanding_OurForces;
	public bool COT_Order_IndividualLanding_OurForces;
	public bool COT_Order_AllLanding_Enemy;
	public bool COT_Order_FormationLanding_Enemy;
	public bool COT_Order_IndividualLanding_Enemy;




	public bool COT_Order_AllDogfight_OurForces;
	public bool COT_Order_FormationDogfight_OurForces;
	public bool COT_Order_IndividualDogfight_OurForces;
	public bool COT_Order_AllDogfight_Enemy;
	public bool COT_Order_FormationDogfight_Enemy;
	public bool COT_Order_IndividualDogfight_Enemy;

	public bool COT_Order_AllBombing_OurForces;
	public bool COT_Order_FormationBombing_OurForces;
	public bool COT_Order_IndividualBombing_OurForces;
	public bool COT_Order_AllBombing_Enemy;
	public bool COT_Order_FormationBombing_Enemy;
	public bool COT_Order_IndividualBombing_Enemy;

	public bool COT_Order_AllFormationFlight_OurForces;
	public bool COT_Order_FormationFormationFlight_OurForces;
	public bool COT_Order_IndividualFormationFlight_OurForces;
	public bool COT_Order_AllFormationFlight_Enemy;
	public bool COT_Order_FormationFormationFlight_Enemy;
	public bool COT_Order_IndividualFormationFlight_Enemy;

	public bool COT_Order_AllReturn_OurForces;
	public bool COT_Order_FormationReturn_OurForces;
	public bool COT_Order_IndividualReturn_OurForces;
	public bool COT_Order_AllReturn_Enemy;
	public bool COT_Order_FormationReturn_Enemy;
	public bool COT_Order_IndividualReturn_Enemy;

	/// <summary>
	/// Current order code for each scope and side, written only by the WingCommandOrder_* methods:
	/// 1 take off, -1 land, 0 return, 2 dogfight, 3 bombing, 4 formation flight. The value stays in
	/// place after its update flag drops.
	/// </summary>
	public int allOrderByWingCommander_OurForces;
	public int formationOrderByWingCommander_OurForces;
	public int individualOrderByWingCommander_OurForces;
	public int allOrderByWingCommander_Enemy;
	public int formationOrderByWingCommander_Enemy;
	public int individualOrderByWingCommander_Enemy;


	/// <summary>
	/// Elapsed-time counters used by TurnOffUpdateSignals, one per update flag, paired there by
	/// name. For example, timeAO goes with the all-scope flag for our forces and timeFE with the
	/// formation flag for the enemy.
	/// </summary>
	float timeAO;
	float timeAE;
	float timeFO;
	float timeFE;
	float timeIO;
	float timeIE;

	/// <summary>
	/// A flag is lowered on the first frame its timer exceeds 0.5 seconds; at a steady 60 frames
	/// per second that happens around the 31st frame after it was raised.
	/// </summary>
	float waitAO = 0.5f;
	float waitAE = 0.5f;
	float waitFO = 0.5f;
	float waitFE = 0.5f;
	float waitIO = 0.5f;
	float waitIE = 0.5f;



	/// <summary>
	/// Captions for the middle button of each navigation row and for the flight path toggle.
	/// </summary>
	string str_NextOurForces = "OurForce";
	string str_NextEnemy = "Enemy";
	string str_NextLandUnit = "LandUnit";
	string str_FlightPath = "Flight Path";




	void Awake (){
		// GameObject.Find only finds active objects and returns null when nothing matches, so a
		// missing or inactive MainView_FA makes the GetComponent call throw here.
		view = GameObject.Find ("MainView_FA").GetComponent<Ctrl_MainView_FA> ();
		// Selects the lowest reserved slot above 0. If no slot is reserved yet, both passes find
		// nothing and selectedViewNum_OurForces stays 0.
		NextUnit_OurForces (selectedViewNum_OurForces, 0);
		view_Group = 1;
	}

	/// <summary>
	/// Runs for each GUI event. Button presses only change selections, view fields and request
	/// flags, which the next Update turns into orders. The layout is a 15-column grid across the
	/// bottom of the screen, with rows at 26/30, 27/30 and 28/30 of the height, each button one
	/// column wide and 1/32 of the height tall. Integer division is used throughout, so at 1920 by
	/// 1080 a column is 128 pixels and the rows start at 936, 972 and 1008.
	/// </summary>
	void OnGUI(){

		//Our Force Group
		//◀◀◀, ◀
		if (GUI.Button (new Rect (Screen.width / 15 - (Screen.width / 15), Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "<<<")) {
			// Width/15 minus itself is 0, so this button sits in the leftmost column. The argument
			// 1 steps back through formation leaders rather than single units.
			PreviousUnit_OurForces (selectedViewNum_OurForces, 1);
			// Moving through our aircraft zeroes the enemy selection, so only one side has a
			// viewed slot; view_Group 1 records which list is in use.
			selectedViewNum_Enemy = 0;
			view.viewFrom = 1;
			view_Group = 1;
		}
		// Argument 0 steps to the previous reserved slot of any kind, wrapping from the lowest to
		// the highest.
		if (GUI.Button (new Rect (Screen.width / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "<")) {
			PreviousUnit_OurForces (selectedViewNum_OurForces, 0);
			selectedViewNum_Enemy = 0;
			view.viewFrom = 1;
			view_Group = 1;
		}
		// The caption button leaves the selection unchanged; it only resets camPos to 0 and marks
		// our aircraft as the viewed group.
		if (GUI.Button (new Rect (Screen.width * 2 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), str_NextOurForces)) {
			selectedViewNum_Enemy = 0;
			view.camPos = 0;
			view.viewFrom = 1;
			view_Group = 1;
		}
		//▶
		if (GUI.Button (new Rect (Screen.width * 3 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), ">")) {
			NextUnit_OurForces (selectedViewNum_OurForces, 0);
			selectedViewNum_Enemy = 0;
			view.viewFrom = 1;
			view_Group = 1;
		}
		//▶▶▶
		if (GUI.Button (new Rect (Screen.width * 4 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), ">>>")) {
			// Steps to the next formation leader. When no reserved slot has its leader flag set,
			// the selection stays where it is.
			NextUnit_OurForces (selectedViewNum_OurForces, 1);
			selectedViewNum_Enemy = 0;
			view.viewFrom = 1;
			view_Group = 1;
		}

		//Enemy Group
		//◀◀◀, ◀
		if (GUI.Button (new Rect (Screen.width / 15 - (Screen.width / 15), Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "<<<")) {
			// The enemy row mirrors the row above: it sets view_Group to 2 and zeroes our side's
			// selection instead.
			PreviousUnit_Enemy (selectedViewNum_Enemy, 1);
			selectedViewNum_OurForces = 0;
			view.viewFrom = 1;
			view_Group = 2;
		}
		if (GUI.Button (new Rect (Screen.width / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "<")) {
			PreviousUnit_Enemy (selectedViewNum_Enemy, 0);
			selectedViewNum_OurForces = 0;
			view.viewFrom = 1;
			view_Group = 2;
		}
		if (GUI.Button (new Rect (Screen.width * 2 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), str_NextEnemy)) {
			selectedViewNum_OurForces = 0;
			view.camPos = 0;
			view.viewFrom = 1;
			view_Group = 2;
		}
		//▶
		if (GUI.Button (new Rect (Screen.width * 3 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), ">")) {
			NextUnit_Enemy (selectedViewNum_Enemy, 0);
			selectedViewNum_OurForces = 0;
			view.viewFrom = 1;
			view_Group = 2;
		}
		//▶▶▶
		if (GUI.Button (new Rect (Screen.width * 4 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), ">>>")) {
			NextUnit_Enemy (selectedViewNum_Enemy, 1);
			selectedViewNum_OurForces = 0;
			view.viewFrom = 1;
			view_Group = 2;
		}

		//Land Unit
		//◀◀◀
		if (GUI.Button (new Rect (Screen.width / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "<<<")) {
			// Ground units have no formations, so this row only has single-step buttons, drawn in
			// columns 1 and 3 despite the <<< and >>> captions.
			PreviousUnit_LandUnit (selectedViewNum_LandUnit);
			view.viewFrom = 1;
			view_Group = 3;
		}
		if (GUI.Button (new Rect (Screen.width * 2 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), str_NextLandUnit)) {
			view.camPos = 0;
			view.viewFrom = 1;
			view_Group = 3;
		}
		//>>>
		if (GUI.Button (new Rect (Screen.width * 3 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), ">>>")) {
			NextUnit_LandUnit (selectedViewNum_LandUnit);
			view.viewFrom = 1;
			view_Group = 3;
		}

		//Map Cam && Our Force / Enemy View
		if (GUI.Button (new Rect (Screen.width * 5 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "Map")) {
			// Toggles camPos between 120 and 0. Leaving the map also switches flight path
			// selection off, so a later visit starts with it off. Each return ends this GUI pass,
			// so the buttons after it are not drawn for that event.
			view.viewFrom = 1;
			if (view.camPos != 120) {
				view.camPos = 120;
				return;
			} else if (view.camPos == 120) {
				view.camPos = 0;
				signal_SelectFlightPath = 0;
				return;
			}
		}
		// The Flight Path toggle is only drawn while camPos is 120, the same value that
		// SelectFlightPath requires before it acts on a click.
		if (view.camPos == 120) {
			if (GUI.Button (new Rect (Screen.width * 5 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), str_FlightPath)) {
				if (signal_SelectFlightPath == 0) {
					signal_SelectFlightPath = 1;
					return;
				} else if (signal_SelectFlightPath == 1) {
					signal_SelectFlightPath = 0;
					return;
				}
			}
		}
		//Target View
		if (GUI.Button (new Rect (Screen.width * 5 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "TargetView")) {
			// Flips the view's target indicator flag; the else branch tests the opposite value, so
			// exactly one branch runs per press.
			if (view.signal_TargetIndicatorOn == true) {
				view.signal_TargetIndicatorOn = false;
				return;
			} else if (view.signal_TargetIndicatorOn == false) {
				view.signal_TargetIndicatorOn = true;
				return;
			}
		}


		//Flight Wing Command
		//Taking Off
		if (GUI.Button (new Rect (Screen.width * 6 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "TakeOffA")) {
			// Columns 6 to 13 follow one pattern: the top row orders all our aircraft, the middle
			// row orders the formation of the viewed slot, and the bottom row orders the viewed
			// slot alone.
			COT_Order_AllTakingOff_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 6 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "TakeOffF")) {
			// The viewed slot's formation number is copied before the flag is raised, because that
			// field is what scopes the formation order. TurnOffUpdateSignals later resets it to 0.
			selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
			COT_Order_FormationTakingOff_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 6 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "TakeOffI")) {
			// The individual target is the viewed slot itself; TurnOffUpdateSignals resets this
			// selection to 0 when the individual update flag expires.
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			COT_Order_IndividualTakingOff_OurForces = true;
		}

		//Landing
		if (GUI.Button (new Rect (Screen.width * 7 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "LandA")) {
			COT_Order_AllLanding_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 7 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "LandF")) {
			// Landing copies the selections the same way take off does, and has no count guard.
			selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
			COT_Order_FormationLanding_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 7 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "LandI")) {
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			COT_Order_IndividualLanding_OurForces = true;
		}

		if (GUI.Button (new Rect (Screen.width * 8 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "DogfightA")) {
			// Dogfight orders need at least one counted enemy aircraft; while totalNum_Enemy is 0,
			// the press does nothing.
			if(totalNum_Enemy>0)
			COT_Order_AllDogfight_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 8 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "DogfightF")) {
			if(totalNum_Enemy>0) {
				selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
				COT_Order_FormationDogfight_OurForces = true;
			}
		}
		if (GUI.Button (new Rect (Screen.width * 8 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "DogfightI")) {
			// The individual selection is copied before the check, so it changes even when the
			// order itself is withheld.
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			if (totalNum_Enemy > 0)
				COT_Order_IndividualDogfight_OurForces = true;
		}

		if (GUI.Button (new Rect (Screen.width * 9 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "BombA")) {
			// Bombing orders need totalNum_LandUnit_Enemy to be above 0.
			if(totalNum_LandUnit_Enemy>0)
			COT_Order_AllBombing_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 9 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "BombF")) {
			if(totalNum_LandUnit_Enemy>0) {
				selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
				COT_Order_FormationBombing_OurForces = true;
			}
		}
		if (GUI.Button (new Rect (Screen.width * 9 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "BombI")) {
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			if (totalNum_LandUnit_Enemy > 0)
				COT_Order_IndividualBombing_OurForces = true;
		}

		if (GUI.Button (new Rect (Screen.width * 10 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "FormA")) {
			// Formation flight needs at least two of our aircraft counted, so with one aircraft
			// the press is ignored. The all-scope press also records the viewed formation.
			if(totalNum_OurForces>1) {
				selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
				COT_Order_AllFormationFlight_OurForces = true;
			}
		}
		if (GUI.Button (new Rect (Screen.width *10 / 15, Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "FormF")) {
			if(totalNum_OurForces>1) {
				selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
				COT_Order_FormationFormationFlight_OurForces = true;
			}
		}
		if (GUI.Button (new Rect (Screen.width * 10 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "FormI")) {
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			if (totalNum_OurForces > 1)
				COT_Order_IndividualFormationFlight_OurForces = true;
		}

		//Wing Command
		if (GUI.Button (new Rect (Screen.width * 11 / 15, Screen.height * 26 / 30, Screen.width / 15, Screen.height / 32), "BasicF")) {
			// Only sets formationTypeByWingCommand; no request flag is raised and no update flag
			// changes.
			formationTypeByWingCommand = 0;
		}
		if (GUI.Button (new Rect (Screen.width * 11 / 15, Screen.height * 27 / 30, Screen.width / 15, Screen.height / 32), "RushF")) {
			formationTypeByWingCommand = 1;
		}
		if (GUI.Button (new Rect (Screen.width * 11 / 15, Screen.height * 28 / 30, Screen.width / 15, Screen.height / 32), "Foll.F")) {
			formationTypeByWingCommand = 2;
		}

		//Return
		if (GUI.Button (new Rect (Screen.width * 13 / 15, Screen.height * 26 / 30 , Screen.width / 15, Screen.height / 32), "ReturnA")) {
			// Return orders have no count guard and sit in column 13; column 12 is left empty.
			COT_Order_AllReturn_OurForces = true;
		}
		if (GUI.Button (new Rect (Screen.width * 13 / 15 , Screen.height * 27 / 30 , Screen.width / 15, Screen.height / 32), "ReturnF")) {
			// As with the other F buttons, the formation scope comes from the slot being viewed
			// when the button is pressed.
			selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
			COT_Order_FormationReturn_OurForces = true;
		}

		if (GUI.Button (new Rect (Screen.width * 13 / 15, Screen.height * 28 / 30 , Screen.width / 15, Screen.height / 32), "ReturnI")) {
			selectedIndividualNum_OurForces = selectedViewNum_OurForces;
			COT_Order_IndividualReturn_OurForces = true;
		}


	}

	/// <summary>
	/// Reserves the first free slot in the block for this aircraft type by marking it on. The
	/// blocks are 1–25 for type 0, 26–50 for type 1, 51–75 for type 2, and 76–100 for type 3. It
	/// returns 0 when the block is full or the type is unknown, and slot 0 is never handed out.
	/// </summary>
	public int UnregisteredNumber_OurForces(int type_Aircraft){
		int rtn = 0;
		if (type_Aircraft == 0) {
			// Example: with slots 1 to 3 reserved and slot 4 free, a type 0 request marks 4 and
			// returns it; a caller has to treat a return of 0 as no slot.
			for (int i = 1; i <= 25; i++) {
				if (unitOn_OurForces [i] == 0) {
					unitOn_OurForces [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 1) {
			for (int i = 26; i <= 50; i++) {
				if (unitOn_OurForces [i] == 0) {
					unitOn_OurForces [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 2) {
			for (int i = 51; i <= 75; i++) {
				if (unitOn_OurForces [i] == 0) {
					unitOn_OurForces [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 3) {
			for (int i = 76; i <= 100; i++) {
				if (unitOn_OurForces [i] == 0) {
					unitOn_OurForces [i] = 1;
					rtn = i;
					break;
				}
			}
		}
		return rtn;
	}

	/// <summary>
	/// Finds the formation range that contains viewNum, stores its first slot as formationNum, and
	/// then stores the offset inside it as formationOrder. For type 0, formation j covers slots
	/// 4j-3 to 4j, so viewNum 7 matches j = 2, which gives formationNum 5 and formationOrder 2.
	/// </summary>
	public void Init_FormationNumAndOrder_OurForces(int viewNum, int type_Aircraft){

		//분대 번호, 엘레먼트 번호
		if (type_Aircraft == 0) {
			// 101 / 4 is 25 in integer division, so j runs from 1 to 24. Slot 25, the last of the
			// type 0 block, ends up alone at the start of formation 25.
			for (int j = 1; j < unitOn_OurForces.Length/sizeOfFormation_OurForces; j++) {
				if (viewNum >= sizeOfFormation_OurForces * j - (sizeOfFormation_OurForces - 1) && viewNum < sizeOfFormation_OurForces * (j + 1) - (sizeOfFormation_OurForces - 1)) {
					formationNum_OurForces [viewNum] = sizeOfFormation_OurForces * j - (sizeOfFormation_OurForces - 1);
				}
			}
		} else if (type_Aircraft == 1) {
			// Bomber formations start at 8j+18, which gives 26, 34, 42 and 50. So viewNum 30 gives
			// formationNum 26 and order 4, and slot 50 starts a formation of its own inside the
			// block.
			for (int j = 1; j < unitOn_OurForces.Length/sizeOfFormationBomber_OurForces; j++) {
				if (viewNum >= sizeOfFormationBomber_OurForces * j - (sizeOfFormationBomber_OurForces - 1) + 25 && viewNum < sizeOfFormationBomber_OurForces * (j + 1) - (sizeOfFormationBomber_OurForces - 1) + 25) {
					formationNum_OurForces [viewNum] = sizeOfFormationBomber_OurForces * j - (sizeOfFormationBomber_OurForces - 1) + 25;
				}
			}
		} else if (type_Aircraft == 2) {
			// Jet formations start at 8j+43, which gives 51, 59, 67 and 75; viewNum 60 gives
			// formationNum 59 and order 1.
			for (int j = 1; j < unitOn_OurForces.Length/sizeOfFormationJet_OurForces; j++) {
				if (viewNum >= sizeOfFormationJet_OurForces * j - (sizeOfFormationJet_OurForces - 1) + 50 && viewNum < sizeOfFormationJet_OurForces * (j + 1) - (sizeOfFormationJet_OurForces - 1) + 50) {
					formationNum_OurForces [viewNum] = sizeOfFormationJet_OurForces * j - (sizeOfFormationJet_OurForces - 1) + 50;
				}
			}
		} else if (type_Aircraft == 3) {
			// Helicopter formations start at 5j+71, which gives 76, 81, 86, 91 and 96, covering
			// slots 76 to 100 in five groups of five; viewNum 83 gives formationNum 81 and order
			// 2.
			for (int j = 1; j < unitOn_OurForces.Length/sizeOfFormationHel_OurForces; j++) {
				if (viewNum >= sizeOfFormationHel_OurForces * j - (sizeOfFormationHel_OurForces - 1) + 75 && viewNum < sizeOfFormationHel_OurForces * (j + 1) - (sizeOfFormationHel_OurForces - 1) + 75) {
					formationNum_OurForces [viewNum] = sizeOfFormationHel_OurForces * j - (sizeOfFormationHel_OurForces - 1) + 75;
				}
			}
		}
		// If no range matched, as with an unknown type, formationNum keeps its earlier value (0
		// for a fresh slot), and the order then equals viewNum.
		formationOrder_OurForces [viewNum] = viewNum - formationNum_OurForces [viewNum];
	}

	/// <summary>
	/// Only acts when viewNum is the first slot of a formation for its type. It sets the leader
	/// flag for status 1 or -1, clears it for -2 or -3, and leaves it unchanged for any other
	/// status. Slots that are not first are never touched here; a leader elsewhere in a formation
	/// can only come from Init_NewFormationLeader_OurForces.
	/// </summary>
	public void Init_FormationLeader_OurForces(int viewNum, int type_Aircraft){

		//분대장 번호
		if (type_Aircraft == 0) {
		
			// i runs from 1 to 100, well past the block. The loop only looks for an i whose
			// formation start equals viewNum and breaks once it finds it; for example, viewNum 9
			// matches i = 3 because 4*3-3 = 9.
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 번째 태그
					sizeOfFormation_OurForces * i - (sizeOfFormation_OurForces - 1) == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_OurForces [viewNum] == 1 || status_OurForces [viewNum] == -1) {
						isLeader_OurForces [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_OurForces [viewNum] == -2 || status_OurForces [viewNum] == -3) {
						isLeader_OurForces [viewNum] = 0;
					}
					break;
				}
			}
		} else if (type_Aircraft == 1) {
			//분대장 번호
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 태그
					sizeOfFormationBomber_OurForces * i - (sizeOfFormationBomber_OurForces - 1) + 25 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_OurForces [viewNum] == 1 || status_OurForces [viewNum] == -1) {
						isLeader_OurForces [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_OurForces [viewNum] == -2 || status_OurForces [viewNum] == -3) {
						isLeader_OurForces [viewNum] = 0;
					}
					break;
				}
			}

		} else if (type_Aircraft == 2) {
			//분대장 번호
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 태그
					sizeOfFormationJet_OurForces * i - (sizeOfFormationJet_OurForces - 1) + 50 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_OurForces [viewNum] == 1 || status_OurForces [viewNum] == -1) {
						isLeader_OurForces [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_OurForces [viewNum] == -2 || status_OurForces [viewNum] == -3) {
						isLeader_OurForces [viewNum] = 0;
					}
					break;
				}
			}

		} else if (type_Aircraft == 3) {
			//분대장 번호
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 태그
					sizeOfFormationHel_OurForces * i - (sizeOfFormationHel_OurForces - 1) + 75 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_OurForces [viewNum] == 1 || status_OurForces [viewNum] == -1) {
						isLeader_OurForces [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_OurForces [viewNum] == -2 || status_OurForces [viewNum] == -3) {
						isLeader_OurForces [viewNum] = 0;
					}
					break;
				}
			}
		}

	}

	/// <summary>
	/// Promotes the first later member of viewNum's formation that is not a leader yet and has
	/// status 1 or -1, then returns. viewNum's own flag is not changed here. Example: for type 0,
	/// viewNum 5 in formation 5 scans slots 6, 7 and 8; if 6 is at status -2 and 7 is at status 1,
	/// slot 7 becomes the leader.
	/// </summary>
	public void Init_NewFormationLeader_OurForces(int viewNum, int type_Aircraft){

		//미사용, 분대장 아닐 때
		//분대장 정비, 분대장 사망했을 때
		//미사용 시, Init_FormationLeader_OurForces (뭐라도 미사용하는 항공기 없으면 제한조건에 맞추어 0이 될 것)
		//사용 중 시, status_OurForces[i] == 0이어도 분대장 남아있으면 넘어가기

		if (type_Aircraft == 0) {
		
			// The bound is formationNum plus the formation size, so only slots after viewNum
			// inside the same formation are scanned. When the method is called for a later member,
			// the members before it are never considered.
			for (int i = viewNum + 1; i < formationNum_OurForces [viewNum] + sizeOfFormation_OurForces; i++) {
				if (isLeader_OurForces [i] == 0) {
					if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
						if (formationNum_OurForces [i] == formationNum_OurForces [viewNum]) {
							isLeader_OurForces [i] = 1;
							return;
						}
					}

				}
			}
		} else if (type_Aircraft == 1) {

			for (int i = viewNum + 1; i < formationNum_OurForces [viewNum] + sizeOfFormationBomber_OurForces; i++) {
				if (isLeader_OurForces [i] == 0) {
					if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
						if (formationNum_OurForces [i] == formationNum_OurForces [viewNum]) {
							isLeader_OurForces [i] = 1;
							return;
						}
					}
				}
			}

		} else if (type_Aircraft == 2) {

			for (int i = viewNum + 1; i < formationNum_OurForces [viewNum] + sizeOfFormationJet_OurForces; i++) {
				if (isLeader_OurForces [i] == 0) {
					if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
						if (formationNum_OurForces [i] == formationNum_OurForces [viewNum]) {
							isLeader_OurForces [i] = 1;
							return;
						}
					}
				}
			}
		} else if (type_Aircraft == 3) {

			for (int i = viewNum + 1; i < formationNum_OurForces [viewNum] + sizeOfFormationHel_OurForces; i++) {
				if (isLeader_OurForces [i] == 0) {
					if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
						if (formationNum_OurForces [i] == formationNum_OurForces [viewNum]) {
							isLeader_OurForces [i] = 1;
							return;
						}
					}
				}
			}
		}

	}

	//다음 유닛, 다음 분대
	public void NextUnit_OurForces(int viewNum, int unitOrFormation){
		// unitOrFormation 0 steps to the next reserved slot, and any other value steps to the next
		// reserved formation leader. Both update the viewed slot and its formation number, and
		// with no match anywhere the selection is left unchanged.
		if (unitOrFormation == 0) {
			int found = 0;
			int viewNumTemp = viewNum + 1;
			// Beyond slot 100 the search restarts at 1, so stepping forward from 100 lands on the
			// lowest matching slot.
			if (viewNumTemp >= unitOn_OurForces.Length) {
				viewNumTemp = 1;
			}
			for (int i = viewNumTemp; i < unitOn_OurForces.Length; i++) {
				if (unitOn_OurForces [i] == 1) {
					selectedViewNum_OurForces = i;
					selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			// The second pass from slot 1 wraps around and covers the whole range again, so if
			// viewNum is the only match it is selected again. Example: with slots 3 and 8 reserved
			// and viewNum 8, the first pass checks 9 to 100 and finds nothing, and the second pass
			// returns 3.
			if (found == 0) {
				for (int i = 1; i < unitOn_OurForces.Length; i++) {
					if (unitOn_OurForces [i] == 1) {
						selectedViewNum_OurForces = i;
						selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}
		} else {
			int found = 0;
			int viewNumTemp = viewNum + 1;
			if (viewNumTemp >= unitOn_OurForces.Length) {
				viewNumTemp = 1;
			}
			for (int i = viewNumTemp; i < unitOn_OurForces.Length; i++) {
				if ((unitOn_OurForces [i] == 1) && (isLeader_OurForces [i] == 1)) {
					selectedViewNum_OurForces = i;
					selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = 1; i < unitOn_OurForces.Length; i++) {
					if ((unitOn_OurForces [i] == 1) && (isLeader_OurForces [i] == 1)) {
						selectedViewNum_OurForces = i;
						selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}

		}
	}

	//이전 유닛, 이전 분대
	public void PreviousUnit_OurForces(int viewNum, int unitOrFormation){
		// Mirror of NextUnit_OurForces going downward: it starts from viewNum minus 1, wraps below
		// 1 to slot 100, and falls back to a second pass from 100 down. Example: with slots 3 and
		// 8 reserved and viewNum 3, the result is 8.
		if (unitOrFormation == 0) {
			int found = 0;
			int viewNumTemp = viewNum - 1;
			if (viewNumTemp < 1) {
				viewNumTemp = unitOn_OurForces.Length - 1;
			}
			for (int i = viewNumTemp; i >= 1; i--) {
				if (unitOn_OurForces [i] == 1) {
					selectedViewNum_OurForces = i;
					selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = unitOn_OurForces.Length - 1; i >= 1; i--) {
					if (unitOn_OurForces [i] == 1) {
						selectedViewNum_OurForces = i;
						selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}
		} else {
			int found = 0;
			int viewNumTemp = viewNum - 1;
			if (viewNumTemp < 1) {
				viewNumTemp = unitOn_OurForces.Length - 1;
			}
			for (int i = viewNumTemp; i >= 1; i--) {
				if ((unitOn_OurForces [i] == 1) && (isLeader_OurForces [i] == 1)) {
					selectedViewNum_OurForces = i;
					selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = unitOn_OurForces.Length - 1; i >= 1; i--) {
					if ((unitOn_OurForces [i] == 1) && (isLeader_OurForces [i] == 1)) {
						selectedViewNum_OurForces = i;
						selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}

		}
	}

	/// <summary>
	/// Returns the transform of the lowest slot in the given formation that has its leader flag set
	/// and status 1 or -1, or null if no slot qualifies. formationNum has to be a first-slot number
	/// as produced by Init_FormationNumAndOrder_OurForces.
	/// </summary>
	public Transform FindFormationLeaderTransform_OurForces(int viewNum, int formationNum){
		Transform rtnTransform = null;
		//분대번호
		for (int i = 1; i < unitOn_OurForces.Length; i++) {
			if ((formationNum_OurForces [i] == formationNum) && (isLeader_OurForces [i] == 1)) {
				if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
					rtnTransform = transform_OurForces [i];
					break;
				}
			}
		}

		return rtnTransform;
	}

	/// <summary>
	/// First tries an exclusive pairing and otherwise falls through to
	/// FindMyNewAirTarget_OurForces. That fallback also runs for aircraft that already have a
	/// target, so repeated calls move them on to the next live enemy. Example: our slot 2 with no
	/// target, enemy 1 already paired and enemy 4 free: slot 2 takes enemy 4, and enemy 4 records
	/// slot 2 as its own target.
	/// </summary>
	public void FindMyAirTarget_OurForces(int viewNum){
		int found = 0;
		//내가 아직 타겟을 찾지 못 했고, 나는 파괴되지 않았다면, 아직 타겟이 없는 사람을 찾아라.
		if (found == 0) {
			// The aircraft's own status must be exactly 1 for it to make a claim; at -1 it goes
			// straight to the round-robin step.
			if (status_OurForces [viewNum] == 1 && haveAirTarget_OurForces [viewNum] == 0) {
				for (int i = 1; i < unitOn_Enemy.Length; i++) {
					if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
						if (haveAirTarget_Enemy [i] == 0) {
							//내 타겟을 찾고~ 앗싸여깄구나
							myAirTargetID_OurForces [viewNum] = i;
							haveAirTarget_OurForces [viewNum] = 1;
							//이 사람에게서도 타겟이 있다고 표시해 (방해하지마)
							myAirTargetID_Enemy [i] = viewNum;
							haveAirTarget_Enemy [i] = 1;
							found = 1;
							return;
						}
					}
				}
			}
		}
		//아직 타겟을 찾지 못 했고, 서로 타겟이 있다면, 이미 타겟이 있는 사람 찾아라. (타겟팅 최적화 필요)
		if (found == 0) {
			FindMyNewAirTarget_OurForces (viewNum);
		}
	}

	/// <summary>
	/// Round-robin choice that ignores claims: it takes the next live enemy after the current ID,
	/// wrapping to the lowest, and does not mark that enemy. Example: from current target 7 with
	/// enemies 3 and 12 live, it picks 12; with only 3 live it wraps to 3; with only 7 live, the
	/// second pass picks 7 again.
	/// </summary>
	public bool FindMyNewAirTarget_OurForces (int viewNum){
		//타겟을 모두 찾지 못했을 시 (모두다 격파)
		int found = 0;
		// Starting one past the current ID makes repeated calls cycle through the live enemies.
		// With an ID of 0 the first pass simply begins at slot 1.
		for (int i = myAirTargetID_OurForces [viewNum] + 1; i < unitOn_Enemy.Length; i++) {
			if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
				myAirTargetID_OurForces [viewNum] = i;
				haveAirTarget_OurForces [viewNum] = 1;
				found = 1;
				return true;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
					myAirTargetID_OurForces [viewNum] = i;
					haveAirTarget_OurForces [viewNum] = 1;
					found = 1;
					return true;
				}
			}
		}
		//혹시나 위의 조건으로 타겟 설정이 안된 경우, 재복귀
		if (found == 0) {
			// When no enemy is at status 1 or -1, the target flag is dropped, flightOrder is set
			// to 0, and false is returned.
			haveAirTarget_OurForces [viewNum] = 0;
			flightOrder_OurForces [viewNum] = 0;
			return false;
		}
		return false;
	}

	/// <summary>
	/// Looks up the stored ID without checking the target flag. Unity's overloaded null comparison
	/// treats a destroyed object as null, so a destroyed or unassigned enemy transform gives null.
	/// </summary>
	public Transform FindMyAirTargetTransform_OurForces(int viewNum){
		Transform rtnTarget = null;
		if (transform_Enemy [myAirTargetID_OurForces [viewNum]] != null) {
			rtnTarget = transform_Enemy [myAirTargetID_OurForces [viewNum]];
		}
		return rtnTarget;
	}

	/// <summary>
	/// Has the same two-step shape as the air search, aimed at ground units tagged 2. A status-1
	/// aircraft with no land target claims the lowest live unclaimed unit and marks it in
	/// haveAirTarget_LandUnit, without writing the ground unit's own ID arrays. Otherwise
	/// FindMyNewLandTarget_OurForces cycles to the next group-2 unit.
	/// </summary>
	public void FindMyLandTarget_OurForces(int viewNum){
		int found = 0;
		//내가 아직 타겟을 찾지 못 했고, 나는 파괴되지 않았다면, 아직 타겟이 없는 사람을 찾아라.
		if (status_OurForces [viewNum] == 1 && haveLandTarget_OurForces [viewNum] == 0) {
			for (int i = 1; i < unitOn_LandUnit.Length; i++) {
				// Ground units count as live only at status 1; -1 is not accepted here.
				if (status_LandUnit [i] == 1 && affiliatedGroup_LandUnit [i] == 2 && haveAirTarget_LandUnit [i] == 0) {
					//내 타겟을 찾고~ 앗싸여깄구나
					myLandTargetID_OurForces [viewNum] = i;
					haveLandTarget_OurForces [viewNum] = 1;
					//이 사람에게서도 타겟이 있다고 표시해 (방해하지마)
					haveAirTarget_LandUnit [i] = 1;
					found = 1;
					return;
				}
			}
		}
		//아직 타겟을 찾지 못 했고, 서로 타겟이 있다면, 이미 타겟이 있는 사람 찾아라. (타겟팅 최적화 필요)
		if (found == 0) {
			FindMyNewLandTarget_OurForces (viewNum);
		}
	}

	/// <summary>
	/// Picks the next group-2 ground unit at status 1 after the current ID, wrapping once; it
	/// neither checks nor makes claims. Example: from current target 10 with units 4 and 20 live in
	/// group 2, it picks 20. With none, it clears the land target flag, sets flightOrder to 0 and
	/// returns false.
	/// </summary>
	public bool FindMyNewLandTarget_OurForces (int viewNum){
		//타겟을 모두 찾지 못했을 시 (모두다 격파)
		int found = 0;
		for (int i = myLandTargetID_OurForces [viewNum] + 1; i < unitOn_LandUnit.Length; i++) {
			if (status_LandUnit [i] == 1 && affiliatedGroup_LandUnit [i] == 2) {
				myLandTargetID_OurForces [viewNum] = i;
				haveLandTarget_OurForces [viewNum] = 1;
				found = 1;
				return true;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_LandUnit.Length; i++) {
				if (status_LandUnit [i] == 1 && affiliatedGroup_LandUnit [i] == 2) {
					myLandTargetID_OurForces [viewNum] = i;
					haveLandTarget_OurForces [viewNum] = 1;
					found = 1;
					return true;
				}
			}
		}
		//혹시나 위의 조건으로 타겟 설정이 안된 경우, 재복귀
		if (found == 0) {
			haveLandTarget_OurForces [viewNum] = 0;
			flightOrder_OurForces [viewNum] = 0;
			return false;
		}
		return false;
	}

	/// <summary>
	/// Same null-aware lookup as for air targets, but into transform_LandUnit.
	/// </summary>
	public Transform FindMyLandUnitTransform_OurForces(int viewNum){
		Transform rtnTarget = null;
		if (transform_LandUnit [myLandTargetID_OurForces [viewNum]] != null) {
			rtnTarget = transform_LandUnit [myLandTargetID_OurForces [viewNum]];
		}
		return rtnTarget;
	}




	/// <summary>
	/// Reserves slots in unitOn_Enemy with the same four 25-slot type blocks as the OurForces
	/// version, and returns 0 when the block is full or the type is unknown.
	/// </summary>
	public int UnregisteredNumber_Enemy(int type_Aircraft){
		int rtn = 0;
		if (type_Aircraft == 0) {
			for (int i = 1; i <= 25; i++) {
				if (unitOn_Enemy [i] == 0) {
					unitOn_Enemy [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 1) {
			for (int i = 26; i <= 50; i++) {
				if (unitOn_Enemy [i] == 0) {
					unitOn_Enemy [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 2) {
			for (int i = 51; i <= 75; i++) {
				if (unitOn_Enemy [i] == 0) {
					unitOn_Enemy [i] = 1;
					rtn = i;
					break;
				}
			}
		} else if (type_Aircraft == 3) {
			for (int i = 76; i <= 100; i++) {
				if (unitOn_Enemy [i] == 0) {
					unitOn_Enemy [i] = 1;
					rtn = i;
					break;
				}
			}
		}
		return rtn;
	}

	/// <summary>
	/// Applies the same formation arithmetic as Init_FormationNumAndOrder_OurForces to the enemy
	/// arrays and enemy sizes. With the default sizes the results match; for example, viewNum 30 of
	/// type 1 gives formationNum 26 and order 4.
	/// </summary>
	public void Init_FormationNumAndOrder_Enemy(int viewNum, int type_Aircraft){

		//분대 번호, 엘레먼트 번호
		if (type_Aircraft == 0) {
			for (int j = 1; j < unitOn_Enemy.Length/sizeOfFormation_Enemy; j++) {
				if (viewNum >= sizeOfFormation_Enemy * j - (sizeOfFormation_Enemy - 1) && viewNum < sizeOfFormation_Enemy * (j + 1) - (sizeOfFormation_Enemy - 1)) {
					formationNum_Enemy [viewNum] = sizeOfFormation_Enemy * j - (sizeOfFormation_Enemy - 1);
				}
			}
		} else if (type_Aircraft == 1) {
			for (int j = 1; j < unitOn_Enemy.Length/sizeOfFormationBomber_Enemy; j++) {
				if (viewNum >= sizeOfFormationBomber_Enemy * j - (sizeOfFormationBomber_Enemy - 1) + 25 && viewNum < sizeOfFormationBomber_Enemy * (j + 1) - (sizeOfFormationBomber_Enemy - 1) + 25) {
					formationNum_Enemy [viewNum] = sizeOfFormationBomber_Enemy * j - (sizeOfFormationBomber_Enemy - 1) + 25;
				}
			}
		} else if (type_Aircraft == 2) {
			for (int j = 1; j < unitOn_Enemy.Length/sizeOfFormationJet_Enemy; j++) {
				if (viewNum >= sizeOfFormationJet_Enemy * j - (sizeOfFormationJet_Enemy - 1) + 50 && viewNum < sizeOfFormationJet_Enemy * (j + 1) - (sizeOfFormationJet_Enemy - 1) + 50) {
					formationNum_Enemy [viewNum] = sizeOfFormationJet_Enemy * j - (sizeOfFormationJet_Enemy - 1) + 50;
				}
			}
		} else if (type_Aircraft == 3) {
			for (int j = 1; j < unitOn_Enemy.Length/sizeOfFormationHel_Enemy; j++) {
				if (viewNum >= sizeOfFormationHel_Enemy * j - (sizeOfFormationHel_Enemy - 1) + 75 && viewNum < sizeOfFormationHel_Enemy * (j + 1) - (sizeOfFormationHel_Enemy - 1) + 75) {
					formationNum_Enemy [viewNum] = sizeOfFormationHel_Enemy * j - (sizeOfFormationHel_Enemy - 1) + 75;
				}
			}
		}
		formationOrder_Enemy [viewNum] = viewNum - formationNum_Enemy [viewNum];
	}

	/// <summary>
	/// Enemy copy of Init_FormationLeader_OurForces: only a formation's first slot is changed, with
	/// the flag set for status 1 or -1 and cleared for -2 or -3.
	/// </summary>
	public void Init_FormationLeader_Enemy(int viewNum, int type_Aircraft){

		//분대장 번호
		if (type_Aircraft == 0) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//분대장 조건 : 
				if (

				//분대의 첫 번째 태그
					sizeOfFormation_Enemy * i - (sizeOfFormation_Enemy - 1) == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_Enemy [viewNum] == 1 || status_Enemy [viewNum] == -1) {
						isLeader_Enemy [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_Enemy [viewNum] == -2 || status_Enemy [viewNum] == -3) {
						isLeader_Enemy [viewNum] = 0;
					}
					break;
				}
			}
		} else if (type_Aircraft == 1) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 번째 태그
					sizeOfFormationBomber_Enemy * i - (sizeOfFormationBomber_Enemy - 1) + 25 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_Enemy [viewNum] == 1 || status_Enemy [viewNum] == -1) {
						isLeader_Enemy [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_Enemy [viewNum] == -2 || status_Enemy [viewNum] == -3) {
						isLeader_Enemy [viewNum] = 0;
					}
					break;
				}
			}

		} else if (type_Aircraft == 2) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 번째 태그
					sizeOfFormationJet_Enemy * i - (sizeOfFormationJet_Enemy - 1) + 50 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_Enemy [viewNum] == 1 || status_Enemy [viewNum] == -1) {
						isLeader_Enemy [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_Enemy [viewNum] == -2 || status_Enemy [viewNum] == -3) {
						isLeader_Enemy [viewNum] = 0;
					}
					break;
				}
			}

		} else if (type_Aircraft == 3) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//분대장 조건 : 
				if (
				//분대의 첫 번째 태그
					sizeOfFormationHel_Enemy * i - (sizeOfFormationHel_Enemy - 1) + 75 == viewNum) {
					//가용중일 때 (이륙 중, 착륙 중)
					if (status_Enemy [viewNum] == 1 || status_Enemy [viewNum] == -1) {
						isLeader_Enemy [viewNum] = 1;
					}
					//사용 완료 및 이륙 불가
					if (status_Enemy [viewNum] == -2 || status_Enemy [viewNum] == -3) {
						isLeader_Enemy [viewNum] = 0;
					}
					break;
				}
			}
		}

	}

	/// <summary>
	/// Enemy copy of Init_NewFormationLeader_OurForces: promotes the first later member of the same
	/// formation that has status 1 or -1 and is not a leader yet, then stops.
	/// </summary>
	public void Init_NewFormationLeader_Enemy(int viewNum, int type_Aircraft){

		//미사용, 분대장 아닐 때
		//분대장 정비, 분대장 사망했을 때
		//미사용 시, Init_FormationLeader_Enemy (뭐라도 미사용하는 항공기 없으면 제한조건에 맞추어 0이 될 것)
		//사용 중 시, status_OurForces[i] == 0이어도 분대장 남아있으면 넘어가기

		if (type_Aircraft == 0) {
			for (int i = viewNum + 1; i < formationNum_Enemy [viewNum] + sizeOfFormation_Enemy; i++) {
				if (isLeader_Enemy [i] == 0) {
					if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
						if (formationNum_Enemy [i] == formationNum_Enemy [viewNum]) {
							isLeader_Enemy [i] = 1;
							return;
						}
					}

				}
			}
		} else if (type_Aircraft == 1) {
			for (int i = viewNum + 1; i < formationNum_Enemy [viewNum] + sizeOfFormationBomber_Enemy; i++) {
				if (isLeader_Enemy [i] == 0) {
					if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
						if (formationNum_Enemy [i] == formationNum_Enemy [viewNum]) {
							isLeader_Enemy [i] = 1;
							return;
						}
					}

				}
			}

		} else if (type_Aircraft == 2) {
			for (int i = viewNum + 1; i < formationNum_Enemy [viewNum] + sizeOfFormationJet_Enemy; i++) {
				if (isLeader_Enemy [i] == 0) {
					if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
						if (formationNum_Enemy [i] == formationNum_Enemy [viewNum]) {
							isLeader_Enemy [i] = 1;
							return;
						}
					}

				}
			}
		} else if (type_Aircraft == 3) {
			for (int i = viewNum + 1; i < formationNum_Enemy [viewNum] + sizeOfFormationHel_Enemy; i++) {
				if (isLeader_Enemy [i] == 0) {
					if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
						if (formationNum_Enemy [i] == formationNum_Enemy [viewNum]) {
							isLeader_Enemy [i] = 1;
							return;
						}
					}

				}
			}
		}

	}

	//다음 유닛, 다음 분대
	public void NextUnit_Enemy(int viewNum, int unitOrFormation){
		// Same two-pass forward search with wraparound as NextUnit_OurForces, over unitOn_Enemy
		// and isLeader_Enemy, writing the enemy selection fields.
		if (unitOrFormation == 0) {
			int found = 0;
			int viewNumTemp = viewNum + 1;
			if (viewNumTemp >= unitOn_Enemy.Length) {
				viewNumTemp = 1;
			}
			for (int i = viewNumTemp; i < unitOn_Enemy.Length; i++) {
				if (unitOn_Enemy [i] == 1) {
					selectedViewNum_Enemy = i;
					selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = 1; i < unitOn_Enemy.Length; i++) {
					if (unitOn_Enemy [i] == 1) {
						selectedViewNum_Enemy = i;
						selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}
		} else {
			int found = 0;
			int viewNumTemp = viewNum + 1;
			if (viewNumTemp >= unitOn_Enemy.Length) {
				viewNumTemp = 1;
			}
			for (int i = viewNumTemp; i < unitOn_Enemy.Length; i++) {
				if ((unitOn_Enemy [i] == 1) && (isLeader_Enemy [i] == 1)) {
					selectedViewNum_Enemy = i;
					selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = 1; i < unitOn_Enemy.Length; i++) {
					if ((unitOn_Enemy [i] == 1) && (isLeader_Enemy [i] == 1)) {
						selectedViewNum_Enemy = i;
						selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}

		}
	}

	//이전 유닛, 이전 분대
	public void PreviousUnit_Enemy(int viewNum, int unitOrFormation){
		// Downward mirror that wraps below 1 to slot 100, as in PreviousUnit_OurForces.
		if (unitOrFormation == 0) {
			int found = 0;
			int viewNumTemp = viewNum - 1;
			if (viewNumTemp < 1) {
				viewNumTemp = unitOn_Enemy.Length - 1;
			}
			for (int i = viewNumTemp; i >= 1; i--) {
				if (unitOn_Enemy [i] == 1) {
					selectedViewNum_Enemy = i;
					selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = unitOn_Enemy.Length - 1; i >= 1; i--) {
					if (unitOn_Enemy [i] == 1) {
						selectedViewNum_Enemy = i;
						selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}
		} else {
			int found = 0;
			int viewNumTemp = viewNum - 1;
			if (viewNumTemp < 1) {
				viewNumTemp = unitOn_Enemy.Length - 1;
			}
			for (int i = viewNumTemp; i >= 1; i--) {
				if ((unitOn_Enemy [i] == 1) && (isLeader_Enemy [i] == 1)) {
					selectedViewNum_Enemy = i;
					selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
			if (found == 0) {
				for (int i = unitOn_Enemy.Length - 1; i >= 1; i--) {
					if ((unitOn_Enemy [i] == 1) && (isLeader_Enemy [i] == 1)) {
						selectedViewNum_Enemy = i;
						selectedFormationNum_Enemy = formationNum_Enemy [selectedViewNum_Enemy];
						found = 1;
						break;
					}
					if (found == 1) {
						break;
					}
				}
			}

		}
	}

	/// <summary>
	/// Same leader search as the OurForces version, except that when no leader qualifies it returns
	/// this component's own transform rather than null.
	/// </summary>
	public Transform FindFormationLeaderTransform_Enemy(int viewNum, int formationNum){
		Transform rtnTransform = this.transform;
		for (int i = 1; i < unitOn_Enemy.Length; i++) {
			if ((formationNum_Enemy [i] == formationNum) && (isLeader_Enemy [i] == 1)) {
				if (status_Enemy [i] == 1 || status_Enemy [i] == -1) {
					rtnTransform = transform_Enemy [i];
					break;
				}
			}
		}

		return rtnTransform;
	}

	/// <summary>
	/// Enemy side of the mutual air pairing. Both sides write the same arrays, so a pair formed
	/// here also marks our aircraft as having a target; a later FindMyAirTarget_OurForces call for
	/// that aircraft then goes straight to the round-robin step.
	/// </summary>
	public void FindMyAirTarget_Enemy(int viewNum){
		int found = 0;
		//내가 아직 타겟을 찾지 못 했고, 나는 파괴되지 않았다면, 아직 타겟이 없는 사람을 찾아라.
		if (found == 0) {
			if (status_Enemy [viewNum] == 1 && haveAirTarget_Enemy [viewNum] == 0) {
				for (int i = 1; i < unitOn_OurForces.Length; i++) {
					if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
						if (haveAirTarget_OurForces [i] == 0) {
							//내 타겟을 찾고~ 앗싸여깄구나
							myAirTargetID_Enemy [viewNum] = i;
							haveAirTarget_Enemy [viewNum] = 1;
							//이 사람에게서도 타겟이 있다고 표시해 (방해하지마)
							myAirTargetID_OurForces [i] = viewNum;
							haveAirTarget_OurForces [i] = 1;
							found = 1;
							return;
						}
					}
				}
			}
		}
		//아직 타겟을 찾지 못 했고, 서로 타겟이 있다면, 이미 타겟이 있는 사람 찾아라. (타겟팅 최적화 필요)
		if (found == 0) {
			FindMyNewAirTarget_Enemy (viewNum);
		}
	}

	/// <summary>
	/// Next live aircraft of ours, at status 1 or -1, after the current ID, wrapping once. With
	/// none, it drops the flag, sets the enemy's flightOrder to 0 and returns false.
	/// </summary>
	public bool FindMyNewAirTarget_Enemy(int viewNum){
		//타겟을 모두 찾지 못했을 시 (모두다 격파)
		int found = 0;
		for (int i = myAirTargetID_Enemy [viewNum] + 1; i < unitOn_OurForces.Length; i++) {
			if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
				myAirTargetID_Enemy [viewNum] = i;
				haveAirTarget_Enemy [viewNum] = 1;
				found = 1;
				return true;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				if (status_OurForces [i] == 1 || status_OurForces [i] == -1) {
					myAirTargetID_Enemy [viewNum] = i;
					haveAirTarget_Enemy [viewNum] = 1;
					found = 1;
					return true;
				}
			}
		}
		//혹시나 위의 조건으로 타겟 설정이 안된 경우, 재복귀
		if (found == 0) {
			haveAirTarget_Enemy [viewNum] = 0;
			flightOrder_Enemy [viewNum] = 0;
			return false;
		}
		return false;
	}

	/// <summary>
	/// Reads transform_OurForces at the stored ID; a destroyed or unassigned transform gives null.
	/// </summary>
	public Transform FindMyAirTargetTransform_Enemy(int viewNum){
		Transform rtnTarget = null;
		if (transform_OurForces [myAirTargetID_Enemy [viewNum]] != null) {
			rtnTarget = transform_OurForces [myAirTargetID_Enemy [viewNum]];
		}
		return rtnTarget;
	}

	/// <summary>
	/// Targets ground units tagged 1 under the same claim rules as FindMyLandTarget_OurForces, then
	/// falls back to FindMyNewLandTarget_Enemy.
	/// </summary>
	public void FindMyLandTarget_Enemy(int viewNum){
		int found = 0;
		//내가 아직 타겟을 찾지 못 했고, 나는 파괴되지 않았다면, 아직 타겟이 없는 사람을 찾아라.
		//출격 조건

		//출동 조건 (타겟이 있으면, 살아있으면, 가용인원이면)
		if (found == 0) {
			if (status_Enemy [viewNum] == 1 && haveLandTarget_Enemy [viewNum] == 0) {
				for (int i = 1; i < unitOn_LandUnit.Length; i++) {
					//대상 타겟 조건 (살아있으면, 진영이 敵 이면, 타겟이 없으면)

					if (status_LandUnit [i] == 1 && haveAirTarget_LandUnit [i] == 0 && affiliatedGroup_LandUnit [i] == 1) {
						//전투기에게 대상이 정해짐
						myLandTargetID_Enemy [viewNum] = i;
						//대상이 있음을 표시
						haveLandTarget_Enemy [viewNum] = 1;
						//대상에게도 타겟이 있으니 굳이 타겟이 없다고 표시 X
						haveAirTarget_LandUnit [i] = 1;
						found = 1;
						return;
					}
				}
			}
		}
		//아직 타겟을 찾지 못 했고, 서로 타겟이 있다면, 이미 타겟이 있는 사람 찾아라. (타겟팅 최적화 필요)
		//교전 조건 (타겟이 없고, 기다리고 있는 항공기가 있으면)
		if (found == 0) {
			FindMyNewLandTarget_Enemy (viewNum);
		}
	}

	/// <summary>
	/// Round-robin over group-1 ground units at status 1, with the same wrap and failure handling
	/// as the OurForces version.
	/// </summary>
	public bool FindMyNewLandTarget_Enemy(int viewNum){
		//타겟을 모두 찾지 못했을 시 (모두다 격파)
		int found = 0;
		for (int i = myLandTargetID_Enemy [viewNum] + 1; i < unitOn_LandUnit.Length; i++) {
			if (status_LandUnit [i] == 1 && affiliatedGroup_LandUnit [i] == 1) {
				myLandTargetID_Enemy [viewNum] = i;
				haveLandTarget_Enemy [viewNum] = 1;
				found = 1;
				return true;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_LandUnit.Length; i++) {
				if (status_LandUnit [i] == 1 && affiliatedGroup_LandUnit [i] == 1) {
					myLandTargetID_Enemy [viewNum] = i;
					haveLandTarget_Enemy [viewNum] = 1;
					found = 1;
					return true;
				}
			}
		}
		//혹시나 위의 조건으로 타겟 설정이 안된 경우, 재복귀
		if (found == 0) {
			haveLandTarget_Enemy [viewNum] = 0;
			flightOrder_Enemy [viewNum] = 0;
			return false;
		}
		return false;
	}

	/// <summary>
	/// Same null-aware lookup into transform_LandUnit for the enemy's stored land target ID.
	/// </summary>
	public Transform FindMyLandUnitTransform_Enemy(int viewNum){
		Transform rtnTarget = null;
		if (transform_LandUnit [myLandTargetID_Enemy [viewNum]] != null) {
			rtnTarget = transform_LandUnit [myLandTargetID_Enemy [viewNum]];
		}
		return rtnTarget;
	}

	/// <summary>
	/// Reserves the first free ground slot from 1 to 100 and returns it, or returns 0 when all 100
	/// are taken.
	/// </summary>
	public int UnregisteredNumber_LandUnit(){
		int rtn = 0;
		for (int i = 1; i < unitOn_LandUnit.Length; i++) {
			if (unitOn_LandUnit [i] == 0) {
				unitOn_LandUnit [i] = 1;
				rtn = i;
				break;
			}
		}
		return rtn;
	}

	//다음 유닛, 다음 분대
	public void NextUnit_LandUnit(int viewNum){
		// Same two-pass forward search as the aircraft versions, with no formation mode and no
		// formation number to copy.
		int found = 0;
		int viewNumTemp = viewNum + 1;
		if (viewNumTemp >= unitOn_LandUnit.Length) {
			viewNumTemp = 1;
		}
		for (int i = viewNumTemp; i < unitOn_LandUnit.Length; i++) {
			if (unitOn_LandUnit [i] == 1) {
				selectedViewNum_LandUnit = i;

				found = 1;
				break;
			}
			if (found == 1) {
				break;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_LandUnit.Length; i++) {
				if (unitOn_LandUnit [i] == 1) {
					selectedViewNum_LandUnit = i;

					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
		}

	}

	//이전 유닛, 이전 분대
	public void PreviousUnit_LandUnit(int viewNum){
		// Downward two-pass search that wraps below 1 to slot 100.
		int found = 0;
		int viewNumTemp = viewNum - 1;
		if (viewNumTemp < 1) {
			viewNumTemp = unitOn_LandUnit.Length - 1;
		}
		for (int i = viewNumTemp; i >= 1; i--) {
			if (unitOn_LandUnit [i] == 1) {
				selectedViewNum_LandUnit = i;

				found = 1;
				break;
			}
			if (found == 1) {
				break;
			}
		}
		if (found == 0) {
			for (int i = unitOn_LandUnit.Length - 1; i >= 1; i--) {
				if (unitOn_LandUnit [i] == 1) {
					selectedViewNum_LandUnit = i;

					found = 1;
					break;
				}
				if (found == 1) {
					break;
				}
			}
		}

	}



	/// <summary>
	/// Pairs a live ground unit that has no pairing yet with the first live enemy aircraft that has no
	/// land target yet; each records the other, as the air pairings do. The air targets are enemy
	/// aircraft, so this serves ground units of ours (group 1).
	/// </summary>
	public void FindMyAirTarget_LandUnit(int viewNum){
		//출격 명령이 내려오면
		//출동 조건 (미출격, 살아있으면, 진영이 敵 이면)
		if (status_LandUnit [viewNum] == 1 && haveAirTarget_LandUnit [viewNum] == 0) {
			// Only enemy aircraft at status 1 qualify, not -1 as in the aircraft-to-aircraft
			// search. The claim is read from haveLandTarget_Enemy, so an enemy aircraft that has
			// already picked a ground target is passed over.
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//대상 타겟 조건 (살아있으면, 진영이 敵 이면, 타겟이 없으면)
				if (status_Enemy [i] == 1 && haveLandTarget_Enemy [i] == 0) {
					myAirTargetID_LandUnit [viewNum] = i;
					haveAirTarget_LandUnit [viewNum] = 1;
					myLandTargetID_Enemy [i] = viewNum;
					haveLandTarget_Enemy [i] = 1;
					return;
				}
			}
		}

	}

	/// <summary>
	/// Round-robin to the next enemy aircraft at status 1 after the current ID, wrapping once,
	/// without claiming it. It returns nothing and leaves flight orders alone, and only drops the
	/// target flag when no enemy aircraft is at status 1.
	/// </summary>
	public void FindMyNewAirTarget_LandUnit(int viewNum){
		int found = 0;
		//타겟을 모두 찾지 못했을 시 (모두다 격파), 교전 조건 (타겟이 없고, 기다리고 있는 항공기가 있으면)
		for (int i = myAirTargetID_LandUnit [viewNum] + 1; i < unitOn_Enemy.Length; i++) {
			//대상 타겟 조건 (살아있으면, 진영이 敵이면, 今 기다리는 항공기가 타겟팅하고 있는 유닛이 아니면)
			if (status_Enemy [i] == 1) {
				myAirTargetID_LandUnit [viewNum] = i;
				haveAirTarget_LandUnit [viewNum] = 1;
				found = 1;
				return;
			}
		}
		if (found == 0) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				//대상 타겟 조건
				if (status_Enemy [i] == 1) {
					myAirTargetID_LandUnit [viewNum] = i;
					haveAirTarget_LandUnit [viewNum] = 1;
					found = 1;
					return;
				}
			}
		}
		//혹시나 위의 조건으로 타겟 설정이 안된 경우, 재복귀
		if (found == 0) {
			haveAirTarget_LandUnit [viewNum] = 0;
		}
	}

	/// <summary>
	/// Reads myLandTargetID_LandUnit. The target-finding methods above for ground units set the air
	/// target instead, so this ID may not reflect them.
	/// </summary>
	public Transform FindMyLandTargetTransform_LandUnit(int viewNum){
		Transform rtnTarget = null;
		if (transform_LandUnit [myLandTargetID_LandUnit [viewNum]] != null) {
			rtnTarget = transform_LandUnit [myLandTargetID_LandUnit [viewNum]];
		}
		return rtnTarget;
	}

	//AUTO

	//교전거리표시
	void EngagingDistanceIdentifier_OurForces (int order, int aircraftGroup){
 
		// Order 2 tests every pairing of one of our leaders with an enemy leader and raises the
		// all-scope dogfight request on the first pair within range, at most once per call.
		// Because && short-circuits, the transforms are only read after the leader, status and
		// flightOrder tests pass.
		if (order == 2) {
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				for (int j = 1; j < unitOn_Enemy.Length; j++) {
					if (
						(isLeader_OurForces [i] == 1) &&
						(isLeader_Enemy [j] == 1) &&
						(status_OurForces [i] == 1) &&
						(flightOrder_OurForces [i] != 3) &&
						(Vector3.Distance (transform_OurForces [i].position, transform_Enemy [j].position) <= distance_AvailableEnganging_Dogfight)) {
						COT_Order_AllDogfight_OurForces = true;
						return;
					}
				}

			}
		}
		// Order 3 checks our status-1 leaders not at flightOrder 2 against every ground unit
		// tagged 2, stopping at the first pair within the bombing range.
		if (order == 3) {
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				for (int j = 1; j < unitOn_LandUnit.Length; j++) {
					if (
						(isLeader_OurForces [i] == 1) &&
						(status_OurForces [i] == 1) &&
						(flightOrder_OurForces [i] != 2) &&
						(affiliatedGroup_LandUnit [j] == 2) &&
						(Vector3.Distance (transform_OurForces [i].position, transform_LandUnit [j].position) <= distance_AvailableEnganging_Bombing)) {
						// Raising the formation-scope flag means the bombing order goes to
						// whatever selectedFormationNum_OurForces holds when
						// WingCommander_OurForces runs.
						COT_Order_FormationBombing_OurForces = true;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// In order 2 the enemy leader must be at status 1 and not at flightOrder 3, while our leader
	/// only needs its leader flag. Order 3 looks for ground units tagged 1 near enemy leaders and
	/// raises the enemy formation-scope bombing request.
	/// </summary>
	void EngagingDistanceIdentifier_Enemy (int order, int aircraftGroup){
		if (order == 2) {
			for (int i = 1; i < unitOn_OurForces.Length; i++) {
				for (int j = 1; j < unitOn_Enemy.Length; j++) {
					if (
						(isLeader_OurForces [i] == 1) &&
						(isLeader_Enemy [j] == 1) &&
						(status_Enemy [j] == 1) &&
						(flightOrder_Enemy [j] != 3) &&
						(Vector3.Distance (transform_OurForces [i].position, transform_Enemy [j].position) <= distance_AvailableEnganging_Dogfight)) {
						COT_Order_AllDogfight_Enemy = true;
						return;
					}
				}

			}
		}
		if (order == 3) {
			for (int i = 1; i < unitOn_Enemy.Length; i++) {
				for (int j = 1; j < unitOn_LandUnit.Length; j++) {
					if (
						(isLeader_Enemy [i] == 1) &&
						(status_Enemy [i] == 1) &&
						(flightOrder_Enemy [i] != 2) &&
						(affiliatedGroup_LandUnit [j] == 1) &&
						(Vector3.Distance (transform_Enemy [i].position, transform_LandUnit [j].position) <= distance_AvailableEnganging_Bombing)) {
						COT_Order_FormationBombing_Enemy = true;
						return;
					}
				}
			}
		}
	}




	/// <summary>
	/// Drains our side's request flags in a fixed order: return, take off, land, dogfight, bombing,
	/// formation flight, each as all, formation, then individual. Each flag is cleared right after
	/// use, so one press yields one order. When several fire in the same frame, the later call wins
	/// for a shared scope: Return A together with Dogfight A leaves
	/// allOrderByWingCommander_OurForces at 2.
	/// </summary>
	public void WingCommander_OurForces () {
		//교전, 복귀
		//함수형태
		if (COT_Order_AllReturn_OurForces == true) {
			// groupType 2 routes to our side's fields only; groupType 1 would also write the
			// enemy's.
			WingCommandOrder_Return (1, 2);
			COT_Order_AllReturn_OurForces = false;
		}
		if (COT_Order_FormationReturn_OurForces == true) {
			WingCommandOrder_Return (2, 2);
			COT_Order_FormationReturn_OurForces = false;
		}
		if (COT_Order_IndividualReturn_OurForces == true) {
			WingCommandOrder_Return (3, 2);
			COT_Order_IndividualReturn_OurForces = false;
		}
		if (COT_Order_AllTakingOff_OurForces == true) {
			WingCommandOrder_TakingOff (1, 2);
			COT_Order_AllTakingOff_OurForces = false;
		}
		if (COT_Order_FormationTakingOff_OurForces == true) {
			WingCommandOrder_TakingOff (2, 2);
			COT_Order_FormationTakingOff_OurForces = false;
		}
		if (COT_Order_IndividualTakingOff_OurForces == true) {
			WingCommandOrder_TakingOff (3, 2);
			COT_Order_IndividualTakingOff_OurForces = false;
		}
		if (COT_Order_AllLanding_OurForces == true) {
			WingCommandOrder_Landing (1, 2);
			COT_Order_AllLanding_OurForces = false;
		}
		if (COT_Order_FormationLanding_OurForces == true) {
			WingCommandOrder_Landing (2, 2);
			COT_Order_FormationLanding_OurForces = false;
		}
		if (COT_Order_IndividualLanding_OurForces == true) {
			WingCommandOrder_Landing (3, 2);
			COT_Order_IndividualLanding_OurForces = false;
		}
		if (COT_Order_AllDogfight_OurForces == true) {
			WingCommandOrder_Dogfight (1, 2);
			COT_Order_AllDogfight_OurForces = false;
		}
		if (COT_Order_FormationDogfight_OurForces == true) {
			WingCommandOrder_Dogfight (2, 2);
			COT_Order_FormationDogfight_OurForces = false;
		}
		if (COT_Order_IndividualDogfight_OurForces == true) {
			WingCommandOrder_Dogfight (3, 2);
			COT_Order_IndividualDogfight_OurForces = false;
		}
		if (COT_Order_AllBombing_OurForces == true) {
			WingCommandOrder_Bombing (1, 2);
			COT_Order_AllBombing_OurForces = false;
		}
		if (COT_Order_FormationBombing_OurForces == true) {
			WingCommandOrder_Bombing (2, 2);
			COT_Order_FormationBombing_OurForces = false;
		}
		if (COT_Order_IndividualBombing_OurForces == true) {
			WingCommandOrder_Bombing (3, 2);
			COT_Order_IndividualBombing_OurForces = false;
		}
		if (COT_Order_AllFormationFlight_OurForces == true) {
			WingCommandOrder_FormationFlight (1, 2);
			COT_Order_AllFormationFlight_OurForces = false;
		}
		if (COT_Order_FormationFormationFlight_OurForces == true) {
			WingCommandOrder_FormationFlight (2, 2);
			COT_Order_FormationFormationFlight_OurForces = false;
		}
		if (COT_Order_IndividualFormationFlight_OurForces == true) {
			WingCommandOrder_FormationFlight (3, 2);
			COT_Order_IndividualFormationFlight_OurForces = false;
		}
	}

	/// <summary>
	/// The proximity check runs first, so a request it raises is dispatched later in this same
	/// call. It only runs while both aircraft counts are above 0, and while leaders stay in range
	/// it raises the request again every frame, keeping the enemy's all-scope update flag set.
	/// </summary>
	public void WingCommander_Enemy () {
		//적은 항상 자동전투지휘

		if ((totalNum_OurForces > 0) && (totalNum_Enemy > 0)) {
			EngagingDistanceIdentifier_Enemy (2, 0);
		}
		//교전, 복귀
		if (COT_Order_AllReturn_Enemy == true) {
			// Dispatch order and clearing match WingCommander_OurForces, with groupType 3
			// selecting the enemy fields.
			WingCommandOrder_Return (1, 3);
			COT_Order_AllReturn_Enemy = false;
		}
		if (COT_Order_FormationReturn_Enemy == true) {
			WingCommandOrder_Return (2, 3);
			COT_Order_FormationReturn_Enemy = false;
		}
		if (COT_Order_IndividualReturn_Enemy == true) {
			WingCommandOrder_Return (3, 3);
			COT_Order_IndividualReturn_Enemy = false;
		}
		if (COT_Order_AllTakingOff_Enemy == true) {
			WingCommandOrder_TakingOff (1, 3);
			COT_Order_AllTakingOff_Enemy = false;
		}
		if (COT_Order_FormationTakingOff_Enemy == true) {
			WingCommandOrder_TakingOff (2, 3);
			COT_Order_FormationTakingOff_Enemy = false;
		}
		if (COT_Order_IndividualTakingOff_Enemy == true) {
			WingCommandOrder_TakingOff (3, 3);
			COT_Order_IndividualTakingOff_Enemy = false;
		}
		if (COT_Order_AllLanding_Enemy == true) {
			WingCommandOrder_Landing (1, 3);
			COT_Order_AllLanding_Enemy = false;
		}
		if (COT_Order_FormationLanding_Enemy == true) {
			WingCommandOrder_Landing (2, 3);
			COT_Order_FormationLanding_Enemy = false;
		}
		if (COT_Order_IndividualLanding_Enemy == true) {
			WingCommandOrder_Landing (3, 3);
			COT_Order_IndividualLanding_Enemy = false;
		}
		if (COT_Order_AllDogfight_Enemy == true) {
			WingCommandOrder_Dogfight (1, 3);
			COT_Order_AllDogfight_Enemy = false;
		}
		if (COT_Order_FormationDogfight_Enemy == true) {
			WingCommandOrder_Dogfight (2, 3);
			COT_Order_FormationDogfight_Enemy = false;
		}
		if (COT_Order_IndividualDogfight_Enemy == true) {
			WingCommandOrder_Dogfight (3, 3);
			COT_Order_IndividualDogfight_Enemy = false;
		}
		if (COT_Order_AllBombing_Enemy == true) {
			WingCommandOrder_Bombing (1, 3);
			COT_Order_AllBombing_Enemy = false;
		}
		if (COT_Order_FormationBombing_Enemy == true) {
			WingCommandOrder_Bombing (2, 3);
			COT_Order_FormationBombing_Enemy = false;
		}
		if (COT_Order_IndividualBombing_Enemy == true) {
			WingCommandOrder_Bombing (3, 3);
			COT_Order_IndividualBombing_Enemy = false;
		}
		if (COT_Order_AllFormationFlight_Enemy == true) {
			WingCommandOrder_FormationFlight (1, 3);
			COT_Order_AllFormationFlight_Enemy = false;
		}
		if (COT_Order_FormationFormationFlight_Enemy == true) {
			WingCommandOrder_FormationFlight (2, 3);
			COT_Order_FormationFormationFlight_Enemy = false;
		}
		if (COT_Order_IndividualFormationFlight_Enemy == true) {
			WingCommandOrder_FormationFlight (3, 3);
			COT_Order_IndividualFormationFlight_Enemy = false;
		}
	}

	//1. 출격 문
	public void WingCommandOrder_TakingOff(int orderType, int groupType){
		// groupType 1 writes both sides but only for orderType 1; with orderType 2 or 3 it changes
		// nothing. groupType 2 is our side and 3 is the enemy, and orderType 1, 2 or 3 picks the
		// all, formation or individual field. Take off writes the value 1.
		if (groupType == 1 && orderType == 1) {
			allOrderByWingCommander_OurForces = 1;
			allOrderByWingCommander_Enemy = 1;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}

		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = 1;
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = 1;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = 1;
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = 1;
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = 1;
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = 1;
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	// -1. 착륙
	public void WingCommandOrder_Landing(int orderType, int groupType){
		//분류 : 1. 전체, 2. 분대, 3. 개별
		if (groupType == 1 && orderType == 1) {
			// Landing writes -1 and raises the same update flags as the other order methods, with
			// the same routing.
			allOrderByWingCommander_OurForces = -1;
			allOrderByWingCommander_Enemy = -1;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}
		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = -1;
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = -1;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = -1;
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = -1;
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = -1;
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = -1;
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	//2. 공중전(교전) Start
	public void WingCommandOrder_Dogfight(int orderType, int groupType){

		// Dogfight writes 2, with the same groupType and orderType routing as
		// WingCommandOrder_TakingOff.
		if (groupType == 1 && orderType == 1) {
			allOrderByWingCommander_OurForces = 2;
			allOrderByWingCommander_Enemy = 2;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}
		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = 2; 
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = 2;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = 2; 
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = 2; 
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = 2; 
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = 2; 
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	//0. 복귀
	public void WingCommandOrder_Return(int orderType, int groupType){
		//분류 : 1. 전체, 2. 분대, 3. 개별
		if (groupType == 1 && orderType == 1) {
			// Return writes 0, which is also the default value of the order fields, so only the
			// raised update flag tells a return order apart from no order at all.
			allOrderByWingCommander_OurForces = 0;
			allOrderByWingCommander_Enemy = 0;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}
		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = 0;
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = 0;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = 0;
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = 0;
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = 0;
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = 0;
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	//3. 폭격(교전)
	public void WingCommandOrder_Bombing(int orderType, int groupType){
		//분류 : 1. 전체, 2. 분대, 3. 개별
		if (groupType == 1 && orderType == 1) {
			// Bombing writes 3 with the same routing.
			allOrderByWingCommander_OurForces = 3;
			allOrderByWingCommander_Enemy = 3;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}
		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = 3;
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = 3;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = 3;
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = 3;
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = 3;
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = 3;
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	//4. 편대비행
	public void WingCommandOrder_FormationFlight(int orderType, int groupType){
		// Formation flight writes 4 with the same routing.
		if (groupType == 1 && orderType == 1){
			allOrderByWingCommander_OurForces = 4;
			allOrderByWingCommander_Enemy = 4;
			_updateAllWingCommandOrder_OurForces = 1;
			_updateAllWingCommandOrder_Enemy = 1;
		}
		if (groupType == 2) {
			if (orderType == 1) {
				allOrderByWingCommander_OurForces = 4;
				_updateAllWingCommandOrder_OurForces = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_OurForces = 4;
				_updateFormationWingCommandOrder_OurForces = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_OurForces = 4;
				_updateIndividualWingCommandOrder_OurForces = 1;
			}
		}
		if (groupType == 3) {
			if (orderType == 1) {
				allOrderByWingCommander_Enemy = 4;
				_updateAllWingCommandOrder_Enemy = 1;
			}
			if (orderType == 2) {
				formationOrderByWingCommander_Enemy = 4;
				_updateFormationWingCommandOrder_Enemy = 1;
			}
			if (orderType == 3) {
				individualOrderByWingCommander_Enemy = 4;
				_updateIndividualWingCommandOrder_Enemy = 1;
			}
		}
	}

	/// <summary>
	/// Each raised update flag adds Time.deltaTime to its own timer and is lowered on the first
	/// frame that timer exceeds its wait, which also resets the timer. The timer is not restarted
	/// when a new order raises a flag that is already 1, so an order given 0.4 seconds after
	/// another stays flagged for only about 0.1 seconds more.
	/// </summary>
	void TurnOffUpdateSignals(){
		if (_updateAllWingCommandOrder_OurForces == 1) {
			timeAO += Time.deltaTime;
			if (timeAO > waitAO) {
				_updateAllWingCommandOrder_OurForces = 0;
				timeAO = 0.0f;
			}
		}
		if (_updateAllWingCommandOrder_Enemy == 1) {
			timeAE += Time.deltaTime;
			if (timeAE > waitAE) {
				_updateAllWingCommandOrder_Enemy = 0;
				timeAE = 0.0f;
			}
		}
		if (_updateFormationWingCommandOrder_OurForces == 1) {
			timeFO += Time.deltaTime;
			if (timeFO > waitFO) {
				_updateFormationWingCommandOrder_OurForces = 0;
				// Lowering the formation or individual flag also resets the matching selection to
				// 0, so the target of a formation or individual order is held only for the
				// lifetime of its flag.
				selectedFormationNum_OurForces = 0;
				timeFO = 0.0f;
			}
		}
		if (_updateFormationWingCommandOrder_Enemy == 1) {
			timeFE += Time.deltaTime;
			if (timeFE > waitFE) {
				_updateFormationWingCommandOrder_Enemy = 0;
				selectedFormationNum_Enemy = 0;
				timeFE = 0.0f;
			}
		}
		if (_updateIndividualWingCommandOrder_OurForces == 1) {
			timeIO += Time.deltaTime;
			if (timeIO > waitIO) {
				_updateIndividualWingCommandOrder_OurForces = 0;
				selectedIndividualNum_OurForces = 0;
				timeIO = 0.0f;
			}
		}
		if (_updateIndividualWingCommandOrder_Enemy == 1) {
			timeIE += Time.deltaTime;
			if (timeIE > waitIE) {
				_updateIndividualWingCommandOrder_Enemy = 0;
				selectedIndividualNum_Enemy = 0;
				timeIE = 0.0f;
			}
		}
	}

	/// <summary>
	/// Dispatch runs before TurnOffUpdateSignals, so a flag raised in this frame already counts
	/// this frame's deltaTime. SelectFlightPath runs last and reads this frame's mouse click.
	/// </summary>
	void Update () {
		WingCommander_OurForces ();
		WingCommander_Enemy ();
		TurnOffUpdateSignals ();
		SelectFlightPath ();
	}

	/// <summary>
	/// On the map view with the flight path toggle on, a left click on Land places a flight path
	/// marker there and gives that point to the viewed unit's formation.
	/// </summary>
	void SelectFlightPath(){
		// GetMouseButtonDown is true only on the frame the button goes down, so holding the button
		// places one marker. Each new click spawns another flightPath instance and overwrites the
		// formation's stored point.
		if (view.camPos == 120 && signal_SelectFlightPath == 1 && Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			// Camera.main must exist. The raycast uses the default layers and unlimited distance,
			// and a hit on an object not tagged Land is ignored.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit) && hit.collider.gameObject.tag == "Land") {
				// The formation comes from the viewed slot at click time, so the point is stored
				// under the first slot of whatever formation selectedViewNum_OurForces belongs to.
				selectedFormationNum_OurForces = formationNum_OurForces [selectedViewNum_OurForces];
				// Instantiate places the marker at the hit point with no rotation and no parent.
				Instantiate (flightPath, hit.point, Quaternion.identity);
				transform_FormationFlightPath_OurForces [selectedFormationNum_OurForces] = hit.point;
				haveFormationFlightPath_OurForces [selectedFormationNum_OurForces] = 1;
			}
		}
	}
}
