/*
 * Keeps one persistent instance that holds the current mission number and stores it as JSON in
 * playerInfo.dat under persistentDataPath. The first instance survives scene loads and reads the
 * file, and any later duplicate destroys itself. Save sets the number and writes the file; Update
 * turns a 0 into 1 and resets to 1 on F12, saving both times.
 */
using UnityEngine;
using System.IO;
using System;

public class MainDataManager_LE : MonoBehaviour
{
	public static MainDataManager_LE mainData;
	public int currentMissionNum = 1;

	void Awake()
	{	
		if(mainData == null)
		{
			DontDestroyOnLoad(gameObject);
			mainData = this;
			Load();
		}
		else if(mainData != this)
		{
			Destroy(gameObject);
		}
	}

	public void Save(int missionNum)
	{
		MissionData_LE data = new MissionData_LE();
		
		this.currentMissionNum = missionNum;
		data.missionNumInfo_LE = missionNum;
		
		File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
	}

	public void Load()
	{
		if(File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
		{		
			MissionData_LE data = null;
			try
			{
				data = JsonUtility.FromJson<MissionData_LE>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
			}
			catch(ArgumentException)
			{
			}
			
			// If parsing threw an ArgumentException, data stays null and the number keeps its
			// default of 1.
			if(data != null)
			{
				this.currentMissionNum = data.missionNumInfo_LE;
			}
		}
	}

	void Update()
	{
		if(this.currentMissionNum == 0)
		{
			this.currentMissionNum = 1;
			this.Save(this.currentMissionNum);
		}

		if(Input.GetKeyDown(KeyCode.F12))
		{
			this.currentMissionNum = 1;
			this.Save(this.currentMissionNum);
		}
	}
}

[Serializable]
class MissionData_LE
{
	public int missionNumInfo_LE;
}
