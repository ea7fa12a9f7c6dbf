/*
 * Drives a flare along its local down axis by overwriting its rigidbody velocity each frame, then
 * removes it after five seconds. The speed is scaled by deltaTime, so at 60 fps it is 7.5 units
 * per second.
 */
using UnityEngine;

public class Flare_FA : MonoBehaviour 
{	private Rigidbody m_rigidbody;

	// --------------------------------------------------

	void Start ()
	{	m_rigidbody = this.gameObject.GetComponent<Rigidbody>();
		Destroy(gameObject, 5); // 5s파괴
	}

	// -------------------------------------------------

	void Update ()
	{	m_rigidbody.velocity = transform.up * -450 * Time.deltaTime;
	}
}
