/*
 * Each GUI pass, draws the title texture as a square 60% of screen height, centred horizontally
 * near the top.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
    //------------------------Parameter------------------------
    public Texture title;

    //----------------------- Unity Behaviour -----------------------
    private void OnGUI()
    {
        GUI.DrawTexture(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.013f, Screen.height * 0.6f, Screen.height * 0.6f), title);
    }
}
