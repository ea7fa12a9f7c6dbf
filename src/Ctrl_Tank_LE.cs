using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour yet.
/// </summary>
public class Ctrl_Tank_LE : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
		
	}
}
