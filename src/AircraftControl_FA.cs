/*
 * Each frame, copies one angle from the Ctrl_Aircraft_FA found in its parents onto this part's
 * local rotation, with init_Controller picking which angle. Start must find that controller before
 * Update reads it.
 */
using UnityEngine;

public class AircraftControl_FA : MonoBehaviour {
	public int init_Controller;
	// -1~-4: Left -> Flap, AileronL, Elevator, Rudder
	// +1~+4: Right -> Flap, AileronR, Elevator, Rudder

	// --------------------------------------------------------------------------

	private Ctrl_Aircraft_FA aircraft;

	// -------------------------------------------
	void Start () {
		aircraft = this.GetComponentInParent<Ctrl_Aircraft_FA>();
	}

	// --------------------------------------------

	void Update () {
		if (init_Controller == -1 || init_Controller == 1){
			transform.localEulerAngles = new Vector3(aircraft.angleFlap, 0, 0);
		}
		if (init_Controller == -2){
			transform.localEulerAngles = new Vector3(aircraft.angleAileronL, 0, 0);
		}
		if (init_Controller == 2){
			transform.localEulerAngles = new Vector3(aircraft.angleAileronR, 0, 0);
		}
		if (init_Controller == -3 || init_Controller == 3){
			transform.localEulerAngles = new Vector3(aircraft.angleElevator, 0, 0);
		}
		// The rudder codes turn the part about local Y and all other codes turn it about local X.
		// Codes outside ±1 to ±4 leave the part untouched.
		if (init_Controller == -4 || init_Controller == 4){
			transform.localEulerAngles = new Vector3(0, aircraft.angleRudder, 0);
		}
	}
}
