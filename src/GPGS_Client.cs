/*
 * Draws a debug button that starts social sign-in and, once the local user is authenticated, shows
 * that user's image. The button's label is the message field, which the sign-in callback replaces
 * with "success" or "failed".
 */
using System.Collections;
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi;

public class GPGS_Client : MonoBehaviour
{
    public GUISkin guiSkin;

    private string message = "testasdgasdg";

    void OnGUI()
    {
        GUI.skin = this.guiSkin;
        
        if (GUILayout.Button(message))
        {
            StartCoroutine(this.Authenticate());
        }

        if (Social.localUser.authenticated)
        {
            GUI.DrawTexture(GUILayoutUtility.GetRect(100f, 100f), Social.localUser.image);
        }
    }

    /// <summary>
    /// Authenticate is called only when the user is not yet signed in. The coroutine ends at once,
    /// and the result arrives later through the callback.
    /// </summary>
    private IEnumerator Authenticate()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("test1");
                        message = "success";
                    }
                    else
                    {
                        Debug.Log("test2");
                        message = "failed";
                    }
                }
                );
        }

        yield break;
    }
}
