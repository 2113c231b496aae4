/*
 * Turns a click on a track cell into opening the practice-mode entrance popup, using the music ID
 * and episode that RHUI_CellInfo stored here.
 */
using UnityEngine;

public class RHUI_CellMessage : MonoBehaviour {
    #region Variables
    [HideInInspector]
    public string musicID;
    [HideInInspector]
    public int episodeIndex;

    private RHUI_PracticeModeEntrancePopInfo entrancePopInfo;
    #endregion

    void Start()
    {
        entrancePopInfo = transform.parent.GetComponent<RHUI_PracticeModeEntrancePopInfo>();
    }

    void OnClick()
    {
        entrancePopInfo.entrancePopHandler.OpenEntrancePopPractice(musicID, episodeIndex);
    }
}
