/*
 * Draws a HUD marker for this aircraft on each GUI event and manages the player's shared auto-aim
 * slot. Each pass projects the aircraft to screen space, uses a dot product with the view's
 * forward axis to tell front from behind, and either draws an in-view icon with a name label or
 * slides the point to the screen border along the ray from screen center and draws an edge icon.
 * Enemy instances write their ID_AutoAim into the player aircraft while inside a 3 degree cone
 * ahead of the view, and clear it on leaving or dying. Awake looks up four scene objects by name.
 */
using UnityEngine;

public class AircraftInfo_LE : MonoBehaviour
{
	public bool isPlayer;
	public bool isEnemy;
	public string str_Name;
	/// <summary>
	/// True while this instance has written its ID into the player's auto-aim slot; it stops the
	/// claim from being rewritten every frame and lets only the claimer clear it.
	/// </summary>
	private bool allocated_Target;
	/// <summary>
	/// Icon edge length in pixels, a thirtieth of the screen height, e.g. 36 at 1080.
	/// </summary>
	private int size_TI;
	/// <summary>
	/// Screen size is cached in Awake, so border clamping uses the resolution at start.
	/// </summary>
	private float screen_Width;
	private float screen_Height;
	public Texture image_TI;
	public Texture image_EdgeTI;
	public Texture image_PlayerAim;
	public Texture image_PlayerAutoAim;
	public Texture image_TiltBase;
	public Texture image_TiltPoint;
	private Transform m_transform;
	private Transform pos_View;
	private Ctrl_Aircraft_LE aircraft;
	private Ctrl_Aircraft_LE playerAircraft;
	private MissionClientManager_LE missionClient;
	private MissionPlayManager_LE missionPlay;
	private Vector3 pos_OnScreen;
	private Vector3 toTargetFromView;
	private GUIStyle styleInfo;
	private GUIContent contentInfo;
	private Vector2 sizeInfo;
	private float tiltValue;
	private float pullValue;

	void Awake()
	{
		this.size_TI = Screen.height / 30;
		this.screen_Width = Screen.width;
		this.screen_Height = Screen.height;
		this.m_transform = this.transform;
		this.pos_View = GameObject.Find("MissionView_LE").GetComponent<Transform>();
		this.aircraft = this.gameObject.GetComponent<Ctrl_Aircraft_LE>();
		// Every instance, the player's own included, finds the same player aircraft, whose
		// ID_AutoAim all enemies share.
		this.playerAircraft = GameObject.Find("PlayerAircraft_LE").GetComponent<Ctrl_Aircraft_LE>();
		this.missionClient = GameObject.Find("MissionClientManager_LE").GetComponent<MissionClientManager_LE>();
		this.missionPlay = GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>();

		this.Init_GUI();
	}

	private void Init_GUI()
	{
		this.styleInfo = new GUIStyle();
		this.styleInfo.richText = true;
		this.styleInfo.fontSize = Screen.height / 65;
		this.styleInfo.normal.textColor = Color.white;
		this.styleInfo.fontStyle = FontStyle.Bold;

		// The name is measured once here, and the label's horizontal offset uses this width, so a
		// later change to str_Name keeps the old centering.
		this.contentInfo = new GUIContent(this.str_Name);
		this.sizeInfo = this.styleInfo.CalcSize(this.contentInfo);
	}

	void OnGUI()
	{
		// While the menu is open, the mission is finished or readyMSI is false, nothing is drawn
		// and auto-aim claims are neither made nor released.
		if(!this.missionClient.menuOn && !this.missionPlay.missionFinished && this.missionPlay.readyMSI)
		{
			if(this.aircraft.isLive)
			{
				this.pos_OnScreen = Camera.main.WorldToScreenPoint(this.m_transform.position);
				// Points from the aircraft to the view, so its dot with the view's forward is
				// negative when the aircraft is ahead; zero, exactly abeam, also counts as ahead.
				this.toTargetFromView = this.pos_View.position - this.m_transform.position;
				if (Vector3.Dot(this.toTargetFromView, this.pos_View.forward) <= 0.0f)
				{
					// Outside the inset screen rectangle, the point is moved to the border, half
					// an icon in from the edge, along the line from screen center through its
					// projection.
					if(this.pos_OnScreen.x < this.size_TI * 0.5f || this.pos_OnScreen.x > this.screen_Width - this.size_TI * 0.5f || this.pos_OnScreen.y < this.size_TI * 0.5f || this.pos_OnScreen.y > this.screen_Height - this.size_TI * 0.5f)
					{
						if(this.pos_OnScreen.x < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.size_TI * 0.5f;
							// Keeps the slope of the center-to-point line. Example at 1920x1080
							// with size_TI 36: a projection at (-200, 700) gets x 18 and y =
							// (700-540)/(-200-960)*(18-960)+540, about 670.
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) * (this.pos_OnScreen.x - this.screen_Width * 0.5f) + this.screen_Height * 0.5f;
						}
						if(this.pos_OnScreen.x > this.screen_Width - this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.screen_Width - this.size_TI * 0.5f;
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width / 2) * (this.pos_OnScreen.x - this.screen_Width / 2) + this.screen_Height * 0.5f;
						}
						// These checks run in sequence, so a point beyond a corner is first moved
						// to a side edge and then, if its new y is still outside, moved again onto
						// the top or bottom edge.
						if(this.pos_OnScreen.y < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.y = this.size_TI * 0.5f;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height / 2) * (this.pos_OnScreen.y - this.screen_Height / 2) + this.screen_Width * 0.5f;
						}
						if(this.pos_OnScreen.y > this.screen_Height - this.size_TI / 2)
						{
							this.pos_OnScreen.y = this.screen_Height - this.size_TI / 2;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width / 2) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height / 2) * (this.pos_OnScreen.y - this.screen_Height / 2) + this.screen_Width / 2;
						}

						// WorldToScreenPoint puts y = 0 at the bottom and GUI rects put it at the
						// top, hence the screen_Height - y flip.
						GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI / 2, this.screen_Height - this.pos_OnScreen.y - this.size_TI / 2, this.size_TI, this.size_TI), this.image_EdgeTI);
					}
					else
					{
						// Within 10 units of the view the icon, and further down the name label,
						// are not drawn.
						if(Vector3.Distance(this.transform.position, this.pos_View.position) > 10.0f)
						{
							// Half-size icon, centered horizontally on the point and sitting above
							// it.
							GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI * 0.25f, this.screen_Height - this.pos_OnScreen.y - this.size_TI * 1.0f, this.size_TI * 0.5f, this.size_TI * 0.5f), this.image_TI);
						}

						if(this.isPlayer)
						{
							// The player's reticles follow the aircraft's screen x but stay at the
							// vertical center of the screen; the auto-aim ring is twice the size
							// of the aim ring.
							GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI * 1.0f, this.screen_Height * 0.5f - this.size_TI * 1.0f, this.size_TI * 2.0f, this.size_TI * 2.0f), this.image_PlayerAim);
							GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI * 2.0f, this.screen_Height * 0.5f - this.size_TI * 2.0f, this.size_TI * 4.0f, this.size_TI * 4.0f), this.image_PlayerAutoAim);
						}
						else
						{
							if(Vector3.Distance(this.transform.position, this.pos_View.position) > 10.0f)
							{
								// Shifted left by 45 percent of the measured name width so the
								// text sits roughly centered above the icon.
								GUI.Label(new Rect(this.pos_OnScreen.x - this.sizeInfo.x * 0.45f, this.screen_Height - this.pos_OnScreen.y - this.size_TI * 2.0f, this.size_TI, this.size_TI), this.str_Name, this.styleInfo);
							}

							if(this.isEnemy)
							{
								// Angle between the view-to-aircraft direction and the view's
								// forward axis; below 3 degrees the enemy counts as targeted.
								if(Vector3.Angle(this.m_transform.position - this.pos_View.position, this.pos_View.forward) < 3.0f)
								{
									if(!this.allocated_Target)
									{
										// Overwrites the shared slot, so when several enemies
										// enter the cone, the one that enters last holds it.
										this.playerAircraft.ID_AutoAim = this.aircraft.ID_AutoAim;
										this.allocated_Target = true;
									}
								}
								else
								{
									// Only the enemy still holding the slot clears it, so leaving
									// the cone never releases another enemy's claim; its own claim
									// ends either way, so it can claim again when it comes back.
									if(this.allocated_Target && this.aircraft.ID_AutoAim == this.playerAircraft.ID_AutoAim)
									{
										this.playerAircraft.ID_AutoAim = 0;
									}
									this.allocated_Target = false;
								}
							}
						}
					}
				}
				else
				{
					// Behind the view, an off-rectangle projection goes through the same border
					// clamping as in front.
					if(this.pos_OnScreen.x < this.size_TI * 0.5f || this.pos_OnScreen.x > this.screen_Width - this.size_TI * 0.5f || this.pos_OnScreen.y < this.size_TI * 0.5f || this.pos_OnScreen.y > this.screen_Height - this.size_TI * 0.5f)
					{
						if(this.pos_OnScreen.x < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.size_TI * 0.5f;
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) * (this.pos_OnScreen.x - this.screen_Width * 0.5f) + this.screen_Height * 0.5f;
						}
						if(this.pos_OnScreen.x > this.screen_Width - this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.screen_Width - this.size_TI * 0.5f;
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) * (this.pos_OnScreen.x - this.screen_Width * 0.5f) + this.screen_Height * 0.5f;
						}
						if(this.pos_OnScreen.y < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.y = this.size_TI * 0.5f;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) * (this.pos_OnScreen.y - this.screen_Height * 0.5f) + this.screen_Width * 0.5f;
						}
						if(this.pos_OnScreen.y > this.screen_Height - this.size_TI * 0.5f)
						{
							this.pos_OnScreen.y = this.screen_Height - this.size_TI * 0.5f;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) * (this.pos_OnScreen.y - this.screen_Height * 0.5f) + this.screen_Width * 0.5f;
						}
						GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI * 0.5f, this.screen_Height - this.pos_OnScreen.y - this.size_TI * 0.5f, this.size_TI, this.size_TI), this.image_EdgeTI);
					}
					else
					{
						// A target behind the camera whose projection lands inside the screen is
						// still pushed to the side edge on its side (or to the top or bottom edge
						// where that line leaves the screen), so it never shows as an in-view
						// marker.
						if (this.pos_OnScreen.x <= this.screen_Width * 0.5f)
						{
							this.pos_OnScreen.x = this.size_TI * 0.5f;
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) * (this.pos_OnScreen.x - this.screen_Width * 0.5f) + this.screen_Height * 0.5f;
						}
						if(this.pos_OnScreen.x > this.screen_Width * 0.5f)
						{
							this.pos_OnScreen.x = this.screen_Width - this.size_TI * 0.5f;
							this.pos_OnScreen.y = (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) * (this.pos_OnScreen.x - this.screen_Width * 0.5f) + this.screen_Height * 0.5f;
						}
						if(this.pos_OnScreen.y < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.y = this.size_TI * 0.5f;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) * (this.pos_OnScreen.y - this.screen_Height * 0.5f) + this.screen_Width * 0.5f;
						}
						if(this.pos_OnScreen.y > this.screen_Height - this.size_TI * 0.5f)
						{
							this.pos_OnScreen.y = this.screen_Height - this.size_TI * 0.5f;
							this.pos_OnScreen.x = (Camera.main.WorldToScreenPoint(this.transform.position).x - this.screen_Width * 0.5f) / (Camera.main.WorldToScreenPoint(this.transform.position).y - this.screen_Height * 0.5f) * (this.pos_OnScreen.y - this.screen_Height * 0.5f) + this.screen_Width * 0.5f;
						}
						// The top or bottom reprojection can land beyond the sides, so x is
						// clamped again to keep the edge icon fully on screen.
						if(this.pos_OnScreen.x < this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.size_TI * 0.5f;
						}
						if(this.pos_OnScreen.x > this.screen_Width - this.size_TI * 0.5f)
						{
							this.pos_OnScreen.x = this.screen_Width - this.size_TI * 0.5f;
						}					
						
						GUI.DrawTexture(new Rect(this.pos_OnScreen.x - this.size_TI * 0.5f, this.screen_Height - this.pos_OnScreen.y - this.size_TI * 0.5f, this.size_TI, this.size_TI), this.image_EdgeTI);
					}
				}
			}
			else
			{
				// A dead aircraft releases the slot only if it still holds it, leaving another
				// enemy's claim in place.
				if(this.allocated_Target && this.aircraft.ID_AutoAim == this.playerAircraft.ID_AutoAim)
				{
					this.playerAircraft.ID_AutoAim = 0;
					this.allocated_Target = false;
				}
			}
		}
	}
}
