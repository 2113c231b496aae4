/*
 * Decides on enable whether one mission star of a stage plays its appear animation. For an UnLock
 * stage it reads the achievement count and the not-yet-displayed count, then picks the stars to
 * animate from those counts and this star's missionOrder. A star that animates also calls
 * CheckStoryAchievementInfo. Stars that do not animate are left at a fixed scale with their
 * animation and delays switched off.
 */
using UnityEngine;
using System;

using Melmemex.Info;

public class RHUI_SetActiveStageStarAnimation : MonoBehaviour
{
    public STAGE_STATE stage;
    public STORYMODE_MISSION_ORDER missionOrder;

    private UISprite starSprite;
    // Use this for initialization
	void OnEnable ()
	{
        if (gameObject.animation != null)
        {
            SetActiveStageStarSprite();
        } else
        {
            Debug.Log(" ERROR!!! UISprite is NULL");
        }
	}

    private void SetActiveStageStarSprite()
    {
        bool isStoryStageEnabled = RHSMainManager.Instance.GetStoryStageEnabled((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The bool becomes 0 or 1 and is read as a STAGE_LOCK_STATE, so which branch runs depends
        // on the values of UnLock and Lock.
        STAGE_LOCK_STATE curStageLockState = (STAGE_LOCK_STATE)Convert.ToInt32(isStoryStageEnabled);

        Animation starMarkAnimation = gameObject.GetComponent<Animation>();

        RHUI_AnimationDelay[] starMarkDelay = gameObject.GetComponents<RHUI_AnimationDelay>();

        if (curStageLockState == STAGE_LOCK_STATE.UnLock)
        {
            // 스테이지 획득 갯수
            USER_SELCTED_CHARCTER curCharacter = RHUI_ChannelInfo.CurrentChannel;

            EPISODE_STATE curEpisode = RHUI_Episode.curEpState;

            StoryPlayListInfo curStagePlayListInfo = RHSMainManager.Instance.GetStoryArchivementCount(
                (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, true);

            // A star is turned off when (int)missionOrder + 1 exceeds the achievement count; with
            // 2 achievements, the star of value 2 is off because 2 < 3.
            if (curStagePlayListInfo.achievementCount < (int)missionOrder + 1)
            {
                SetActiveAnimaiton(false);
            }
            else if (curStagePlayListInfo.notDisplayedCount == 0)
            {
                // 전에 다 소환이 됨 -> 애니메이션을 보여주지 않는다
                SetActiveAnimaiton(false);
            }

            // This chain runs after the one above whatever that one did. With 3 undisplayed
            // achievements, every star component reaching this point animates and makes the call.
            if (curStagePlayListInfo.notDisplayedCount == 3)
            {
                // 애니메이션 보여줌
                RHSMainManager.Instance.CheckStoryAchievementInfo(
                    (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, 1);

                SetActiveAnimaiton(true);
            }
            else if (curStagePlayListInfo.notDisplayedCount == 2)
            {
                // With 2 undisplayed out of 2 achieved, Mission1 and Mission2 animate; with 2
                // undisplayed out of 3 achieved, Mission2 and Mission3 animate.
                if (curStagePlayListInfo.achievementCount == 2)
                {
                    if (missionOrder == STORYMODE_MISSION_ORDER.Mission1 || missionOrder == STORYMODE_MISSION_ORDER.Mission2)
                    {
                        RHSMainManager.Instance.CheckStoryAchievementInfo(
                            (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, 1);
                        SetActiveAnimaiton(true);
                    }
                }
                else if (curStagePlayListInfo.achievementCount == 3)
                {
                    if (missionOrder == STORYMODE_MISSION_ORDER.Mission2 ||
                        missionOrder == STORYMODE_MISSION_ORDER.Mission3)
                    {
                        RHSMainManager.Instance.CheckStoryAchievementInfo(
                            (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, 1);
                        SetActiveAnimaiton(true);
                    }
                }
            }
            else if (curStagePlayListInfo.notDisplayedCount == 1)
            {
                int achievmentCount = curStagePlayListInfo.achievementCount;
                // With one undisplayed achievement, only the star whose (int)missionOrder equals
                // achievementCount - 1 animates; for 3 achievements that is the star of value 2.
                if (((achievmentCount - 1) == (int)missionOrder))
                {
                    // 애니매이션 보여줌
                    RHSMainManager.Instance.CheckStoryAchievementInfo(
                        (int)curCharacter + 1, (int)curEpisode + 1, (int)stage + 1, 1);
                    SetActiveAnimaiton(true);
                }
            }
            else
            {
                SetActiveAnimaiton(false);
            }
        }
        else if (curStageLockState == STAGE_LOCK_STATE.Lock)
        {
            SetActiveAnimaiton(false);
        }
    }

    /// <summary>
    /// Turning off first sets the local scale to (1, 1, 0), so the star rests at that fixed scale
    /// rather than wherever its animation last left it; turning on leaves the scale untouched.
    /// Every RHUI_AnimationDelay on the object follows the same flag.
    /// </summary>
    private void SetActiveAnimaiton(bool isEnabled)
    {
        if (!isEnabled)
        {
            gameObject.transform.localScale = new Vector3(1, 1, 0);
        }

        Animation starMarkAnimation = gameObject.GetComponent<Animation>();
        RHUI_AnimationDelay[] starMarkDelay = gameObject.GetComponents<RHUI_AnimationDelay>();

        starMarkAnimation.enabled = isEnabled;

        foreach (RHUI_AnimationDelay delayComponent in starMarkDelay)
        {
            delayComponent.enabled = isEnabled;
        }
    }
}
