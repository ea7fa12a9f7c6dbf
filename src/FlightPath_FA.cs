/*
 * Draws a screen marker for one world point of a type chosen by type_FlightPath. Start caches the
 * marker size, finds the WingCommander_FA and MainView_FA objects, and stores the selected path
 * number. OnGUI projects the point with Camera.main and uses a dot product against the main view's
 * facing to split front from back. Off-screen or behind points are pinned to the screen edge along
 * the line from the screen centre; only in-front, on-screen markers get text.
 */
using UnityEngine;

public class FlightPath_FA : MonoBehaviour {
	private Ctrl_WingCommander_FA wingCommand;
	private Ctrl_MainView_FA view;

	public int type_FlightPath;
	//0: Ourforeces ReturnPoint, -1: Enemy ReturnPoint, 1: Formation Flightpath 
	public Texture image_FlightPathFlag;

	/// <summary>
	/// Copied once in Start, so a marker keeps the path number that was selected when it appeared.
	/// </summary>
	private int pathNum;
	/// <summary>
	/// Read once at Start, so a later window resize does not change the marker size.
	/// </summary>
	private int size_TI;


	// ----------------------------------------------------------

	void Start () {
		// This uses integer division: at a height of 600 it gives 40, which makes a 20-pixel edge
		// margin and a 20-pixel marker.
		size_TI = Screen.height/15;
		// GameObject.Find looks these up by name, so both objects must exist when this marker
		// starts.
		wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
		view = GameObject.Find("MainView_FA").GetComponent<Ctrl_MainView_FA>();

		pathNum = wingCommand.selectedViewNum_OurForces;

		// Formation markers remove themselves after five seconds; no timer is set here for other
		// types.
		if (type_FlightPath == 1){
			Destroy(this.gameObject, 5);
		}
	}
	
	// -------------------------------------------------------------

	void OnGUI(){
		// The style is rebuilt on every OnGUI call, and its font size follows the screen height,
		// for example 10 at 600 pixels.
		GUIStyle style = new GUIStyle();
		style.richText = true;
		style.fontSize = Screen.height/55;
		style.normal.textColor = Color.white;

		//Calculation Screen Pos
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);

		//Caculate Target Direction to the Aircraft
		Vector3 viewVector = view.transform.position - transform.position;
		// viewVector points from the marker to the view, so a point ahead of the view gives a
		// negative dot; zero or below counts as in front.
		float dot = Vector3.Dot(viewVector, view.transform.forward);

		if (dot <= 0){
			// Each clamp pins one coordinate to the margin and recomputes the other on the line
			// from the screen centre through the projected point. Example on a 1000x600 screen
			// with a margin of 20 and a projection of (-200, 450): x becomes 20 and y =
			// (150/-700)*(20-500)+300 ≈ 403.
			if (screenPoint.x < size_TI/2 || screenPoint.x > Screen.width-size_TI/2 || screenPoint.y < size_TI/2 || screenPoint.y > Screen.height-size_TI/2){
				if (screenPoint.x < size_TI/2){
					screenPoint.x = size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				if (screenPoint.x > Screen.width-size_TI/2){
					screenPoint.x = Screen.width-size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				// The vertical clamps run after the horizontal ones and recompute x from the
				// original projection, so in a corner they override the earlier x.
				if (screenPoint.y < size_TI/2){
					screenPoint.y = size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				if (screenPoint.y > Screen.height-size_TI/2){
					screenPoint.y = Screen.height-size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				// WorldToScreenPoint measures y from the bottom while GUI rectangles measure from
				// the top, hence Screen.height minus y. The size_TI/4 offset centres the size_TI/2
				// square.
				GUI.DrawTexture(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), image_FlightPathFlag);

			} else {
				GUI.DrawTexture(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), image_FlightPathFlag);

				// Labels are drawn only here, for markers that are in front and on screen, and
				// they sit a quarter marker above the flag.
				if (type_FlightPath == 0){
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/2, size_TI/2, size_TI/2), "OurForces Return Point", style);
				}
				if (type_FlightPath == -1){
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/2, size_TI/2, size_TI/2), "Enemy Return Point", style);
				}
				if (type_FlightPath == 1){
					// Formation markers show the stored path number over the flag, with the
					// caption a further quarter marker to the left.
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), pathNum.ToString(), style);
					GUI.Label(new Rect(screenPoint.x-size_TI/2, Screen.height-screenPoint.y-size_TI/2, size_TI/2, size_TI/2), "Formation Flight Path", style);
				}
				if (type_FlightPath == 2){
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/2, size_TI/2, size_TI/2), "TOL Path", style);
					// This type also draws the flag texture a second time through a label at the
					// flag's position.
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), image_FlightPathFlag);
				}
				if (type_FlightPath == 3){
					GUI.Label(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/2, size_TI/2, size_TI/2), "Field Center", style);
				}

			}
		} else {
			// Behind the view and off screen, the marker gets the same edge pinning as in the
			// front case.
			if (screenPoint.x < size_TI/2 || screenPoint.x > Screen.width-size_TI/2 || screenPoint.y < size_TI/2 || screenPoint.y > Screen.height-size_TI/2){
				if (screenPoint.x < size_TI/2){
					screenPoint.x = size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				if (screenPoint.x > Screen.width-size_TI/2){
					screenPoint.x = Screen.width-size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				if (screenPoint.y < size_TI/2){
					screenPoint.y = size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				if (screenPoint.y > Screen.height-size_TI/2){
					screenPoint.y = Screen.height-size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				GUI.DrawTexture(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), image_FlightPathFlag);

			} else {
				// For points behind the camera the projection is mirrored, so the marker is pushed
				// out to the side edge by screen half (or to the top or bottom edge where that
				// line leaves the screen) and drawn there.
				if (screenPoint.x <= Screen.width/2){
					screenPoint.x = size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				if (screenPoint.x > Screen.width/2){
					screenPoint.x = Screen.width-size_TI/2;
					screenPoint.y = (Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)/(Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)*(screenPoint.x-Screen.width/2)+Screen.height/2;
				} 
				// A side pin can leave y off screen, so the vertical clamps follow and recompute x
				// along the same line.
				if (screenPoint.y < size_TI/2){
					screenPoint.y = size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				if (screenPoint.y > Screen.height-size_TI/2){
					screenPoint.y = Screen.height-size_TI/2;
					screenPoint.x = (Camera.main.WorldToScreenPoint(transform.position).x-Screen.width/2)/(Camera.main.WorldToScreenPoint(transform.position).y-Screen.height/2)*(screenPoint.y-Screen.height/2)+Screen.width/2;
				} 
				// Those recomputed x values can still fall outside the margins, so x is finally
				// clamped without moving y.
				if (screenPoint.x < size_TI/2){
					screenPoint.x = size_TI/2;
				} 
				if (screenPoint.x > Screen.width-size_TI/2){
					screenPoint.x = Screen.width-size_TI/2;
				} 
				GUI.DrawTexture(new Rect(screenPoint.x-size_TI/4, Screen.height-screenPoint.y-size_TI/4, size_TI/2, size_TI/2), image_FlightPathFlag);
			}
		}
	}
}
