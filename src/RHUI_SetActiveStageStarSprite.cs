/*
 * On enable, shows one mission star sprite when its stage is UnLock and the achievement count
 * reaches this star's position, and hides it when the stage is Lock.
 */
using UnityEngine;
using System;

using Melmemex.Info;

public class RHUI_SetActiveStageStarSprite : MonoBehaviour
{
    private UISprite starSprite;

    public STAGE_STATE stage;
    public STORYMODE_MISSION_ORDER missionOrder;

    // Use this for initialization
    void OnEnable()
    {
        starSprite = gameObject.GetComponent<UISprite>();

        if (starSprite != null)
        {
            SetActiveStageStarSprite();
        }
        else
        {
            Debug.Log(" ERROR!!! UISprite is NULL");
        }
    }

    private void SetActiveStageStarSprite()
    {
        bool isStoryStageEnabled = RHSMainManager.Instance.GetStoryStageEnabled((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The bool becomes 0 or 1 and is read as a STAGE_LOCK_STATE; if that value is neither
        // UnLock nor Lock, the sprite keeps its current state.
        STAGE_LOCK_STATE curStageLockState = (STAGE_LOCK_STATE)Convert.ToInt32(isStoryStageEnabled);

        if (curStageLockState == STAGE_LOCK_STATE.UnLock)
        {
            USER_SELCTED_CHARCTER curCharacter = RHUI_ChannelInfo.CurrentChannel;

            EPISODE_STATE curEpisode = RHUI_Episode.curEpState;

            StoryPlayListInfo curStagePlayListInfo = RHSMainManager.Instance.GetStoryArchivementCount(
                (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, true);

            // A star needs (int)missionOrder + 1 achievements: with 2 achievements, stars of value
            // 0 and 1 show and value 2 hides. The else branch is the exact complement.
            if (curStagePlayListInfo.achievementCount >= (int)missionOrder + 1)
            {
                starSprite.enabled = true;
            }
            else if (curStagePlayListInfo.achievementCount < (int)missionOrder + 1)
            {
                starSprite.enabled = false;
            }
        }

        else if (curStageLockState == STAGE_LOCK_STATE.Lock)
        {
            starSprite.enabled = false;
        }
    }
}
