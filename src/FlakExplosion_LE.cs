/*
 * Shifts a flak burst randomly up to 15 units per axis, then removes it after 3 seconds.
 */
using UnityEngine;

public class FlakExplosion_LE : MonoBehaviour
{
	void Start()
	{
		transform.position += new Vector3(Random.Range(-15.0f, 15.0f), Random.Range(-15.0f, 15.0f), Random.Range(-15.0f, 15.0f));		
		Destroy(gameObject, 3.0f);
	}
}
