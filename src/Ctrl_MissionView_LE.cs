/*
 * Once the mission is finished, drifts the view backwards along its own forward axis and rolls it
 * slowly toward level.
 */
using UnityEngine;

public class Ctrl_MissionView_LE : MonoBehaviour
{
	private MissionPlayManager_LE missionPlay;

	void Start ()
	{
		this.missionPlay = GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>();
	}
	
	void Update ()
	{
		if(this.missionPlay.missionFinished)
		{
			this.transform.position = Vector3.Lerp(this.transform.position, this.transform.TransformPoint(Vector3.forward * -1.0f), Time.deltaTime * 5.0f);
			// Compares the heights of points one unit to the left and right to pick the roll
			// direction, at 1 degree per second.
			if(this.transform.TransformPoint(Vector3.right * -1.0f).y > this.transform.TransformPoint(Vector3.right * 1.0f).y)
			{
				transform.Rotate(0.0f, 0.0f, Time.deltaTime * 1.0f);
			}
			if(this.transform.TransformPoint(Vector3.right * -1.0f).y < this.transform.TransformPoint(Vector3.right * 1.0f).y)
			{
				transform.Rotate(0.0f, 0.0f, Time.deltaTime * -1.0f);
			}
		}
	}
}
