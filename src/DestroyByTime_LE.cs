/*
 * Destroys its game object time_Destroy seconds after it starts.
 */
using UnityEngine;

public class DestroyByTime_LE : MonoBehaviour
{
	public float time_Destroy;

	void Start()
	{
		Destroy(this.gameObject, this.time_Destroy);
	}
}
