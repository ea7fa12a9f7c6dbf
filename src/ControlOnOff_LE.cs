/*
 * Keeps the five on-screen controls hidden for the first five seconds, then each frame shows them
 * all while the mission runs and hides them all once it is finished or while the menu is open.
 * Start hides them and schedules ActivateControllers, which sets the flag that lets Update act;
 * the activeSelf checks call SetActive only when the state has to change.
 */
using UnityEngine;

public class ControlOnOff_LE : MonoBehaviour
{
	public GameObject joystick;
	public GameObject fireButton;
	public GameObject rocketButton;
	public GameObject turnLeftButton;
	public GameObject turnRightButton;
	private MissionClientManager_LE missionClient;
	private MissionPlayManager_LE missionPlay;
	private bool activateController;

	void Start()
	{
		this.missionClient = GameObject.Find("MissionClientManager_LE").GetComponent<MissionClientManager_LE>();
		this.missionPlay = GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>();

		this.joystick.SetActive(false);
		this.fireButton.SetActive(false);
		this.rocketButton.SetActive(false);
		this.turnLeftButton.SetActive(false);
		this.turnRightButton.SetActive(false);
		// Until this fires, Update does nothing, so the controls stay hidden even if the mission
		// is already running.
		Invoke("ActivateControllers", 5.0f);
	}

	private void ActivateControllers()
	{
		this.activateController = true;
	}

	void Update()
	{
		if(this.activateController)
		{
			// A finished mission hides the controls whatever the menu state; they are shown only
			// when neither condition holds.
			if(this.missionPlay.missionFinished)
			{
				if(this.joystick.activeSelf)
				{
					this.joystick.SetActive(false);
				}
				if(this.fireButton.activeSelf)
				{
					this.fireButton.SetActive(false);
				}
				if(this.rocketButton.activeSelf)
				{
					this.rocketButton.SetActive(false);
				}
				if(this.turnLeftButton.activeSelf)
				{
					this.turnLeftButton.SetActive(false);
				}
				if(this.turnRightButton.activeSelf)
				{
					this.turnRightButton.SetActive(false);
				}
			}
			else if(this.missionClient.menuOn)
			{
				if(this.joystick.activeSelf)
				{
					this.joystick.SetActive(false);
				}
				if(this.fireButton.activeSelf)
				{
					this.fireButton.SetActive(false);
				}
				if(this.rocketButton.activeSelf)
				{
					this.rocketButton.SetActive(false);
				}
				if(this.turnLeftButton.activeSelf)
				{
					this.turnLeftButton.SetActive(false);
				}
				if(this.turnRightButton.activeSelf)
				{
					this.turnRightButton.SetActive(false);
				}
			}
			else
			{
				if(!this.joystick.activeSelf)
				{
					this.joystick.SetActive(true);
				}
				if(!this.fireButton.activeSelf)
				{
					this.fireButton.SetActive(true);
				}
				if(!this.rocketButton.activeSelf)
				{
					this.rocketButton.SetActive(true);
				}
				if(!this.turnLeftButton.activeSelf)
				{
					this.turnLeftButton.SetActive(true);
				}
				if(!this.turnRightButton.activeSelf)
				{
					this.turnRightButton.SetActive(true);
				}
			}
		}
	}
}
