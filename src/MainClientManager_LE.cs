/*
 * Draws the main menu with immediate-mode GUI and starts missions from it. Start always begins at
 * mission 1, and Continue appears only when the saved mission number from MainDataManager_LE is
 * neither 0 nor 1 and resumes that mission. An exit button shows on Android and in the Windows
 * editor, and a sound toggle sets soundOn, which MainBGM_LE reads to set the music volume.
 * Starting either way hides the menu and turns sound off before loading the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainClientManager_LE : MonoBehaviour
{
	public bool missionStarted;
	public bool hideImages;
	public Texture image_MainTitle;
	public Texture image_StartButton;
	public Texture image_ContinueButton;
	public Texture image_Exit;
	public Texture image_SoundOn;
	public Texture image_SoundOff;
	private MainDataManager_LE mainData;
	private GUIStyle styleButton;
	public bool soundOn;
	private bool hideClientUI;
	private float buttonSize;

	void Awake()
	{
		// Button sizes scale with screen height, a fifth of it per unit.
		this.buttonSize = Screen.height * 0.2f;
		this.mainData = GameObject.Find("MainDataManager_LE").GetComponent<MainDataManager_LE>();

		this.Init_GUI();
	}

	private void Init_GUI()
	{
		this.styleButton = new GUIStyle();
		this.styleButton.richText = true;
		this.styleButton.fontSize = Screen.height / 35;
		this.styleButton.normal.textColor = Color.white;
		this.styleButton.fontStyle = FontStyle.Bold;
	}

	void OnGUI()
	{
		if(!this.hideClientUI)
		{
			GUI.Label(new Rect(Screen.width * 0.5f - this.buttonSize * 2.0f, Screen.height * 0.015f, this.buttonSize * 4.0f, this.buttonSize * 4.0f), this.image_MainTitle, this.styleButton);

			if(!this.hideImages)
			{
				if(GUI.Button(new Rect(Screen.width * 0.5f - this.buttonSize * 1.0f, Screen.height * 14 / 15 - this.buttonSize * 0.85f, this.buttonSize * 2.2f, this.buttonSize * 2.2f), this.image_StartButton, this.styleButton))
				{
					this.hideClientUI = true;
					this.missionStarted = true;
					this.soundOn = false;

					// Resets only the in-memory number; nothing is written to the save file here.
					this.mainData.currentMissionNum = 1;
					this.LoadMission(1);
				}

				if(this.mainData.currentMissionNum != 1 && this.mainData.currentMissionNum != 0)
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f - this.buttonSize * 1.0f, Screen.height * 14 / 15 - this.buttonSize * 1.85f, this.buttonSize * 2.2f, this.buttonSize * 2.2f), this.image_ContinueButton, this.styleButton))
					{
						this.hideClientUI = true;
						this.missionStarted = true;
						this.soundOn = false;

						// Continues with the saved mission.
						this.LoadMission(this.mainData.currentMissionNum);
					}
				}

				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
				{
					if(GUI.Button(new Rect(Screen.width * 14 / 15 - this.buttonSize * 0.5f, Screen.height * 14 / 15 - this.buttonSize * 0.5f, this.buttonSize * 0.5f, this.buttonSize * 0.5f), this.image_Exit, this.styleButton))
					{
						// In the editor the exit button does nothing; on a device it ends the
						// process at once.
						if(!Application.isEditor)
						{
							System.Diagnostics.Process.GetCurrentProcess().Kill();
						}
					}
				}

				// The toggle draws whichever image matches soundOn at the same spot, and a click
				// flips the flag.
				if(this.soundOn)
				{
					if(GUI.Button(new Rect(Screen.width / 15, Screen.height * 14 / 15 - this.buttonSize * 0.5f, this.buttonSize * 0.5f, this.buttonSize * 0.5f), this.image_SoundOn, this.styleButton))
					{
						this.soundOn = false;
					}
				}
				if(!this.soundOn)
				{
					if(GUI.Button(new Rect(Screen.width / 15, Screen.height * 14 / 15 - this.buttonSize * 0.5f, this.buttonSize * 0.5f, this.buttonSize * 0.5f), this.image_SoundOff, this.styleButton))
					{
						this.soundOn = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// 1 to 15 load that mission, as MissionClientManager_LE.LoadMissionScene does; any other
	/// number loads nothing.
	/// </summary>
	private void LoadMission(int sceneNum)
	{
		if(sceneNum >= 1 && sceneNum <= 15)
		{
			// The number is zero-padded to two digits, so 3 loads Mission_03_LE.
			SceneManager.LoadScene("Mission_" + sceneNum.ToString("00") + "_LE");
		}
	}
}
