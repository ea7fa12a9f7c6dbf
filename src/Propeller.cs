/*
 * Spins this object about its local Z axis at 3000 degrees per second.
 */
using UnityEngine;

//機体のプロペラ回しのみ
public class Propeller : MonoBehaviour
{
    private float velocity = 3000f;

    private void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * velocity);
    }
}
