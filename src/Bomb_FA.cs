/*
 * Flies a fired bomb from spawn to impact. Awake sets its launch velocity, jitters its aim
 * slightly, starts its sound and may adopt speed, type, slot, order and side from a nearby
 * aircraft. FixedUpdate re-applies velocity along the bomb's current forward each physics step, so
 * the rotations GuidedToTarget makes bend the path, and bombs from type-1 aircraft also sink by a
 * growing drop. Update widens the trigger after a short arming delay, OnTriggerEnter explodes once
 * on Land, and OnGUI draws a side-coloured marker over guided bombs.
 */
using System;
using UnityEngine;
public class Bomb_FA : MonoBehaviour
{
    private Rigidbody m_rigidbody;
    /// <summary>
    /// Speed along forward; Awake may overwrite it with the launcher's speed, and FixedUpdate
    /// re-applies whatever value it holds.
    /// </summary>
    private float velocityBomb = 300f;
    /// <summary>
    /// Marker size is a thirtieth of the screen height, set in Awake.
    /// </summary>
    private int size_TI;
    private Vector3 vTarget;
    /// <summary>
    /// 1 marks a guided bomb: only then does FixedUpdate steer it and OnGUI draw a marker.
    /// </summary>
    public int type_Bomb;
    public Texture image_TargetGreen;
    public Texture image_TargetRed;
    public GameObject explosion;
    private Ctrl_WingCommander_FA wingCommand;
    private Transform pos_View;
    public AudioClip bombSoundClip;
    private AudioSource bombSoundSource;
    private int aircraftNum;
    /// <summary>
    /// 1 draws the green marker and 2 the red one; any other value draws none.
    /// </summary>
    private int affiliatedGroup;
    private int aircraftOrder;
    private int aircraftType;
    /// <summary>
    /// Set to 1 on the first Land contact, which blocks further explosions and stops FixedUpdate
    /// driving velocity and the drop.
    /// </summary>
    private int signal_IsExplosion;
    private float timeReady;
    private int signal_Ready;
    /// <summary>
    /// Arming delay in seconds before Update widens the trigger.
    /// </summary>
    private float waitReady = 0.5f;
    /// <summary>
    /// Downward drop per physics step for type-1 aircraft bombs, growing by the step time until it
    /// passes 20.
    /// </summary>
    private float grv;
    private void Awake()
    {
        this.size_TI = Screen.height / 30;
        this.m_rigidbody = base.GetComponent<Rigidbody>();
        // This uses the default 300, because the launcher's speed is read further down; the
        // adopted speed takes over from the first FixedUpdate.
        this.m_rigidbody.velocity = base.transform.forward * this.velocityBomb;
        this.wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
        this.pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();
        // Up to half a degree of random pitch and yaw spreads bombs fired from the same point.
        float x = UnityEngine.Random.Range(-0.5f, 0.5f);
        float y = UnityEngine.Random.Range(-0.5f, 0.5f);
        base.transform.localEulerAngles += new Vector3(x, y, 0f);
        this.bombSoundSource = base.gameObject.AddComponent<AudioSource>();
        this.bombSoundSource.clip = this.bombSoundClip;
        this.bombSoundSource.Play();
        // A near-zero trigger radius until Update arms the bomb, so it barely overlaps anything
        // around the launch point.
        base.gameObject.GetComponent<SphereCollider>().radius = 0.01f;
        // The rays are tried in order and stop at the first one that hits anything, so raycastHit
        // holds only that hit; if it is not tagged OurForces, the defaults stay even if a later
        // ray would have reached the aircraft.
        RaycastHit raycastHit;
        // Short rays in five directions look for a nearby OurForces aircraft so the bomb can take
        // its speed, aircraft type, slot, flight order and side.
        if ((Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.forward * 100f), out raycastHit, 50f) || Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.up * 100f), out raycastHit, 50f) || Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.up * 100f * -1f), out raycastHit, 50f) || Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.right * 100f), out raycastHit, 50f) || Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.right * -100f), out raycastHit, 50f)) && raycastHit.collider.gameObject.tag == "OurForces")
        {
            this.velocityBomb = raycastHit.collider.gameObject.GetComponent<Rigidbody>().velocity.magnitude;
            Ctrl_Aircraft_FA aircraft = raycastHit.collider.gameObject.GetComponent<Ctrl_Aircraft_FA>();
            this.aircraftType = aircraft.type_Aircraft;
            // The launcher's slot and order steer the guided bomb at its land target, and its
            // side (OurForces) picks the marker colour.
            this.aircraftNum = aircraft.viewNum_OurForces;
            this.aircraftOrder = aircraft.flightOrder;
            this.affiliatedGroup = 1;
        }
		// Hard 30 s lifetime, so a bomb that never touches Land is still removed.
		UnityEngine.Object.Destroy(base.gameObject, 30f);
    }
    private void OnGUI()
    {
        // WorldToScreenPoint measures y from the bottom while GUI rects measure from the top,
        // hence Screen.height minus y below.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(base.transform.position);
        Vector3 viewVector = this.pos_View.position - base.transform.position;
        // The dot test keeps only bombs in front of the main view, and the bounds keep the whole
        // marker on screen; at 1080 px height size_TI is 36, so the centre must stay 18 px inside
        // each edge.
        if (this.type_Bomb == 1 && Vector3.Dot(viewVector, this.pos_View.forward) <= 0f && screenPoint.x >= this.size_TI / 2 && screenPoint.x <= Screen.width - this.size_TI / 2 && screenPoint.y >= this.size_TI / 2 && screenPoint.y <= Screen.height - this.size_TI / 2)
        {
            if (this.affiliatedGroup == 1)
            {
                // Width size_TI/1.5 with an integer size_TI/3 offset centres the marker: at
                // size_TI 36 it is 24 px wide, shifted 12 px.
                GUI.DrawTexture(new Rect(screenPoint.x - this.size_TI / 3, Screen.height - screenPoint.y - this.size_TI / 3, this.size_TI / 1.5f, this.size_TI / 1.5f), this.image_TargetGreen, ScaleMode.StretchToFill);
            }
            if (this.affiliatedGroup == 2)
            {
                GUI.DrawTexture(new Rect(screenPoint.x - this.size_TI / 3, Screen.height - screenPoint.y - this.size_TI / 3, this.size_TI / 1.5f, this.size_TI / 1.5f), this.image_TargetRed, ScaleMode.StretchToFill);
            }
        }
    }
    /// <summary>
    /// Compares the target's distance to points 10 units above/below and right/left of the bomb,
    /// then turns 50 degrees per second toward the nearer one; an axis with equal distances is left
    /// alone.
    /// </summary>
    private void GuidedToTarget()
    {
        // For order 3 with a nonzero slot, the target comes from the land unit tied to that slot
        // on the bomb's side; a null lookup keeps the previous vTarget.
        if (this.affiliatedGroup == 1 && this.aircraftOrder == 3 && this.aircraftNum != 0 && this.wingCommand.FindMyLandUnitTransform_OurForces(this.aircraftNum) != null)
        {
            this.vTarget = this.wingCommand.FindMyLandUnitTransform_OurForces(this.aircraftNum).position;
        }
        if (this.affiliatedGroup == 2 && this.aircraftOrder == 3 && this.aircraftNum != 0 && this.wingCommand.FindMyLandUnitTransform_Enemy(this.aircraftNum) != null)
        {
            this.vTarget = this.wingCommand.FindMyLandUnitTransform_Enemy(this.aircraftNum).position;
        }
        // Order 2 steers toward vTarget as it stands, since only the order-3 branches above assign
        // it.
        if (this.aircraftOrder == 2 || this.aircraftOrder == 3)
        {
            if (Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.up * 10f)) > Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.up * -10f)))
            {
                // Positive pitch tips the nose down in Unity, toward a target nearer the lower
                // point.
                base.transform.Rotate(Time.deltaTime * 50f, 0f, 0f);
            }
            if (Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.up * 10f)) < Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.up * -10f)))
            {
                base.transform.Rotate(Time.deltaTime * -50f, 0f, 0f);
            }
            if (Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.right * 10f)) < Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.right * -10f)))
            {
                base.transform.Rotate(0f, Time.deltaTime * 50f, 0f);
            }
            if (Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.right * 10f)) > Vector3.Distance(this.vTarget, base.transform.TransformPoint(Vector3.right * -10f)))
            {
                base.transform.Rotate(0f, Time.deltaTime * -50f, 0f);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Land")
        {
            if (this.signal_IsExplosion == 0)
            {
			// The explosion takes the Land object's rotation, not the bomb's.
			UnityEngine.Object.Instantiate<GameObject>(this.explosion, base.transform.position, other.transform.rotation);
                this.signal_IsExplosion = 1;
            }
            // Zeroing speed holds the bomb where it struck during the 1.5 s before removal.
            this.velocityBomb = 0f;
            this.m_rigidbody.velocity = base.transform.forward * this.velocityBomb;
		UnityEngine.Object.Destroy(base.gameObject, 1.5f);
        }
    }
    private void Update()
    {
        if (this.signal_Ready == 0)
        {
            this.timeReady += Time.deltaTime;
            if (this.timeReady > this.waitReady)
            {
                // After waitReady seconds the trigger grows to radius 5; signal_Ready keeps this
                // from running twice.
                base.gameObject.GetComponent<SphereCollider>().radius = 5f;
                this.signal_Ready = 1;
                this.timeReady = 0f;
            }
        }
    }
    private void FixedUpdate()
    {
        if (this.type_Bomb == 1)
        {
            this.GuidedToTarget();
        }
        if (this.signal_IsExplosion == 0)
        {
            // Setting velocity every step overwrites any other change to it, so only forward speed
            // and rotation shape the path.
            this.m_rigidbody.velocity = base.transform.forward * this.velocityBomb;
            if (this.aircraftType == 1)
            {
                // With a 0.02 s fixed step, grv reaches 1 after 50 steps, so the bomb is then
                // moved down 1 unit per step on top of its forward motion.
                if (this.grv < 20f)
                {
                    this.grv += Time.deltaTime * 1f;
                }
                base.transform.position -= new Vector3(0f, this.grv, 0f);
            }
        }
    }
}
