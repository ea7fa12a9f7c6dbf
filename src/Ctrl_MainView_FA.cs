using UnityEngine;

public class Ctrl_MainView_FA : MonoBehaviour {
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

	// ----------------------------------------------------------------------------

	public int viewMode = 0;
	// -1: 3rd Person View, 0: 1st Person View, 1: Myself View, 2: MyTarget View, 3: MyHead View

	public int viewDirection = 0;
	// 0: Forward, 1: Up, 2: Down, 3: Left, 4: Right

	public int camPos = 0;
	// 0: Follow Camera, 1: View from Weapons, 2: Lock & Follow

	public int viewFrom = 1;
	public Transform neutral;
	// 1: neutral(=Aircraft head), else: weapon(CIWS/AAM OutPOint) 

	// -----------------------------------------------------------------------

	//camera according to the mouse
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 2F;
	public float sensitivityY = 2F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	float rotationX = 0F;
	float rotationY = 0F;

	Quaternion originalRotation;

	public int signal_MouseLook = 0;

	//Signal
	public bool signal_TargetIndicatorOn = true;

	// ----------------------------------------------------------------------------

	void Awake () {
		// While mouse look is off, Update replaces this value every frame, so it only matters if
		// signal_MouseLook starts at 1.
		originalRotation = Quaternion.Euler(transform.forward);
		camPos = 0;
		viewFrom = 1;
	}

	// ----------------------------------------------------------

	void OnGUI(){

		if (signal_MouseLook == 1){
			GUI.Label(new Rect(Screen.width*35/50,Screen.height*3/15,200,200), "MouseLook");
		}

		// Five equal buttons sit in a row at 29/30 of the screen height, each a fifteenth of the
		// width; on a 1500-pixel-wide screen they start at x = 0, 100, 200, 300 and 400.
		if (GUI.Button(new Rect(Screen.width/15-Screen.width/15, Screen.height*29/30, Screen.width/15, Screen.height/32), "3P View")){ viewMode=-1;}
		if (GUI.Button(new Rect(Screen.width/15,                 Screen.height*29/30, Screen.width/15, Screen.height/32), "1P View")){ viewMode= 0;}
		if (GUI.Button(new Rect(Screen.width*2/15,               Screen.height*29/30, Screen.width/15, Screen.height/32), "MySelf"  )){ viewMode= 1;}
		if (GUI.Button(new Rect(Screen.width*3/15,               Screen.height*29/30, Screen.width/15, Screen.height/32), "MyTarget")){ viewMode= 2;}
		if (GUI.Button(new Rect(Screen.width*4/15,               Screen.height*29/30, Screen.width/15, Screen.height/32), "MyHead"  )){ viewMode= 3;}
	}

	// ----------------------------------------------------------------------------

	static float ClampAngle(float angle, float min, float max) {return Mathf.Clamp (angle, min, max);}

	/// <summary>
	/// Adds mouse deltas to the stored angles in degrees, clamps them, and rebuilds the rotation
	/// from originalRotation on each call instead of adding to the current rotation. For example,
	/// Mouse X of 0.5 at sensitivity 2 adds 1 degree of yaw. The MouseY branch negates both the
	/// angle and the axis, so it pitches the same way as the combined branch.
	/// </summary>
	void MouseLook() {
		if (axes == RotationAxes.MouseXAndY){
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);

			transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		} else if (axes == RotationAxes.MouseX){
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationX = ClampAngle (rotationX, minimumX, maximumX);

			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		} else {
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
			transform.localRotation = originalRotation * yQuaternion;
		}
		// Holding Minus or Equals moves the view 10 world units along world Z every frame, so the
		// speed follows the frame rate; this runs only while mouse look is on.
		if (Input.GetKey(KeyCode.Minus)){
			Vector3 pos = transform.position;
			pos -= new Vector3(0, 0, 10);

			transform.position = pos;
		}
		if (Input.GetKey(KeyCode.Equals)){
			Vector3 pos = transform.position;
			pos += new Vector3(0, 0, 10);

			transform.position = pos;
		}
	}

	// ----------------------------------------------------------------------------

	void ViewOrders(){

		if (Input.GetKeyDown(KeyCode.X)){ viewMode = -1; viewDirection = 0;}
		if (Input.GetKeyDown(KeyCode.C)){ viewMode = 0; viewDirection = 0;}
		if (Input.GetKeyDown(KeyCode.V)){ viewMode = 1; viewDirection = 0;}

		if (Input.GetKeyDown(KeyCode.F1)){
			if (viewDirection != 0){
				viewDirection = 0;
				return;
			}
			if (viewDirection == 0){
				viewDirection = 4;
			}
		}
		if (Input.GetKeyDown(KeyCode.F2)){ viewDirection = 1;}
		if (Input.GetKeyDown(KeyCode.F3)){ viewDirection = 2;}
		if (Input.GetKeyDown(KeyCode.F4)){ viewDirection = 3;}

		// Both branches recapture the current rotation, and turning mouse look on starts its turns
		// from zero, so toggling never makes the view jump.
		if (Input.GetKeyDown(KeyCode.I)){
			if (signal_MouseLook == 0){
				signal_MouseLook = 1;
				originalRotation = this.transform.rotation;
				rotationX = 0F;
				rotationY = 0F;
			} else {
				signal_MouseLook = 0;
				originalRotation = this.transform.rotation;
			}
		}
	}	

	void Update () {
		if (signal_MouseLook == 1){
			this.MouseLook();
		} else {
			originalRotation = this.transform.rotation;
		}

		ViewOrders();
	}
}
