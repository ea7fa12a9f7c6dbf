/*
 * Aims and fires an enemy land unit's turret at OurForces aircraft. Start reads weapon type and
 * side from the parent Ctrl_LandUnit_FA. Each frame while that unit is intact, AttackTheTarget
 * either tries one random OurForces slot from the wing commander's arrays or, when it holds a
 * target, turns axisH and axisV a step toward it through Rotator_FA and runs the burst timer. A
 * target is dropped when it leaves radar range, its status changes or a burst sequence ends.
 */
using System;
using UnityEngine;
public class Radar_FA : MonoBehaviour
{
    private void Start()
    {
        this.wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
        this.landUnit = base.GetComponentInParent<Ctrl_LandUnit_FA>();
        this.typeWeapon = this.landUnit.unitType;
        this.signal_IsEnemy = this.landUnit.signal_IsEnemy;
    }
    /// <summary>
    /// Casts from each gun toward the unit's own position; if the first hit is Land, firing is
    /// switched off.
    /// </summary>
    private void DetectObstacleLand()
    {
        RaycastHit raycastHit;
        if ((Physics.Raycast(this.point_GunL.position, base.transform.position - this.point_GunL.position, out raycastHit, this.range_ConfirmLandDistance) || Physics.Raycast(this.point_GunR.position, base.transform.position - this.point_GunR.position, out raycastHit, this.range_ConfirmLandDistance)) && raycastHit.collider.gameObject.tag == "Land")
        {
            this.signal_GunFire = 0;
        }
    }
    private void AttackTheTarget()
    {
        if (this.signal_IsEnemy == 1)
        {
            if (this.signal_HaveTarget == 0)
            {
                // Integer Random.Range excludes the upper bound, so candidates run 1 to Length-1
                // and slot 0 is never tried; one slot is tried per frame.
                int candidate = UnityEngine.Random.Range(1, this.wingCommand.unitOn_OurForces.Length);
                // A slot qualifies only if its unitOn and status entries are both 1 and it lies
                // within distance_Radar.
                if (this.wingCommand.unitOn_OurForces[candidate] == 1 && Vector3.Distance(base.transform.position, this.wingCommand.transform_OurForces[candidate].position) < this.distance_Radar && this.wingCommand.status_OurForces[candidate] == 1)
                {
                    this.targetNum = candidate;
                    this.signal_HaveTarget = 1;
                    // Returning here means aiming starts on the next frame.
                    return;
                }
            }
            if (this.signal_HaveTarget == 1)
            {
                // Each pair turns the turret toward its nearer point: right nearer gives RotateR,
                // upper nearer gives RotateU, and equal distances leave that axis still.
                if (Vector3.Distance(this.point_Left.position, this.wingCommand.transform_OurForces[this.targetNum].position) > Vector3.Distance(this.point_Right.position, this.wingCommand.transform_OurForces[this.targetNum].position))
                {
                    this.axisH.GetComponent<Rotator_FA>().RotateR();
                }
                if (Vector3.Distance(this.point_Left.position, this.wingCommand.transform_OurForces[this.targetNum].position) < Vector3.Distance(this.point_Right.position, this.wingCommand.transform_OurForces[this.targetNum].position))
                {
                    this.axisH.GetComponent<Rotator_FA>().RotateL();
                }
                if (Vector3.Distance(this.point_Up.position, this.wingCommand.transform_OurForces[this.targetNum].position) > Vector3.Distance(this.point_Down.position, this.wingCommand.transform_OurForces[this.targetNum].position))
                {
                    this.axisV.GetComponent<Rotator_FA>().RotateD();
                }
                if (Vector3.Distance(this.point_Up.position, this.wingCommand.transform_OurForces[this.targetNum].position) < Vector3.Distance(this.point_Down.position, this.wingCommand.transform_OurForces[this.targetNum].position))
                {
                    this.axisV.GetComponent<Rotator_FA>().RotateU();
                }
                // Only weapon type 2 arms the gun, and it is re-armed every frame while a target
                // is held.
                if (this.typeWeapon == 2)
                {
                    this.signal_GunFire = 1;
                }
                // Leaving range or losing status 1 clears the target, the arming and the slot.
                if (Vector3.Distance(base.transform.position, this.wingCommand.transform_OurForces[this.targetNum].position) >= this.distance_Radar || this.wingCommand.status_OurForces[this.targetNum] != 1)
                {
                    this.signal_GunFire = 0;
                    this.signal_HaveTarget = 0;
                    this.targetNum = 0;
                }
            }
            if (this.signal_GunFire == 1)
            {
                this.timeFire += Time.deltaTime;
                // A cycle waits waitFire (0.05 s) of armed time, counts one step, then disarms
                // until the next frame re-arms it.
                if (this.timeFire > this.waitFire)
                {
                    int side = UnityEngine.Random.Range(0, 2);
                    // The bounds are redrawn every cycle, so shots come out roughly between counts
                    // 23 and 37, about 1.2 to 1.9 s in at just over 0.05 s per count; each shot is
                    // three bullets from one randomly chosen gun.
                    if (this.countFire > UnityEngine.Random.Range(22, 25) && this.countFire < UnityEngine.Random.Range(32, 38))
                    {
                        if (side == 0)
                        {
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunL.position, this.point_GunL.rotation);
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunL.position, this.point_GunL.rotation);
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunL.position, this.point_GunL.rotation);
                        }
                        if (side == 1)
                        {
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunR.position, this.point_GunR.rotation);
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunR.position, this.point_GunR.rotation);
				UnityEngine.Object.Instantiate<GameObject>(this.bullet, this.point_GunR.position, this.point_GunR.rotation);
                        }
                    }
                    this.countFire++;
                    this.timeFire = 0f;
                    this.signal_GunFire = 0;
                }
                // Past about 80 to 85 counts (some 4 s), the target is released and the count
                // restarts, so a fresh target is picked.
                if (this.countFire > UnityEngine.Random.Range(80, 85))
                {
                    this.signal_GunFire = 0;
                    this.signal_HaveTarget = 0;
                    this.countFire = 0;
                }
            }
        }
    }
    private void Update()
    {
        if (this.landUnit.signal_IsDestroyed == 0)
        {
            this.AttackTheTarget();
        }
    }
    public Transform point_Left;
    public Transform point_Right;
    public Transform point_Up;
    public Transform point_Down;
    public Transform point_GunL;
    public Transform point_GunR;
    public GameObject axisH;
    public GameObject axisV;
    public GameObject bullet;
    private Ctrl_WingCommander_FA wingCommand;
    private Ctrl_LandUnit_FA landUnit;
    private int typeWeapon;
    private float timeFire;
    private int signal_GunFire;
    private int countFire;
    private int targetNum;
    private int signal_HaveTarget;
    /// <summary>
    /// Length of the Land-check rays in DetectObstacleLand.
    /// </summary>
    private float range_ConfirmLandDistance = 12000f;
    private float waitFire = 0.05f;
    private int signal_IsEnemy;
    /// <summary>
    /// Range in units for both taking and keeping a target.
    /// </summary>
    private float distance_Radar = 7500f;
}
