/*
 * Turns the attached object by 30 degrees per second of frame time, in one direction per call: L
 * and R yaw about local y, U and D pitch about local x.
 */
using UnityEngine;
public class Rotator_FA : MonoBehaviour
{
    public void RotateL()
    {
        base.transform.Rotate(0f, -30f * Time.deltaTime, 0f);
    }
    public void RotateR()
    {
        base.transform.Rotate(0f, 30f * Time.deltaTime, 0f);
    }
    public void RotateU()
    {
        base.transform.Rotate(-30f * Time.deltaTime, 0f, 0f);
    }
    public void RotateD()
    {
        base.transform.Rotate(30f * Time.deltaTime, 0f, 0f);
    }
}
