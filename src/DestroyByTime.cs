/*
 * Removes its game object 150 seconds after Start runs.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour 
{   void Start ()
	{ Destroy(gameObject, 150);
	}
}
