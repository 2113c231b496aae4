/*
 * On enable, shows a stage's earned stars for the current channel and episode and animates only
 * those not yet displayed. For an UnLock stage it hides every star, then shows one star per
 * achievement. The earlier stars appear at rest with animation off, and the last notDisplayedCount
 * ones are only activated, so their animation can run. A Lock stage hides all stars.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using Melmemex.Info;

public class RHUI_SetActiveStageStarList : MonoBehaviour
{
    public STAGE_STATE stage;
    public List<GameObject> starMark;
    public List<Animation> starAnimationList;

    // Use this for initialization 
    void OnEnable()
    {
        ActiveStarAnimation();
    }

    private void ActiveStarAnimation()
    {
        bool isStoryStageEnabled = RHSMainManager.Instance.GetStoryStageEnabled((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The bool becomes 0 or 1 and is read as a STAGE_LOCK_STATE; a value matching neither
        // UnLock nor Lock leaves the stars as they were.
        STAGE_LOCK_STATE curStageLockState = (STAGE_LOCK_STATE)Convert.ToInt32(isStoryStageEnabled);

        if (curStageLockState == STAGE_LOCK_STATE.UnLock)
        {
            foreach (GameObject markedStar in starMark)
            {
                markedStar.SetActive(false);
            }

            USER_SELCTED_CHARCTER curCharacter = RHUI_ChannelInfo.CurrentChannel;

            EPISODE_STATE curEpisode = RHUI_Episode.curEpState;

            StoryPlayListInfo curStagePlayListInfo = RHSMainManager.Instance.GetStoryArchivementCount(
                (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, true);

            // The counts the loop below uses were read before this call.
            if (curStagePlayListInfo.notDisplayedCount != 0)
            {
                RHSMainManager.Instance.CheckStoryAchievementInfo(
                    (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1);

            }

            
            // Both lists must hold at least achievementCount entries, indexed the same way.
            for (int i = 0; i < curStagePlayListInfo.achievementCount; i++)
            {
                if (curStagePlayListInfo.notDisplayedCount == 0)
                {
                    SetOffStarAnimation(starAnimationList[i], starMark[i]);

                } else if (curStagePlayListInfo.notDisplayedCount > 0)
                {

                    // With 3 achieved and 1 undisplayed this gives 2, so stars 0 and 1 sit at rest
                    // and star 2 is activated; 2 undisplayed out of 1 achieved clamps to 0.
                    int startNumber = curStagePlayListInfo.achievementCount - curStagePlayListInfo.notDisplayedCount;
                    if (startNumber < 0)
                        startNumber = 0;

                    if (startNumber <= i)
                    {
                        starMark[i].SetActive(true);
                    } else
                    {
                        SetOffStarAnimation(starAnimationList[i], starMark[i]);
                    }
                }
            }
        }

        else if (curStageLockState == STAGE_LOCK_STATE.Lock)
        {
            foreach (GameObject markedStar in starMark)
            {
                markedStar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stops the animation and its delays, fixes the scale at (1, 1, 0) and activates the star,
    /// showing it without playing.
    /// </summary>
    private void SetOffStarAnimation(Animation starAnim, GameObject starMark)
    {
        starAnim.enabled = false;

        starAnim.transform.localScale = new Vector3(1, 1, 0);

        RHUI_AnimationDelay[] starMarkDelay = starAnim.GetComponents<RHUI_AnimationDelay>();

        foreach (RHUI_AnimationDelay delayComponent in starMarkDelay)
        {
            delayComponent.enabled = false;
        }

        starMark.SetActive(true);
    }


}
