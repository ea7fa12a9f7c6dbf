/*
 * Spins a trail part about its local Y axis by a random 15 to 70 degrees each frame. It does this
 * only when the parent aircraft's type, read once in Start, is 1 or 2.
 */
using UnityEngine;

public class EngineTrail_FA : MonoBehaviour {
	private Ctrl_Aircraft_FA aircraft;
	private int type_Aircraft;

	// --------------------------------------------------------------

	void Start () {
		aircraft = this.gameObject.GetComponentInParent<Ctrl_Aircraft_FA>();
		type_Aircraft = aircraft.type_Aircraft;
	}

	// -------------------------------------------------------------

	void Update () {
		if (type_Aircraft == 1 || type_Aircraft == 2){
			transform.Rotate(0, Random.Range(15f, 70f), 0);
		}
	}
}
