/*
 * Runs one mission's HUD and outcome. Start finds the client, player, combat and
 * reinforcement-point objects by name, and after 5 s ReadyMSI adds ammo and turns on both the HUD
 * and the win/lose checks. Each Update sets missionStatus from the two point totals and, during an
 * AA strike, spawns guns on live enemies. OnGUI draws the ammo and altitude readouts and ad
 * buttons that set a flag on UnityAds_LE and call ShowAds. The public Action_ methods apply each
 * reward, and once missionFinished is set both the checks and the HUD stop.
 */
using UnityEngine;

public class MissionPlayManager_LE : MonoBehaviour
{
	public int thisMissionNum;

	public bool isFinalMission;

	public bool missionFinished;
	
	public int missionStatus = 0;	// 1: Achieve / -1: Failed
	
	public int missionPoints_Player;
	public int missionPoints_Enemy;
	
	public int ID_Player;
	public bool showWarningToPlayer = false;
	float alphaWarning = 1.0f;
	
	/// <summary>
	/// These are read once, at Start. Screen.width / 15 is integer division, so a width of 1000
	/// gives 66, not 66.67.
	/// </summary>
	float unitButtonSize;
	float screenWith;
	float screenHeight;
	
	public int num_Bullets;
	public int num_Rockets;
	
	public int altitude;
	
	public Texture info_PlayerBullet;
	public Texture info_PlayerRocket;
	public Texture info_PlayerAltitude;
	public Texture ads_ChargingAmmo;
	public Texture ads_ExtendingGun;
	public Texture ads_CallAAGun;
	public Texture ads_Reinforcements;
	
	public int count_Reinforcements;
	public bool hide_ExtendingGun;
	
	Transform point_Reinforcement;
	public GameObject unit_PlayerAAGun;
	public GameObject unit_PlayerReinforcement;
	public GameObject unit_EnemyReinforcement;
	
	Ctrl_Aircraft_LE player;
	MissionClientManager_LE missionClient;
	CombatManager_LE combat;

	GUIStyle styleButton;
	GUIStyle styleInfo;
	GUIStyle styleAltitude;
	
	GUIContent contentInfo;
	Vector2 sizeInfo;
	
	bool activate_CallAAGun = false;
	public bool readyMSI;
	float wait_AAGun = 1.0f;
	float time_AAGun;
	bool COT_InitUnits;
	
	float randPos = 1.0f;
	
	void Start()
	{
		unitButtonSize = Screen.width / 15;
		screenWith = Screen.width;
		screenHeight = Screen.height;
		// GameObject.Find returns null when no object has that name, so a scene without any of
		// these names throws here.
		missionClient = GameObject.Find("MissionClientManager_LE").GetComponent<MissionClientManager_LE>();
		player = GameObject.Find("PlayerAircraft_LE").GetComponent<Ctrl_Aircraft_LE>();
		combat = GameObject.Find("CombatManager_LE").GetComponent<CombatManager_LE>();
		point_Reinforcement = GameObject.Find("point_PlayerReinforcement").GetComponent<Transform>();
		
		// Until ReadyMSI runs, OnGUI draws nothing and MissionStatusIdentifier leaves
		// missionStatus unchanged.
		Invoke("ReadyMSI", 5.0f);
		
		Init_GUI();
	}
	
	void Init_GUI()
	{
		styleButton = new GUIStyle();
		styleButton.richText = true;
		// Integer division, so a 1080-pixel-high screen gives a 30-point font.
		styleButton.fontSize = Screen.height / 35;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.BoldAndItalic;
		
		styleInfo = new GUIStyle();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 45;
		styleInfo.normal.textColor = Color.red;
		styleInfo.fontStyle = FontStyle.Bold;
		
		styleAltitude = new GUIStyle();
		styleAltitude.richText = true;
		styleAltitude.fontSize = Screen.height / 35;
		styleAltitude.normal.textColor = Color.white;
		styleAltitude.fontStyle = FontStyle.Bold;
		
		styleInfo.normal.textColor = new Color(255, 0, 0, alphaWarning);
		contentInfo = new GUIContent("WARNING! ENEMY ATTACK!");
        // The measured width centres the warning text horizontally.
        sizeInfo = styleInfo.CalcSize(contentInfo);
	}

	
	void OnGUI()
	{
		if(!missionFinished && !missionClient.menuOn && readyMSI)
		{
			if(showWarningToPlayer)
			{
				// Drawn while alphaWarning falls by 1 per second, so the warning shows for about
				// one second, then hides and resets for the next trigger.
				GUI.Label(new Rect(screenWith*0.5f - sizeInfo.x*0.5f, screenHeight*4.0f/15.0f, unitButtonSize, unitButtonSize), "WARNING! ENEMY ATTACK!", styleInfo);
	
				if(alphaWarning > 0)
				{
					// OnGUI runs once for each GUI event, so only the repaint pass counts time.
					if(Event.current.type == EventType.Repaint)
					{
						alphaWarning -= Time.deltaTime * 1.0f;
					}
				}
				else
				{
					showWarningToPlayer = false;
					alphaWarning = 1.0f;
				}
			}
			
			// Readouts sit at 2, 3 and 4 fifteenths of the width, each centred by half a button
			// width, with its number offset by 0.2 of a button.
			if(GUI.Button(new Rect(screenWith*2.0f/15.0f - unitButtonSize*0.5f, screenHeight*1.0f/15.0f, unitButtonSize, unitButtonSize), info_PlayerBullet, styleButton))
			{}
			GUI.Label(new Rect(screenWith*2.0f/15.0f - unitButtonSize*0.2f, screenHeight*1.0f/15.0f + unitButtonSize*0.2f, unitButtonSize, unitButtonSize), num_Bullets.ToString(), styleButton);
			
			if(GUI.Button(new Rect(screenWith*3.0f/15.0f - unitButtonSize*0.5f, screenHeight*1.0f/15.0f, unitButtonSize, unitButtonSize), info_PlayerRocket, styleButton))
			{}
			GUI.Label(new Rect(screenWith*3.0f/15.0f - unitButtonSize*0.2f, screenHeight*1.0f/15.0f + unitButtonSize*0.2f, unitButtonSize, unitButtonSize), num_Rockets.ToString(), styleButton);
			
			if(GUI.Button(new Rect(screenWith*4.0f/15.0f - unitButtonSize*0.5f, screenHeight*1.0f/15.0f, unitButtonSize, unitButtonSize), info_PlayerAltitude, styleButton))
			{}
			GUI.Label(new Rect(screenWith*4.0f/15.0f - unitButtonSize*0.2f, screenHeight*1.0f/15.0f + unitButtonSize*0.2f, unitButtonSize, unitButtonSize), altitude.ToString() + "m", styleAltitude);
			// The colour is set after the label is drawn, so it takes effect on the next GUI
			// event; below 200 m the altitude shows red.
			if(altitude >= 200)
			{
				styleAltitude.normal.textColor = Color.white;
			}
			else
			{
				styleAltitude.normal.textColor = Color.red;
			}
			
			// The refill offer appears at 500 bullets or fewer, or 3 rockets or fewer.
			if(num_Bullets < 501 || num_Rockets < 4)
			{
				// Integer math here: a 1000-pixel width gives 9000/15 = 600.
				if(GUI.Button(new Rect(Screen.width*9/15 - unitButtonSize*0.5f, Screen.height/15, unitButtonSize, unitButtonSize), ads_ChargingAmmo, styleButton))
				{
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().action_ChargingAmmo = true;
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().ShowAds();
				}
			}
			
			if(!hide_ExtendingGun)
			{
				if(GUI.Button(new Rect(Screen.width*10/15 - unitButtonSize*0.5f, Screen.height/15, unitButtonSize, unitButtonSize), ads_ExtendingGun, styleButton))
				{
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().action_ExtendingGun = true;
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().ShowAds();
				}
			}
			
			if(GUI.Button(new Rect(Screen.width*11/15 - unitButtonSize*0.5f, Screen.height/15, unitButtonSize, unitButtonSize), ads_CallAAGun, styleButton))
			{
				GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().action_CallAAGun = true;
				GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().ShowAds();
			}
			
			// Shown while count_Reinforcements is 3 or less; nothing here changes that count.
			if(count_Reinforcements <= 3)
			{
				if(GUI.Button(new Rect(Screen.width*12/15 - unitButtonSize*0.5f, Screen.height/15, unitButtonSize, unitButtonSize), ads_Reinforcements, styleButton))
				{
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().action_Reinforcements = true;
					GameObject.Find("UnityAds_LE").GetComponent<UnityAds_LE>().ShowAds();
				}
			}
		}
	}
	
	void ReadyMSI()
	{
		readyMSI = true;
		// Adds to whatever ammo is already set, unlike Action_ChargingAmmo, which overwrites it.
		num_Bullets += 1500;
		num_Rockets += 8;
	}
	
	/* Advertisement Ctrl*/
	public void Action_ChargingAmmo()
	{
		// Sets both counts outright, so a refill never goes above 1500 bullets and 8 rockets.
		num_Bullets = 1500;
		num_Rockets = 8;
	}
	
	public void Action_ExtendingGun()
	{
		player.Activate_PlayerExtendedGun();
	}
	
	public void Action_CallAAGun()
	{
		activate_CallAAGun = true;
		// A repeat call during a strike drops the pending Deactivate, so the strike runs 19 s
		// from the latest call.
		CancelInvoke("Deactivate_AAGun");
		Invoke("Deactivate_AAGun", 19.0f);
	}
	
	public void Action_Reinforcements()
	{
		// Spawns four units, all at the same position and rotation.
		Instantiate(unit_PlayerReinforcement, point_Reinforcement.position, point_Reinforcement.rotation);
		Instantiate(unit_PlayerReinforcement, point_Reinforcement.position, point_Reinforcement.rotation);
		Instantiate(unit_PlayerReinforcement, point_Reinforcement.position, point_Reinforcement.rotation);
		Instantiate(unit_PlayerReinforcement, point_Reinforcement.position, point_Reinforcement.rotation);
	}
	
	void Activate_AAGun()
	{
		// The timer is not cleared when a strike ends, so the first wave of a later strike can
		// come sooner than one second.
		time_AAGun += Time.deltaTime;
		
		if(time_AAGun > wait_AAGun)
		{
			// Counts from index 1 and relies on isLive_Enemy and transform_Enemy being at least as
			// long as unitOn_Enemy.
			for(int num_unitOn_Enemy = 1; num_unitOn_Enemy < combat.unitOn_Enemy.Length; num_unitOn_Enemy++)
			{
				if(combat.isLive_Enemy[num_unitOn_Enemy])
				{
					Instantiate(unit_PlayerAAGun, combat.transform_Enemy[num_unitOn_Enemy].position, transform.rotation);
				}
			}
			
			// Restarting at zero gives about one wave per second while the strike is active.
			time_AAGun = 0.0f;
		}
	}
	
	void Deactivate_AAGun()
	{
		activate_CallAAGun = false;
	}
	
	void MissionStatusIdentifier()
	{
		if(readyMSI)
		{
			// Failure is tested after success, so if both totals reach zero in the same frame the
			// mission is failed.
			if(missionPoints_Enemy <= 0) // Achieve
			{
				missionStatus = 1;
			}
			
			if(missionPoints_Player <= 0) // Failed
			{
				missionStatus = -1;
			}
		}
		

		// A nonzero status, even one set by another script before readyMSI, finishes the mission;
		// Update then stops calling this, so the result stays fixed.
		if(missionStatus != 0)
		{
			missionFinished = true;
		}
	}
	
	void Init_Units()
	{
	}
	
	void Update()
	{
		// Makes Init_Units run once, on the first Update rather than in Start.
		if(!COT_InitUnits)
		{
			Init_Units();
			COT_InitUnits = true;
		}
		
		if(!missionFinished)
		{
			MissionStatusIdentifier();
			if(activate_CallAAGun)
				Activate_AAGun();
		}
		
		/*for test*/
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			// These keys are read outside the missionFinished check, so they work after the
			// mission ends as well.
			Action_ChargingAmmo();
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			Action_ExtendingGun();
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			Action_CallAAGun();
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha4))
		{
			Action_Reinforcements();
		}
	}
}
