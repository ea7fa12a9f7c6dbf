/*
 * Flies an aircraft around a loop of five waypoints by rotating and moving its transform directly,
 * not by physics forces. FixedUpdate calls FlyToCustomPoints, which advances the waypoint index,
 * hands the current point to GeneralFlight and pushes the aircraft forward. GeneralFlight picks
 * Control_ routines by how far the target lies off the nose. Those routines compare heights or
 * target distances of the six reference points to pick a Lever_ routine. Each Lever_ routine
 * rotates the transform and resets its opposite's ramp factor, so these fields carry state between
 * steps. When signal_IsMain is 1, the main view is also placed and aimed to watch this aircraft.
 */
using UnityEngine;
public class GeneralFlight_FA : MonoBehaviour
{
    /// <summary>
    /// Reference points compared in pairs (left/right, front/behind, up/down) by height or by
    /// distance to a target in every steering decision.
    /// </summary>
    public Transform point_Left;
    public Transform point_Right;
    public Transform point_Front;
    public Transform point_Behind;
    public Transform point_Up;
    public Transform point_Down;
    private Transform pos_View;
    /// <summary>
    /// Waypoints flown in order 1 to 5, then back to 1.
    /// </summary>
    public Transform point_FlightPoint1;
    public Transform point_FlightPoint2;
    public Transform point_FlightPoint3;
    public Transform point_FlightPoint4;
    public Transform point_FlightPoint5;
    /// <summary>
    /// Common multiplier on every Lever_ rotation rate.
    /// </summary>
    private float pilotage = 1f;
    /// <summary>
    /// One ramp factor per control direction: each grows by the elapsed time per call until it
    /// reaches 1 or slightly above, and using the opposite control drops it to 0.01, so a reversal
    /// starts gently.
    /// </summary>
    private float accelerationPull = 0.05f;
    private float accelerationPush = 0.05f;
    private float accelerationTiltL = 0.05f;
    private float accelerationTiltR = 0.05f;
    private float accelerationTurnL = 0.05f;
    private float accelerationTurnR = 0.05f;
    /// <summary>
    /// Off-nose angles in degrees that split GeneralFlight into coarse, medium and fine steering
    /// bands.
    /// </summary>
    private float angleHigh = 10f;
    private float angleLow = 2f;
    /// <summary>
    /// Index 1 to 5 of the waypoint currently flown to.
    /// </summary>
    private int switch_IndicatedPoint = 1;
    private Vector3 mainFlightPoint;
    /// <summary>
    /// Lerp rate for the forward push in FlyToCustomPoints.
    /// </summary>
    private float velocityAircraft = 2.5f;
    /// <summary>
    /// 1 makes this aircraft the one the main view follows.
    /// </summary>
    public int signal_IsMain = 0;
    private void Awake()
    {
        this.pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();
    }
    /// <summary>
    /// Pitches the nose up (negative x) at angle*pilotage*40*ramp degrees per second; angle 0.6 at
    /// full ramp gives 24 degrees per second.
    /// </summary>
    private void Lever_Pull(float angle)
    {
        this.accelerationPush = 0.01f;
        if (this.accelerationPull < 1f)
        {
            this.accelerationPull += Time.deltaTime;
        }
        base.transform.Rotate(-angle * this.pilotage * Time.deltaTime * 40f * this.accelerationPull, 0f, 0f);
    }
    /// <summary>
    /// Nose-down counterpart of Lever_Pull at the same rate.
    /// </summary>
    private void Lever_Push(float angle)
    {
        this.accelerationPull = 0.01f;
        if (this.accelerationPush < 1f)
        {
            this.accelerationPush += Time.deltaTime;
        }
        base.transform.Rotate(angle * this.pilotage * Time.deltaTime * 40f * this.accelerationPush, 0f, 0f);
    }
    /// <summary>
    /// Rolls about local z at 70 degrees per second per unit of angle at full ramp; Lever_TiltR is
    /// the mirror.
    /// </summary>
    private void Lever_TiltL(float angle)
    {
        this.accelerationTiltR = 0.01f;
        if (this.accelerationTiltL < 1f)
        {
            this.accelerationTiltL += Time.deltaTime;
        }
        base.transform.Rotate(0f, 0f, angle * this.pilotage * Time.deltaTime * 70f * this.accelerationTiltL);
    }
    private void Lever_TiltR(float angle)
    {
        this.accelerationTiltL = 0.01f;
        if (this.accelerationTiltR < 1f)
        {
            this.accelerationTiltR += Time.deltaTime;
        }
        base.transform.Rotate(0f, 0f, -angle * this.pilotage * Time.deltaTime * 70f * this.accelerationTiltR);
    }
    /// <summary>
    /// Rolls only while point_Up is above point_Down, so bank stops growing once the wings reach
    /// vertical and the aircraft is not rolled inverted.
    /// </summary>
    private void Lever_TiltL_Max(float angle)
    {
        this.accelerationTiltR = 0.01f;
        if (this.accelerationTiltL < 1f)
        {
            this.accelerationTiltL += Time.deltaTime;
        }
        if (this.point_Up.position.y > this.point_Down.position.y)
        {
            base.transform.Rotate(0f, 0f, angle * this.pilotage * Time.deltaTime * 70f * this.accelerationTiltL);
        }
    }
    private void Lever_TiltR_Max(float angle)
    {
        this.accelerationTiltL = 0.01f;
        if (this.accelerationTiltR < 1f)
        {
            this.accelerationTiltR += Time.deltaTime;
        }
        if (this.point_Up.position.y > this.point_Down.position.y)
        {
            base.transform.Rotate(0f, 0f, -angle * this.pilotage * Time.deltaTime * 70f * this.accelerationTiltR);
        }
    }
    /// <summary>
    /// Yaws at 30 degrees per second per unit of angle at full ramp; Lever_TurnR is the mirror.
    /// </summary>
    private void Lever_TurnL(float angle)
    {
        this.accelerationTurnR = 0.01f;
        if (this.accelerationTurnL < 1f)
        {
            this.accelerationTurnL += Time.deltaTime;
        }
        base.transform.Rotate(0f, -angle * this.pilotage * Time.deltaTime * 30f * this.accelerationTurnL, 0f);
    }
    private void Lever_TurnR(float angle)
    {
        this.accelerationTurnL = 0.01f;
        if (this.accelerationTurnR < 1f)
        {
            this.accelerationTurnR += Time.deltaTime;
        }
        base.transform.Rotate(0f, angle * this.pilotage * Time.deltaTime * 30f * this.accelerationTurnR, 0f);
    }
    /// <summary>
    /// Heights are rounded to tenths before comparing, so wing tips whose heights round equal count
    /// as level and get no roll, which keeps the correction from twitching.
    /// </summary>
    public void Control_WingToHorizontality(float angle)
    {
        if (Mathf.Round(this.point_Left.position.y * 10f) > Mathf.Round(this.point_Right.position.y * 10f))
        {
            this.Lever_TiltL(angle);
        }
        if (Mathf.Round(this.point_Left.position.y * 10f) < Mathf.Round(this.point_Right.position.y * 10f))
        {
            this.Lever_TiltR(angle);
        }
    }
    /// <summary>
    /// Levels the nose: a higher front point triggers Lever_Push, a higher rear point Lever_Pull.
    /// </summary>
    public void Control_MainBodyToHorizontally(float angle)
    {
        if (Mathf.Round(this.point_Front.position.y * 10f) > Mathf.Round(this.point_Behind.position.y * 10f))
        {
            this.Lever_Push(angle);
        }
        if (Mathf.Round(this.point_Front.position.y * 10f) < Mathf.Round(this.point_Behind.position.y * 10f))
        {
            this.Lever_Pull(angle);
        }
    }
    /// <summary>
    /// Distances are rounded in 0.2-unit steps; left 10.05 and right 10.12 give 50 and 51, so the
    /// left point counts as nearer and TiltL runs.
    /// </summary>
    public void Control_WingToTargetVertically(Vector3 target, float angle)
    {
        if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 5f) > Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 5f))
        {
            this.Lever_TiltR(angle);
        }
        if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 5f) < Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 5f))
        {
            this.Lever_TiltL(angle);
        }
    }
    /// <summary>
    /// Finer 0.02-unit comparison using the capped rolls; once both wing points are equally far,
    /// the aircraft is banked toward the target and Lever_Pull turns it in.
    /// </summary>
    public void Control_WingToTarget(Vector3 target, float angle)
    {
        if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 50f) > Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 50f))
        {
            this.Lever_TiltR_Max(angle);
        }
        else if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 50f) < Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 50f))
        {
            this.Lever_TiltL_Max(angle);
        }
        else
        {
            this.Lever_Pull(angle);
        }
    }
    /// <summary>
    /// Nose up when point_Up is nearer the target, down when point_Down is, and nothing when the
    /// two round equal at 0.2 units.
    /// </summary>
    public void Control_HeadToTarget(Vector3 target, float angle)
    {
        if (Mathf.Round(Vector3.Distance(this.point_Up.position, target) * 5f) < Mathf.Round(Vector3.Distance(this.point_Down.position, target) * 5f))
        {
            this.Lever_Pull(angle);
        }
        if (Mathf.Round(Vector3.Distance(this.point_Up.position, target) * 5f) > Mathf.Round(Vector3.Distance(this.point_Down.position, target) * 5f))
        {
            this.Lever_Push(angle);
        }
    }
    /// <summary>
    /// Same left/right test at 0.1 units, answered by yawing instead of rolling.
    /// </summary>
    public void Control_WingToTargetByTurning(Vector3 target, float angle)
    {
        if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 10f) > Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 10f))
        {
            this.Lever_TurnR(angle);
        }
        if (Mathf.Round(Vector3.Distance(this.point_Left.position, target) * 10f) < Mathf.Round(Vector3.Distance(this.point_Right.position, target) * 10f))
        {
            this.Lever_TurnL(angle);
        }
    }
    /// <summary>
    /// Bands: above angleHigh (10 degrees) it pulls hard or pitches, then banks and yaws strongly;
    /// between angleLow (2) and angleHigh it uses milder roll, pitch and yaw; at 2 degrees or less
    /// it trims gently and levels the wings.
    /// </summary>
    private void GeneralFlight(Vector3 targetAdvanced)
    {
        // A target behind the aircraft gets an extra gentle pull on top of the coarse band below.
        if (Vector3.Angle(targetAdvanced - base.transform.position, base.transform.forward) > 120f)
        {
            this.Lever_Pull(0.05f);
        }
        if (Vector3.Angle(targetAdvanced - base.transform.position, base.transform.forward) > this.angleHigh)
        {
            // Target on the upper side: a firm pull replaces the finer pitch control.
            if (Vector3.Distance(this.point_Up.position, targetAdvanced) < Vector3.Distance(this.point_Down.position, targetAdvanced))
            {
                this.Lever_Pull(0.6f);
            }
            else
            {
                this.Control_HeadToTarget(targetAdvanced, 0.3f);
            }
            this.Control_WingToTarget(targetAdvanced, 1.2f);
            this.Control_WingToTargetVertically(targetAdvanced, 0.2f);
            this.Control_WingToTargetByTurning(targetAdvanced, 1f);
        }
        if (Vector3.Angle(targetAdvanced - base.transform.position, base.transform.forward) <= this.angleHigh && Vector3.Angle(targetAdvanced - base.transform.position, base.transform.forward) > this.angleLow)
        {
            if (Vector3.Distance(this.point_Up.position, targetAdvanced) < Vector3.Distance(this.point_Down.position, targetAdvanced))
            {
                this.Control_WingToTargetVertically(targetAdvanced, 0.5f);
                this.Lever_Pull(0.55f);
            }
            else
            {
                this.Control_WingToTargetVertically(targetAdvanced, 0.5f);
                this.Control_HeadToTarget(targetAdvanced, 0.3f);
            }
            this.Control_WingToTargetByTurning(targetAdvanced, 0.15f);
        }
        if (Vector3.Angle(targetAdvanced - base.transform.position, base.transform.forward) <= this.angleLow)
        {
            this.Control_WingToTargetVertically(targetAdvanced, 0.1f);
            this.Control_WingToTargetByTurning(targetAdvanced, 0.15f);
            this.Control_HeadToTarget(targetAdvanced, 0.1f);
            // Only the fine band levels the wings, so the aircraft comes out of a turn flying
            // straight once it points at the waypoint.
            this.Control_WingToHorizontality(0.9f);
        }
    }
    /// <summary>
    /// The checks run in sequence within one call, so if the aircraft is within 25 units of
    /// consecutive waypoints, the index can advance more than once in one step.
    /// </summary>
    private void FlyToCustomPoints()
    {
        if (Vector3.Distance(base.transform.position, this.point_FlightPoint1.position) < 25f && this.switch_IndicatedPoint == 1)
        {
            this.switch_IndicatedPoint = 2;
        }
        if (Vector3.Distance(base.transform.position, this.point_FlightPoint2.position) < 25f && this.switch_IndicatedPoint == 2)
        {
            this.switch_IndicatedPoint = 3;
        }
        if (Vector3.Distance(base.transform.position, this.point_FlightPoint3.position) < 25f && this.switch_IndicatedPoint == 3)
        {
            this.switch_IndicatedPoint = 4;
        }
        if (Vector3.Distance(base.transform.position, this.point_FlightPoint4.position) < 25f && this.switch_IndicatedPoint == 4)
        {
            this.switch_IndicatedPoint = 5;
        }
        if (Vector3.Distance(base.transform.position, this.point_FlightPoint5.position) < 25f && this.switch_IndicatedPoint == 5)
        {
            this.switch_IndicatedPoint = 1;
        }
        if (this.switch_IndicatedPoint == 1)
        {
            this.mainFlightPoint = this.point_FlightPoint1.position;
        }
        if (this.switch_IndicatedPoint == 2)
        {
            this.mainFlightPoint = this.point_FlightPoint2.position;
        }
        if (this.switch_IndicatedPoint == 3)
        {
            this.mainFlightPoint = this.point_FlightPoint3.position;
        }
        if (this.switch_IndicatedPoint == 4)
        {
            this.mainFlightPoint = this.point_FlightPoint4.position;
        }
        if (this.switch_IndicatedPoint == 5)
        {
            this.mainFlightPoint = this.point_FlightPoint5.position;
        }
        this.GeneralFlight(this.mainFlightPoint);
        // Moves deltaTime*2.5 of the way to a point 150 units ahead along the nose; with a 0.02 s
        // step that is 0.05*150 = 7.5 units per step, 375 per second.
        base.transform.position = Vector3.Lerp(base.transform.position, base.transform.TransformPoint(Vector3.forward * 150f), Time.deltaTime * this.velocityAircraft);
    }
    private void FixedUpdate()
    {
        this.FlyToCustomPoints();
        if (this.signal_IsMain == 1)
        {
            if (Vector3.Distance(this.pos_View.position, base.transform.position) > 150f)
            {
                // If the view is more than 150 units away, it jumps to 150 units ahead on the
                // aircraft's local forward (1 + 149); the aircraft then flies toward and past it
                // until the next jump.
                this.pos_View.position = base.transform.TransformPoint(Vector3.forward + new Vector3(0f, 0f, 149f));
            }
            // Aimed every step, including right after a jump.
            this.pos_View.LookAt(base.transform.position);
        }
    }
}
