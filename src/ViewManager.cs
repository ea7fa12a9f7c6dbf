/*
 * Holds the view ID that Tank compares with its own ID to pick which player tank the camera
 * follows. It draws on-screen previous and next buttons to change that ID, plus an exit button.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    //-------------------------Parameter-------------------------
    public int viewID_selected;

    //--------------------- Unity Behaviour ---------------------

    public Texture button_Previous;
    public Texture button_Next;
    public Texture button_Exit;
    private GUIStyle styleButton;
    private float buttonSize;

    private void Awake()
    {
        // Computed once in Awake, so it does not follow later screen resizes. The buttons are half
        // this size: at a height of 1080, buttonSize is 216 and each button is 108 pixels square.
        buttonSize = Screen.height * 0.2f;
        Init_GUI();
    }

    private void Init_GUI()
    {
        styleButton = new GUIStyle();
        styleButton.richText = true;
        // Integer division, so 1080/35 gives a font size of 30.
        styleButton.fontSize = Screen.height / 35;

        styleButton.normal.textColor = Color.white;
        styleButton.fontStyle = FontStyle.Bold;
    }

    private void OnGUI()
    {
        // Both step buttons are centred at 14/15 of screen height, and that product is integer
        // math: 1080*14/15 = 1008. Previous never takes the ID below 1, but it cannot raise one
        // that starts lower.
        if (GUI.Button(new Rect(Screen.width * 0.45f - buttonSize * 0.25f, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), button_Previous, styleButton))
        {
            if (viewID_selected > 1)
            {
                viewID_selected = viewID_selected - 1;
            }
        }

        if (GUI.Button(new Rect(Screen.width * 0.55f - buttonSize * 0.25f, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), button_Next, styleButton))
        {
            // Next has no upper bound. An ID with no matching tank leaves the camera where it is.
            viewID_selected = viewID_selected + 1;
        }

        //Для Андроида и редактора Windows
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (GUI.Button(new Rect(Screen.width * 14 / 15 - buttonSize * 0.5f, Screen.height * 14 / 15 - buttonSize * 0.5f, buttonSize * 0.5f, buttonSize * 0.5f), button_Exit, styleButton))
            {
                // In the editor the exit button does nothing. In an Android build it kills the
                // process immediately.
                if (!Application.isEditor)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }
    }
}
