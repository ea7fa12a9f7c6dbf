/*
 * Removes its game object three seconds after it starts.
 */
using UnityEngine;

public class DeathZone_FA : MonoBehaviour {
	void Start () {
		Destroy(this.gameObject, 3f);
	}
}
