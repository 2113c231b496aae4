/*
 * Shows one episode header in a track list: the channel's episode label, its one-based episode
 * number and a new-track mark. SetCellTitleInfo must supply mode, channel and episode before Start
 * reads them to decide the mark. Reading the new state also records it as checked in the data
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_CellTitleInfo : MonoBehaviour
{
    #region Variables
    public List<GameObject> episodeLabelList;
    public List<GameObject> episodeLabelNumberList;
    public GameObject newMark;

    private UI_SCENE_STATE sceneState;

    private int channel;
    private int epNum;
    /// <summary>
    /// Set once the mark has been evaluated in TrackPlay, so the next enable evaluates it one more
    /// time and then clears the flag.
    /// </summary>
    private bool newMarkEnable = false;

    #endregion

    void OnEnable()
    {
        if (newMark != null && newMarkEnable)
        {
            ActiveNewMark(channel, epNum);
            newMarkEnable = false;
        }
    }

    void Start()
    {
        ActiveNewMark(channel, epNum);
    }

    public void SetCellTitleInfo(UI_SCENE_STATE mode, int channel, int epNum)
    {
        sceneState = mode;
        this.channel = channel;
        this.epNum = epNum;

        InactiveCellInfoObjects();
        ActiveEpisodeLabel(channel);
        ActiveEpisodeNumberLabel(channel, epNum);

    }

    #region Episode labels on/off
    void InactiveCellInfoObjects()
    {
        foreach (GameObject _object in episodeLabelList)
        {
            _object.SetActive(false);
        }

        foreach (GameObject _object in episodeLabelNumberList)
        {
            _object.SetActive(false);
        }

        newMark.SetActive(false);
    }

    void ActiveEpisodeLabel(int channel)
    {
        // channel is a zero-based index into both label lists.
        episodeLabelList[channel].SetActive(true);
    }

    void ActiveEpisodeNumberLabel(int channel, int epNum)
    {
        UILabel label = episodeLabelNumberList[channel].GetComponent<UILabel>();
        if (label != null)
        {
            // A zero-based epNum of 2 is shown as "3".
            label.text = (epNum + 1).ToString();
        }

        episodeLabelNumberList[channel].SetActive(true);
    }
    #endregion

    #region NewMark on/off
    void ActiveNewMark(int channel, int epNum)
    {
        // NewMark는 TrackPlay에서만 활성/비활성 되도록 한다.
        bool isNew = false;
        if (sceneState == UI_SCENE_STATE.TrackPlay)
        {
            // The state is read before CheckNewTrackState, so the mark still shows on this pass.
            // The data manager takes one-based values, so channel 0 and epNum 2 become (1, 3).
            isNew = RHSMainManager.Instance.dataManager.GetNewTrackState(channel + 1, epNum + 1);
            newMarkEnable = true;
            RHSMainManager.Instance.dataManager.CheckNewTrackState(channel + 1, epNum + 1);
        }

        newMark.SetActive(isNew);
    }
    #endregion
}
