/*
 * Spins the object about its local forward axis at Speed degrees per second.
 */
using UnityEngine;

public class Propeller_LE : MonoBehaviour
{
	public int Speed;

	void Update()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * Speed);
	}
}
