/*
 * Spins a part every frame at angularVelocity degrees per second. type_Propeller 0 turns it about
 * local z; 3 turns it about local y or x, as type_Axis 0 or 1 picks. Other values leave it still.
 */
using UnityEngine;
public class Propeller_FA : MonoBehaviour
{
    public int angularVelocity;
    public int type_Propeller;
    public int type_Axis;

    private void Update()
    {
        if (this.type_Propeller == 0)
        {
            base.transform.Rotate(Vector3.forward * Time.deltaTime * this.angularVelocity);
        }
        if (this.type_Propeller == 3)
        {
            if (this.type_Axis == 0)
            {
                base.transform.Rotate(Vector3.up * Time.deltaTime * this.angularVelocity);
            }
            if (this.type_Axis == 1)
            {
                base.transform.Rotate(Vector3.right * Time.deltaTime * this.angularVelocity);
            }
        }
    }
}
