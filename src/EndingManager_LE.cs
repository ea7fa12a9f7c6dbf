/*
 * Loads the MainMenu_LE scene five seconds after this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager_LE : MonoBehaviour
{
	void Start ()
	{
		Invoke("LoadMainMenu", 5.0f);
	}

	void LoadMainMenu ()
	{
		SceneManager.LoadScene("MainMenu_LE");
	}
}
