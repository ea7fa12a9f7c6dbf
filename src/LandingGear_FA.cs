/*
 * Animates one landing-gear leg: main legs swing about local z between folded and unfolded angles,
 * and a tail wheel copies the aircraft's steering angle. Start sets the opening pose from
 * init_Status. Update eases the leg each frame toward the pose for _status_LandingGearOn and only
 * then refreshes that value from the parent Ctrl_Aircraft_FA, so a gear command shows one frame
 * later.
 */
using UnityEngine;
public class LandingGear_FA : MonoBehaviour
{
    /// <summary>
    /// 0 eases toward folded, 1 toward unfolded; overwritten every frame from the aircraft.
    /// </summary>
    public int _status_LandingGearOn;
    /// <summary>
    /// 1 starts folded, -1 unfolded; any other value keeps the authored pose.
    /// </summary>
    public int init_Status;
    public int isTailWheel;
    /// <summary>
    /// -1 for a left leg, 1 for a right leg; with any other value a main leg never moves.
    /// </summary>
    public int position;
    public int temp_show;
    private Vector3 leftFoldedAngle;
    private Vector3 leftUnfoldedAngle;
    private Vector3 rightFoldedAngle;
    private Vector3 rightUnfoldedAngle;
    private Ctrl_Aircraft_FA aircraft;
    private void Start()
    {
        // Searched on this object and its parents; Update reads both the gear signal and the
        // tail-wheel angle from it.
        this.aircraft = base.GetComponentInParent<Ctrl_Aircraft_FA>();
        this.leftFoldedAngle = new Vector3(0.1f, 0.1f, 270f);
        this.leftUnfoldedAngle = new Vector3(0.1f, 0.1f, 350f);
        this.rightFoldedAngle = new Vector3(0.1f, 0.1f, 90f);
        this.rightUnfoldedAngle = new Vector3(0.1f, 0.1f, 10f);
        if (this.isTailWheel == 0)
        {
            if (this.position == -1)
            {
                if (this.init_Status == 1)
                {
                    base.transform.localEulerAngles = this.leftFoldedAngle;
                }
                if (this.init_Status == -1)
                {
                    base.transform.localEulerAngles = this.leftUnfoldedAngle;
                }
            }
            if (this.position == 1)
            {
                if (this.init_Status == 1)
                {
                    base.transform.localEulerAngles = this.rightFoldedAngle;
                }
                if (this.init_Status == -1)
                {
                    base.transform.localEulerAngles = this.rightUnfoldedAngle;
                }
            }
        }
    }
    private void Update()
    {
        if (this.isTailWheel == 0)
        {
            if (this.position == -1)
            {
                if (this._status_LandingGearOn == 0 && base.transform.localEulerAngles.z != 265f)
                {
                    // Each frame covers a fraction 0.5*deltaTime of the way, about 0.008 at 60
                    // fps, so the swing slows as it nears the target pose.
                    base.transform.localEulerAngles = Vector3.Slerp(base.transform.localEulerAngles, this.leftFoldedAngle, Time.deltaTime * 0.5f);
                }
                if (this._status_LandingGearOn == 1 && base.transform.localEulerAngles.z != -10f)
                {
                    base.transform.localEulerAngles = Vector3.Slerp(base.transform.localEulerAngles, this.leftUnfoldedAngle, Time.deltaTime * 0.5f);
                }
            }
            if (this.position == 1)
            {
                if (this._status_LandingGearOn == 0 && base.transform.localEulerAngles.z != -265f)
                {
                    base.transform.localEulerAngles = Vector3.Slerp(base.transform.localEulerAngles, this.rightFoldedAngle, Time.deltaTime * 0.5f);
                }
                if (this._status_LandingGearOn == 1 && base.transform.localEulerAngles.z != 10f)
                {
                    base.transform.localEulerAngles = Vector3.Slerp(base.transform.localEulerAngles, this.rightUnfoldedAngle, Time.deltaTime * 0.5f);
                }
            }
        }
        else
        {
            // The tail wheel takes the aircraft's angleTailWheel directly as its yaw, with no
            // easing.
            base.transform.localEulerAngles = new Vector3(0f, this.aircraft.angleTailWheel, 0f);
        }
        this._status_LandingGearOn = this.aircraft.signal_LandingGearOn;
    }
}
