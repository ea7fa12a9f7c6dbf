using UnityEngine;

/// <summary>
/// Ground unit of either side: registers itself with the wing commander as a bombing target of
/// its side's group, is destroyed by an explosion or a wreck zone, and carries the main view when
/// the commander shows it.
/// </summary>
public class Ctrl_LandUnit_FA : MonoBehaviour {

	public int unitType;				// 2 : Anti-aircraft (Radar_FA fires on its own)
	public int signal_IsEnemy;			// 0 : OurForces / 1 : Enemy
	public int signal_IsDestroyed;		// 0 : Live / 1 : Destroyed

	Transform m_transform;
	Transform pos_View;

	Ctrl_WingCommander_FA wingCommand;
	Ctrl_MainView_FA view;

	int viewNum_LandUnit;				// slot with the wing commander, 0 : unregistered

	// ----------------------------------------------------------

	void Awake(){
		m_transform = this.transform;
		wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
		pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();
		view = pos_View.GetComponent<Ctrl_MainView_FA>();

		Register_LandUnit();
	}

	// ----------------------------------------------------------

	/// <summary>
	/// Takes the first free slot. Group 1 is the side the enemy bombs, group 2 the side our
	/// forces bomb.
	/// </summary>
	void Register_LandUnit(){
		viewNum_LandUnit = wingCommand.UnregisteredNumber_LandUnit();

		wingCommand.transform_LandUnit[viewNum_LandUnit] = m_transform;
		wingCommand.type_LandUnit[viewNum_LandUnit] = unitType;
		wingCommand.status_LandUnit[viewNum_LandUnit] = 1;

		if (signal_IsEnemy == 0){
			wingCommand.affiliatedGroup_LandUnit[viewNum_LandUnit] = 1;
			wingCommand.totalNum_LandUnit_OurForces++;
		}
		if (signal_IsEnemy == 1){
			wingCommand.affiliatedGroup_LandUnit[viewNum_LandUnit] = 2;
			wingCommand.totalNum_LandUnit_Enemy++;
		}
	}

	// ----------------------------------------------------------

	/// <summary>
	/// Destroyed once: the searches skip status 0, and Radar_FA stops on signal_IsDestroyed.
	/// </summary>
	void Destroyed_LandUnit(){
		if (signal_IsDestroyed == 1){
			return;
		}
		signal_IsDestroyed = 1;

		wingCommand.status_LandUnit[viewNum_LandUnit] = 0;

		if (signal_IsEnemy == 0){
			wingCommand.totalNum_LandUnit_OurForces--;
		}
		if (signal_IsEnemy == 1){
			wingCommand.totalNum_LandUnit_Enemy--;
		}
	}

	void OnTriggerEnter(Collider other){
		// An explosion or a wreck zone destroys the unit.
		if (other.gameObject.GetComponent<Explosion_FA>() != null || other.gameObject.GetComponent<DeathZone_FA>() != null){
			Destroyed_LandUnit();
		}
	}

	// ----------------------------------------------------------

	/// <summary>
	/// Trails 25 units behind and 5 above the unit, or looks down from 3000 above it on the map,
	/// easing at deltaTime * 3; while mouse look is on, Ctrl_MainView_FA moves the view.
	/// </summary>
	void View_Manager(){
		if (wingCommand.view_Group == 3 && wingCommand.selectedViewNum_LandUnit == viewNum_LandUnit && view.signal_MouseLook == 0){
			Vector3 camPoint = m_transform.TransformPoint(Vector3.forward * -25 + Vector3.up * 5);
			Quaternion camRotation = m_transform.rotation;
			if (view.camPos == 120){
				camPoint = m_transform.position + Vector3.up * 3000f;
				camRotation = Quaternion.Euler(90f, 0f, 0f);
			}
			pos_View.position = Vector3.Lerp(pos_View.position, camPoint, Time.deltaTime * 3);
			pos_View.rotation = Quaternion.Lerp(pos_View.rotation, camRotation, Time.deltaTime * 3);
		}
	}

	void Update(){
		View_Manager();
	}
}
