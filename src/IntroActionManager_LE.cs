/*
 * Eases this object's position and rotation each frame toward point_MainBomber by a fraction that
 * scales with frame time, rotation at half the position rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroActionManager_LE : MonoBehaviour 
{
	public Transform point_MainBomber;
	private Transform m_transform;

	private void Start()
	{
		this.m_transform = this.transform;	
	}

	private void Update()
	{
		this.m_transform.position = Vector3.Lerp(this.m_transform.position, this.point_MainBomber.position, Time.deltaTime * 0.5f);
		this.m_transform.rotation = Quaternion.Lerp(this.m_transform.rotation, this.point_MainBomber.rotation, Time.deltaTime * 0.25f);
	}
}
