/*
 * Caches the label in Awake and, on every enable, writes the BPM of the song selected in the
 * entrance popup; if no label is present, it logs instead.
 */
using UnityEngine;

public class RHUI_SetTrackBpmCountLabel : MonoBehaviour {

    UILabel bpmCountLabel;
    void Awake()
    {
        bpmCountLabel = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        if (bpmCountLabel != null)
        {
            SetBPMCount(RHUI_EntrancePopHandler.practiceModeMusicID);
        }
        else
        {
            Debug.Log("Error! Label is NULL!!!");
        }
    }

    void SetBPMCount(string musicID)
    {
        SongInfo songInfo = RHSMainManager.Instance.GetSongInfo(musicID);
        // Uses the default ToString formatting of the stored BPM.
        bpmCountLabel.text = songInfo.bpm.ToString();
    }
}
