/*
 * Shows the current mission's title caption centred near the top of the screen, fades it out and
 * then destroys its own GameObject. The caption is chosen from the mission number in Awake and
 * measured once. It is drawn, and fades, only while the mission runs and the pause menu is closed.
 * Both manager objects must exist when Awake runs.
 */
using UnityEngine;

public class MissionIntro_LE : MonoBehaviour
{
	private string str_MissionIntro;

	private MissionPlayManager_LE missionPlayManager;
	private MissionClientManager_LE missionClient;
	private GUIStyle styleInfo;
	private GUIContent contentInfo;
	private Vector2 sizeInfo;

	private float infoSize;
	private float alphaInfo = 1.0f;

	void Awake()
	{
		// Screen.height is an int, so the caption's top edge is an integer tenth of it, 108 at
		// 1080 pixels.
		infoSize = Screen.height/10;
		missionPlayManager = GameObject.Find ("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE> ();
		missionClient = GameObject.Find ("MissionClientManager_LE").GetComponent<MissionClientManager_LE> ();
		// Init_MissionInfo must run first because Init_GUI measures the string it sets. A later
		// change to the text would not resize the label.
		Init_MissionInfo();
		Init_GUI ();
	}

	void Init_MissionInfo()
	{
		// Only missions 1 to 10 have a caption; any other number leaves the string null.
		if(missionPlayManager.thisMissionNum == 1)
		{
			str_MissionIntro = "Mission 1: Eastern Dunkirk, May 5th 1940";
		}

		if(missionPlayManager.thisMissionNum == 2) 
		{
			str_MissionIntro = "Mission 2: Reconnaissance Flight in Western Calais, June 7th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 3)
		{
			str_MissionIntro = "Mission 3: Beginning of Battle of Britain, July 10th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 4)
		{
			str_MissionIntro = "Mission 4: Emergency Scramble, July 21st, 1940";
		}

		if(missionPlayManager.thisMissionNum == 5)
		{
			str_MissionIntro = "Mission 5: Hunting 'Stuka', July 30th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 6)
		{
			str_MissionIntro = "Mission 6: The Armada, August 3rd, 1940";
		}

		if(missionPlayManager.thisMissionNum == 7)
		{
			str_MissionIntro = "Mission 7: Reinforcements Over the Sea, August 19th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 8)
		{
			str_MissionIntro = "Mission 8: Counteroffensive, September 7th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 9)
		{
			str_MissionIntro = "Mission 9: Turned Tide of the War, October 9th, 1940";
		}

		if(missionPlayManager.thisMissionNum == 10)
		{
			str_MissionIntro = "Mission 10: Final Battle, October 24th, 1940";
		}
	}

	void Init_GUI()
	{
		styleInfo = new GUIStyle ();
		styleInfo.richText = true;
		styleInfo.fontSize = Screen.height / 25;
		styleInfo.fontStyle = FontStyle.Bold;

		contentInfo = new GUIContent (str_MissionIntro);
		sizeInfo = styleInfo.CalcSize (contentInfo);
	}

	void OnGUI()
	{
		if(!missionPlayManager.missionFinished && !missionClient.menuOn)
		{
			styleInfo.normal.textColor = new Color (255f, 255f, 255f, alphaInfo);

			if (alphaInfo > 0.0f) 
			{
				// The caption is centred across the screen by its measured width.
				GUI.Label (new Rect (Screen.width * 0.5f - sizeInfo.x * 0.5f, infoSize, sizeInfo.x, sizeInfo.y), str_MissionIntro, styleInfo);

				// Alpha drops by 0.06 per second, so the caption lasts about 17 seconds before
				// this object destroys itself; the fade pauses while the menu is open or the
				// mission has finished. OnGUI runs once for each GUI event, so only the repaint
				// pass counts time.
				if (Event.current.type == EventType.Repaint)
				{
					alphaInfo -= 0.06f * Time.deltaTime;
				}
			} 

			else 
			{
				// Destroying the GameObject removes the caption for the rest of the scene, and it
				// is not shown again until the scene reloads.
				Destroy (this.gameObject);
			}
		}
	}
}
