/*
 * Shows or hides the result screen that matches the mode just played.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ResultHandler : MonoBehaviour
{
    public List<GameObject> resultScreenList;

    public void ActiveResultScreen( UI_SCENE_STATE playedGameMode, bool isActive = true )
    {
        // Episode maps to 0, TrackPlay to 1 and RandomPlay to 2; any other mode falls through to
        // index 0.
        int screenIndex = 0;
        switch( playedGameMode )
        {
        case UI_SCENE_STATE.Episode:
            screenIndex = 0;
            break;
        case UI_SCENE_STATE.TrackPlay:
            screenIndex = 1;
            break;
        case UI_SCENE_STATE.RandomPlay:
            screenIndex = 2;
            break;
        }

        resultScreenList[screenIndex].SetActive( isActive );
    }
}
