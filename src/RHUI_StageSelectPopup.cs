/*
 * Fills and opens the stage select popup. It shows a stage title and, for each story achievement
 * of the current channel, episode and stage, a mission line with an earned or unearned star.
 * SetPopupInfo rebuilds the star pairs, writes the title and missions, then activates the popup
 * with the shared state set to OPEN.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class RHUI_StageSelectPopup : MonoBehaviour {
    #region Variables
    public UILabel stageinfo;
    public List<UILabel> missionList;
    public List<GameObject> starMark;

    /// <summary>
    /// One list per mission slot; with three slots, starMark can hold at most six objects.
    /// </summary>
    List<GameObject>[] starMarkList = new List<GameObject>[3];
    #endregion

    // Use this for initialization
    public void SetPopupInfo(EPISODE_STATE episode, STAGE_STATE stage)
    {
        SetStarMarkList();
        SetStageInfo(episode, stage);
        SetAchivementList(episode, stage);
        ActivePopup();
    }

    void SetStarMarkList()
    {
        int missionIndex = 0;
        int nextMissionIndex = 0;
        for (int i = 0; i < starMark.Count; i++)
        {
            // Starts a new pair at every even index, so objects 0 and 1 go to slot 0, 2 and 3 to
            // slot 1, and 4 and 5 to slot 2.
            if (i % 2 == 0 || i == 0)
            {
                missionIndex = nextMissionIndex;
                starMarkList[missionIndex] = new List<GameObject>();
                nextMissionIndex++;
            }
            starMarkList[missionIndex].Add(starMark[i]);
        }
    }

    void SetStageInfo(EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
    {
        if (episodeNumber == EPISODE_STATE.Episode3 && stageLevel == STAGE_STATE.Stage5)
        {
            stageinfo.text = "BOSS";
        }
        else
        {
            StringBuilder infoString = new StringBuilder("Stage ");
            // The enum values are zero-based here, so underlying values 0 and 2 give "Stage 1-3".
            infoString.Append((int)(episodeNumber + 1));
            infoString.Append("-");
            infoString.Append((int)(stageLevel + 1));
            stageinfo.text = infoString.ToString();
        }
    }

    void SetAchivementList(EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
    {
        // Channel, episode and stage are passed one-based to the achievement lookup.
        int channel = (int)(RHUI_ChannelInfo.CurrentChannel + 1);
        int episode = (int)(episodeNumber + 1);
        int stage = (int)(stageLevel + 1);

        List<AchievementInfo> list = RHSMainManager.Instance.GetStoryAchievementInfo(channel, episode, stage);

        // Entry i fills missionList[i] and star pair i, so the list must not be longer than
        // either.
        for (int i = 0; i < list.Count; i++)
        {
            AchievementInfo info = list[i];
            missionList[i].text = info.title;

            if (info.earned)
            {
                // Element 1 of a pair is shown when the achievement is earned, and element 0 when
                // it is not.
                starMarkList[i][0].SetActive(false);
                starMarkList[i][1].SetActive(true);
            }
            else
            {
                starMarkList[i][0].SetActive(true);
                starMarkList[i][1].SetActive(false);
            }
        }
    }

    #region Active/Inactive StageSelectPopup
    void ActivePopup()
    {
        RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.OPEN;
        this.gameObject.SetActive(true);
    }

    void InActivePopup()
    {
        RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;
        this.gameObject.SetActive(false);
    }
    #endregion
}
