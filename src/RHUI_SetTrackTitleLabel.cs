/*
 * Caches the label in Awake and, on every enable, writes the title of the song selected in the
 * entrance popup; if no label is present, it logs instead.
 */
using UnityEngine;

public class RHUI_SetTrackTitleLabel : MonoBehaviour
{
    UILabel trackTitleLabel;
    void Awake()
    {
        trackTitleLabel = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        if (trackTitleLabel != null)
        {
            SetTrackTitle(RHUI_EntrancePopHandler.practiceModeMusicID);
        }
        else
        {
            Debug.Log("Error! Label is NULL!!!");
        }
    }

    void SetTrackTitle(string musicID)
    {
        // The song id is read again on every enable, so reopening the popup shows the latest
        // selection.
        SongInfo songInfo = RHSMainManager.Instance.GetSongInfo(musicID);
        trackTitleLabel.text = songInfo.title;
    }
}
