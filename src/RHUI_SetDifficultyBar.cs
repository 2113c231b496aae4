/*
 * On each enable, shows the first N bars for the song selected in the entrance popup, where N is
 * that song's level.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_SetDifficultyBar : MonoBehaviour
{
    public List<UISprite> difficultyBarList;

    void OnEnable()
    {
        SetDifficultyBar(RHUI_EntrancePopHandler.practiceModeMusicID);
    }

    void SetDifficultyBar(string musicID)
    {
        SongInfo songInfo = RHSMainManager.Instance.GetSongInfo(musicID);
        int countOfDifficulty = songInfo.level;
        for (int i = 0; i < difficultyBarList.Count; i++)
        {
            difficultyBarList[i].enabled = false;
        }
        // Example: level 3 with five bars leaves bars 0 to 2 on. A level above the list size
        // throws, and a level of zero or less leaves all bars off.
        for (int i = 0; i < countOfDifficulty; i++)
        {
            difficultyBarList[i].enabled = true;
        }
    }
}
