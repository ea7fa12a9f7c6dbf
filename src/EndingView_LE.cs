/*
 * Turns this object every frame to face point_Aircraft.
 */
using UnityEngine;

public class EndingView_LE : MonoBehaviour
{
	public Transform point_Aircraft;

	void Update ()
	{
		this.transform.LookAt(point_Aircraft);
	}
}
