/*
 * Quits the application when its ApplicationQuit message is received.
 */
using UnityEngine;

public class RHUI_ExitPopup : MonoBehaviour {

    void ApplicationQuit()
    {
        Application.Quit();
    }
}
