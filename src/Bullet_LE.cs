/*
 * Moves a fired round forward each physics step and removes it 3.5 s after spawning, or 0.1 s
 * after it touches a target of the opposing side.
 */
using UnityEngine;

public class Bullet_LE : MonoBehaviour
{
	public bool isEnemy;
	public bool isNeutral;
	
	Transform m_transform;
	float velocity;


	void Start ()
	{
		m_transform = transform;
		// Adds a small random pitch (−0.75 to 0.35 degrees) and yaw (±0.55 degrees) as spread.
		m_transform.localEulerAngles += new Vector3 (Random.Range (-0.75f, 0.35f), Random.Range (-0.55f, 0.55f), 0.0f);
		velocity = 12.0f;
		
		Destroy(gameObject, 3.5f);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A neutral round stops on Player or Enemy tags; otherwise it stops only on the tag of the
		// other side.
		if(!isNeutral)
		{
			if(!isEnemy)
			{
				if(other.gameObject.CompareTag("Enemy"))
				{
					Destroy(gameObject, 0.1f);
				}
			}
			else
			{
				if(other.gameObject.CompareTag("Player"))
				{
					Destroy(gameObject, 0.1f);
				}
			}
		}
		else
		{
			if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy"))
			{
				Destroy(gameObject, 0.1f);
			}
		}
	}
	
	void FixedUpdate () 
	{
		// Each step covers deltaTime×12 of the way to a point 10 units ahead; with a 0.02 s step
		// that is 2.4 units.
		m_transform.position = Vector3.Lerp (m_transform.position, m_transform.TransformPoint (Vector3.forward * 10.0f), Time.deltaTime * velocity);
	}
}
