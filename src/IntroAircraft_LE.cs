/*
 * Flies the object forward along its own axis with a small random pitch jitter each frame; fast
 * raises the speed factor from 0.1 to 1.2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroAircraft_LE : MonoBehaviour
{
	public bool fast;
	private Transform m_transform;
	private float randAngleUD;
	private float velocity = 0.1f;

	void Start()
	{
		this.m_transform = this.transform;
		if(fast)
		{
			this.velocity = 1.2f;
		}
	}
	
	void Update()
	{
		this.randAngleUD = Random.Range(-1.5f, 1.5f);
		this.m_transform.Rotate(Time.deltaTime * this.randAngleUD, 0.0f, 0.0f);
		// Moving deltaTime*velocity of the way toward a point 10 units ahead gives about
		// 10*velocity units per second: 1 normally, 12 when fast.
		this.m_transform.position = Vector3.Lerp(this.m_transform.position, this.m_transform.TransformPoint(Vector3.forward * 10.0f), Time.deltaTime * this.velocity);
		
	}
}
