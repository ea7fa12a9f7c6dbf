/*
 * Draws the in-mission pause menu and the end-of-mission result screen with immediate-mode GUI,
 * and loads scenes by mission number. OnGUI mostly sets flags, and Update turns them into effects:
 * it pauses through Time.timeScale while the menu is open, loads the main menu and ends the
 * process. The mission state it reads, and writes through F9 and F10, lives on the
 * MissionPlayManager_LE object, which must exist when Awake runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Diagnostics;

public class MissionClientManager_LE : MonoBehaviour
{
	// UI(界面文字IMG和按钮IMG)
	public bool menuOn = false;
	private bool moveToMainMenu = false;
	/// <summary>
	/// Set by the exit button and cleared by Update on the next frame.
	/// </summary>
	private bool exitOn = false;

	public Texture image_Menu;
	public Texture image_MainTitle;
	public Texture image_ReturnButton;
	public Texture image_RestartButton;
	public Texture image_HomeButton;
	public Texture image_ExitButton;
	public Texture image_ConfirmButton;

	public Texture image_Victory;
	public Texture image_Defeat;

	public Texture button_DeviceControl;
	public Texture button_JoystickControl;

	private MissionPlayManager_LE missionPlayManager;
	private GUIStyle styleButton;

	/// <summary>
	/// These sizes are taken from the screen in Awake, so a later resolution change does not
	/// resize the menu.
	/// </summary>
	private float menuButtonSize;
	private float buttonSize;
	private float screenWidth;
	private float screenHeight;
	/// <summary>
	/// The confirm button's scale, which goes from 0 up to about 1. It only grows, so the button
	/// animates once per scene.
	/// </summary>
	private float confirmButtonEffect = 0.0f;

	void Awake()
	{
		// Screen.width is an int, so these divide as integers: at 1920 pixels wide, menuButtonSize
		// is 128 and buttonSize is 274.
		menuButtonSize = Screen.width/15;
		buttonSize = Screen.width/7;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		missionPlayManager = GameObject.Find ("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE> ();
		Init_GUI ();
		// Time.timeScale is global and survives scene loads, so without this reset a restart
		// chosen from the paused menu would start the new mission frozen.
		Time.timeScale = 1.0f;
	}

	void Init_GUI()
	{
		styleButton = new GUIStyle ();
		styleButton.richText = true;
		styleButton.fontSize = Screen.height / 45;
		styleButton.normal.textColor = Color.white;
		styleButton.fontStyle = FontStyle.Bold;
	}

	void OnGUI()
	{
		if(!missionPlayManager.missionFinished)
		{
			if(!menuOn)
			{
				// At 1920 wide, the menu button is 256 by 128 pixels with its left edge at 1792 -
				// 64 = 1728.
				if (GUI.Button (new Rect (screenWidth * 14/15 - menuButtonSize * 0.5f, screenHeight * 1/30, menuButtonSize * 2, menuButtonSize), image_Menu, styleButton))
				{
					menuOn = true;
				}
			}
			else if(menuOn)
			{
				GUI.DrawTexture (new Rect(screenWidth * 0.5f - buttonSize * 1.25f, screenHeight * 0.22f - buttonSize * 0.75f, buttonSize * 2.5f, buttonSize * 2.5f), image_MainTitle, ScaleMode.StretchToFill, true, 0.0f);

				// The menu buttons are stacked at 22%, 37%, 52% and 67% of the screen height, and
				// each is half as tall as it is wide.
				if (GUI.Button (new Rect (screenWidth * 0.5f - buttonSize * 0.75f, screenHeight * 0.22f, buttonSize * 1.5f, buttonSize * 0.75f), image_ReturnButton, styleButton))
				{
					Time.timeScale = 1.0f;
					menuOn = false;
				}

				if (GUI.Button (new Rect (screenWidth * 0.5f - buttonSize * 0.75f, screenHeight * 0.37f, buttonSize * 1.5f, buttonSize * 0.75f), image_RestartButton, styleButton))
				{
					// Restart reloads the current mission's scene. The time scale left at 0 by the
					// pause is reset by Awake in the loaded scene.
					LoadMissionScene(missionPlayManager.thisMissionNum);
				}

				if (GUI.Button (new Rect (screenWidth * 0.5f - buttonSize * 0.75f, screenHeight * 0.52f, buttonSize * 1.5f, buttonSize * 0.75f), image_HomeButton, styleButton)) 
				{
					menuOn = false;
					moveToMainMenu = true; // 将主菜单加载移到主线程来
				}

				// The exit button is shown on Android and in the Windows editor, but Update only
				// kills the process in an Android build.
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
				{
					if (GUI.Button (new Rect (screenWidth * 0.5f - buttonSize * 0.75f, screenHeight * 0.67f, buttonSize * 1.5f, buttonSize * 0.75f), image_ExitButton, styleButton))
					{
						exitOn = true;
					}
				}
			}
		}

		else
		{
			// Any status other than 1 shows the defeat image, but the confirm button below only
			// acts on 1 or -1.
			if(missionPlayManager.missionStatus == 1)
			{
				GUI.DrawTexture (new Rect (screenWidth * 0.5f - buttonSize * 1.5f, screenHeight * 0.1f, buttonSize * 3.0f, buttonSize * 3.0f), image_Victory, ScaleMode.StretchToFill);
			}
			else
			{
				GUI.DrawTexture (new Rect (screenWidth * 0.5f - buttonSize * 1.5f, screenHeight * 0.1f, buttonSize * 3.0f, buttonSize * 3.0f), image_Defeat, ScaleMode.StretchToFill);
			}

			// The confirm button grows from zero to full size in about 0.4 seconds (1 / 2.5),
			// centred on the screen. OnGUI runs once for each GUI event, so only the repaint
			// pass counts time.
			if(confirmButtonEffect < 1.0f && Event.current.type == EventType.Repaint)
			{
				confirmButtonEffect += Time.deltaTime * 2.5f;
			}

			if (GUI.Button (new Rect (screenWidth * 0.5f - buttonSize * 0.5f * confirmButtonEffect, screenHeight * 0.7f, (buttonSize * confirmButtonEffect), (buttonSize * confirmButtonEffect)), image_ConfirmButton, styleButton))
			{
				// A victory leads to the ending scene after the final mission (the save stays) and
				// otherwise saves the next mission's number as campaign progress and loads it; a
				// defeat returns to the main menu.
				if (missionPlayManager.missionStatus == 1)
				{
					if (missionPlayManager.isFinalMission == true)
					{
						LoadMissionScene (-1);
					}

					else
					{
						MainDataManager_LE.mainData.Save (missionPlayManager.thisMissionNum + 1);
						LoadMissionScene (missionPlayManager.thisMissionNum + 1);
					}
				}

				if (missionPlayManager.missionStatus == -1)
				{
					LoadMissionScene (0);
				}
			}
		}
	}

	/// <summary>
	/// Maps -1 to the ending scene, 0 to the main menu and 1 to 15 to the matching two-digit
	/// mission scene, so 7 loads Mission_07_LE. Any other number loads nothing.
	/// </summary>
	public void LoadMissionScene(int sceneNum)
	{
		if (sceneNum == -1)
		{
			SceneManager.LoadScene ("MissionEnding_LE");
		}

		if (sceneNum == 0)
		{
			SceneManager.LoadScene ("MainMenu_LE");
		}

		if (sceneNum == 1)
		{
			SceneManager.LoadScene ("Mission_01_LE");
		}

		if (sceneNum == 2)
		{
			SceneManager.LoadScene ("Mission_02_LE");
		}

		if (sceneNum == 3)
		{
			SceneManager.LoadScene ("Mission_03_LE");
		}

		if (sceneNum == 4)
		{
			SceneManager.LoadScene ("Mission_04_LE");
		}

		if (sceneNum == 5)
		{
			SceneManager.LoadScene ("Mission_05_LE");
		}

		if (sceneNum == 6)
		{
			SceneManager.LoadScene ("Mission_06_LE");
		}

		if (sceneNum == 7)
		{
			SceneManager.LoadScene ("Mission_07_LE");
		}

		if (sceneNum == 8)
		{
			SceneManager.LoadScene ("Mission_08_LE");
		}

		if (sceneNum == 9)
		{
			SceneManager.LoadScene ("Mission_09_LE");
		}

		if (sceneNum == 10)
		{
			SceneManager.LoadScene ("Mission_10_LE");
		}

		if (sceneNum == 11)
		{
			SceneManager.LoadScene ("Mission_11_LE");
		}

		if (sceneNum == 12)
		{
			SceneManager.LoadScene ("Mission_12_LE");
		}

		if (sceneNum == 13)
		{
			SceneManager.LoadScene ("Mission_13_LE");
		}

		if (sceneNum == 14)
		{
			SceneManager.LoadScene ("Mission_14_LE");
		}

		if (sceneNum == 15)
		{
			SceneManager.LoadScene ("Mission_15_LE");
		}
	}

	void Update()
	{
		if (moveToMainMenu == true) 
		{
			Time.timeScale = 1.0f;
			SceneManager.LoadScene ("MainMenu_LE");
			moveToMainMenu = false;
		}

		if(menuOn)
		{
			// This is reapplied every frame while the menu is open, so any other change to the
			// time scale is overridden until the menu closes.
			Time.timeScale = 0.0f;
		}

		else
		{
			if (Time.timeScale != 1.0f)
			{
				Time.timeScale = 1.0f;
			}
		}

		if(exitOn)
		{
			exitOn = false;

			// Kill ends the process at once, without Unity's quit callbacks.
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
			{
				Process.GetCurrentProcess ().Kill ();
			}
		}

		// F9 and F10 force a victory or a defeat by writing the mission result directly, which
		// switches OnGUI to the result screen.
		if (Input.GetKeyDown (KeyCode.F9))
		{
			missionPlayManager.missionFinished = true;
			missionPlayManager.missionStatus = 1;
		}

		if (Input.GetKeyDown (KeyCode.F10))
		{
			missionPlayManager.missionFinished = true;
			missionPlayManager.missionStatus = -1;
		}
	}
}
