/*
 * Aims a gun mounted on an aircraft at that aircraft's current target and spawns a bullet at
 * random intervals while the mission runs and the aircraft lives. Player-side guns take targets
 * from the combat manager's enemy transforms, and enemy-side guns take them from its player
 * transforms.
 */
using UnityEngine;

public class Ctrl_InstalledGun_LE : MonoBehaviour
{
	public bool isEnemy;
	public GameObject bullet_Player;
	public GameObject bullet_Enemy;

	private CombatManager_LE combat;
	private Ctrl_Aircraft_LE aircraft;
	private MissionPlayManager_LE missionPlay;
	private Transform m_transform;

	private float timeFToT;
	/// <summary>
	/// This starts at 0, so the first shot comes on the first frame that advances timeFToT. After
	/// each shot a new delay of 0.2 to 3.5 seconds is drawn.
	/// </summary>
	private float waitFToT;

	void Start()
	{
		m_transform = this.transform;

		combat = GameObject.Find ("CombatManager_LE").GetComponent<CombatManager_LE> ();
		aircraft = this.gameObject.GetComponentInParent<Ctrl_Aircraft_LE> ();
		missionPlay = GameObject.Find ("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE> ();
	}

	void FireToTarget()
	{
		timeFToT += Time.deltaTime;

		if (timeFToT > waitFToT) {

			waitFToT = Random.Range (0.2f, 3.5f);

			if (!isEnemy) {
				// Aims at a point one unit along the target's local forward axis, just ahead of
				// the target.
				m_transform.LookAt (combat.transform_Enemy [aircraft.currentEnemyID].TransformPoint (Vector3.forward * 1.0f));
				GameObject.Instantiate (bullet_Player, m_transform.position, m_transform.rotation);
			} else {
				m_transform.LookAt (combat.transform_Player [aircraft.currentEnemyID].TransformPoint (Vector3.forward * 1.0f));
				GameObject.Instantiate (bullet_Enemy, m_transform.position, m_transform.rotation);
			}
			timeFToT = 0.0f;
		}
	}

	void Update()
	{
		if (!missionPlay.missionFinished) {

			if (aircraft.isLive) {
				// An ID of 0 means there is no target, so the gun holds fire.
				if (aircraft.currentEnemyID != 0) {
					FireToTarget (); // AI攻击敌机
				}
			}
		}
	}
}
