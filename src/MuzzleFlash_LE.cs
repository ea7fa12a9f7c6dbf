/*
 * Each frame gives the flash a random scale of 1 to 3 and a random roll of up to 15 degrees, so it
 * flickers.
 */
using UnityEngine;

public class MuzzleFlash_LE : MonoBehaviour 
{
	Transform m_transform;

	void Start () 
	{
		m_transform = transform;
	}

	void Update () 
	{
		m_transform.localScale = Vector3.one * Random.Range (1.0f, 3.0f);
		m_transform.Rotate (0.0f, 0.0f, Random.Range (-15.0f, 15.0f));
	}
}
