/*
 * Fires a bullet from a ship every half second toward the enemy aircraft position the combat
 * manager reports, and stops once the mission is finished.
 */
using UnityEngine;

public class Ctrl_Ship_LE : MonoBehaviour
{
	public GameObject bullet;
	private CombatManager_LE combat;
	private MissionPlayManager_LE missionPlay;

	private Transform m_transform;
	private float time_Attack;
	private float wait_Attack = 0.5f;
	private Vector3 pos_Enemy =  new Vector3();

	void Start()
	{
		m_transform = this.transform;
		combat = GameObject.Find ("CombatManager_LE").GetComponent<CombatManager_LE> ();
		missionPlay = GameObject.Find ("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE> ();
	}

	void Attack_Aircrafts()
	{
		time_Attack += Time.deltaTime;

		if (time_Attack > wait_Attack) {
			pos_Enemy = combat.Get_EnemyAircraftTransform ();
			// The bullet spawns one unit above the ship in its local space, but its heading runs
			// from the ship's origin to the target.
			GameObject.Instantiate (bullet, m_transform.TransformPoint(Vector3.up * 1.0f), Quaternion.LookRotation(pos_Enemy - m_transform.position));
			time_Attack = 0.0f;
		}
	}

	void Update()
	{
		if (!missionPlay.missionFinished) {
			Attack_Aircrafts ();
		}		
	}
}
