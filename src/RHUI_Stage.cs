/*
 * Shows one story stage button. On each enable it waits until the main manager reports the UI
 * manager loaded, then asks whether this stage is enabled and stores the answer as lockState. From
 * lockState it picks the background, lock mark, empty star mark, earned stars and stage animation.
 * Stars already displayed get their resting look without animation, and stars not yet displayed
 * are simply activated.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_Stage : MonoBehaviour
{
    public int episodeNumber;
    public int stageNumber;
    [HideInInspector]
    public int achievementStarScore;

    public GameObject lockMark;
    public Animation stageAnimation;
    public GameObject emptyStarMark;
    public List<GameObject> starMark;
    public List<GameObject> stageBackgroungList;
    public List<Animation> starAnimationList;

    [HideInInspector]
    public STAGE_LOCK_STATE lockState = STAGE_LOCK_STATE.Lock;

    void OnEnable()
    {
        // Runs on every enable, so the stage refreshes whenever it is shown again.
        StartCoroutine(EnableStage());
    }

    System.Collections.IEnumerator EnableStage()
    {
        while(RHSMainManager.Instance.uiManagerLoaded == false)
        {
            yield return null;
        }

        OpenStage();
    }

    void OpenStage()
    {
        bool isStageEnabled = RHSMainManager.Instance.GetStoryStageEnabled( (int)RHUI_ChannelInfo.CurrentChannel + 1, episodeNumber, stageNumber );
        int boolToInt = System.Convert.ToInt32( isStageEnabled );
        // false becomes 0 and true becomes 1, cast directly to STAGE_LOCK_STATE;
        // stageBackgroungList is indexed by the same value.
        lockState = (STAGE_LOCK_STATE)boolToInt;

        ActiveStage();
    }

    void ActiveStage()
    {
        ActiveStageBackground();
        ActiveEmptyStartMark();
        ActiveLockMark();
        ActiveStarAnimation();
        ActiveStageAnimation();
    }

    void ActiveStageBackground()
    {
        foreach(GameObject obj in stageBackgroungList)
        {
            obj.SetActive( false );
        }

        stageBackgroungList[ (int)lockState ].SetActive( true );
    }

    void ActiveLockMark()
    {
        // The lock mark shows when lockState converts to false (value 0) and the empty star mark
        // when it converts to true, so the two are always opposite.
        bool boolChangedLockState = System.Convert.ToBoolean( (int)lockState );
        lockMark.SetActive( !boolChangedLockState );
    }

    void ActiveEmptyStartMark()
    {
        bool boolChangedLockState = System.Convert.ToBoolean((int)lockState);
        emptyStarMark.SetActive( boolChangedLockState );
    }

    void ActiveStarAnimation()
    {
        if(lockState == STAGE_LOCK_STATE.UnLock)
        {
            foreach(GameObject obj in starMark)
            {
                obj.SetActive( false );
            }

            USER_SELCTED_CHARCTER curChannel = RHUI_ChannelInfo.CurrentChannel;
            EPISODE_STATE curEpisodeState = RHUI_Episode.curEpState;
            // Gives how many stars are earned and how many of them have not yet been displayed.
            StoryPlayListInfo curStageAchiveData = RHSMainManager.Instance.GetStoryArchivementCount( (int)curChannel + 1, (int)curEpisodeState + 1, stageNumber, true );

            if(curStageAchiveData.notDisplayedCount != 0)
            {
                RHSMainManager.Instance.CheckStoryAchievementInfo( (int)curChannel + 1, (int)curEpisodeState + 1, stageNumber );
            }

            for(int i = 0; i < curStageAchiveData.achievementCount; ++i)
            {
                if(curStageAchiveData.notDisplayedCount == 0)
                {
                    SetOffStarAnimation( starAnimationList[i], starMark[i] );
                }
                else if(curStageAchiveData.notDisplayedCount > 0)
                {
                    // Earlier stars were shown before; e.g. 3 earned with 1 not displayed gives 2,
                    // so stars 0 and 1 get the resting look and star 2 is just activated with its
                    // animation.
                    int activeStartCount = curStageAchiveData.achievementCount - curStageAchiveData.notDisplayedCount;
                    if(activeStartCount < 0)
                    {
                        // Clamped so that a not-displayed count larger than the earned count
                        // activates every star with animation.
                        activeStartCount = 0;
                    }
                    if(activeStartCount <= i)
                    {
                        starMark[i].SetActive( true );
                    }
                    else
                    {
                        SetOffStarAnimation( starAnimationList[i], starMark[i] );
                    }
                }
            }
        }
        else if(lockState == STAGE_LOCK_STATE.Lock)
        {
            foreach(GameObject obj in starMark)
            {
                obj.SetActive( false );
            }
        }
    }

    void ActiveStageAnimation()
    {
        if(lockState == STAGE_LOCK_STATE.UnLock)
        {
            stageAnimation.enabled = true;
        }
        else if(lockState == STAGE_LOCK_STATE.Lock)
        {
            stageAnimation.enabled = false;
        }

        // The RHUI_AnimationDelay on the stage animation object is required here and mirrors the
        // animation's enabled state.
        RHUI_AnimationDelay animationDelayControl = stageAnimation.gameObject.GetComponent<RHUI_AnimationDelay>();
        animationDelayControl.enabled = stageAnimation.enabled;
    }

    private void SetLockState(STAGE_LOCK_STATE state)
    {
        lockState = state;
    }

    private void SetOffStarAnimation(Animation starAnim, GameObject starMark)
    {
        // Shows the star in its final look without playing it: the Animation and every
        // RHUI_AnimationDelay on it are disabled and the scale is set directly.
        starAnim.enabled = false;
        starAnim.transform.localScale = new Vector3( 1.0f, 1.0f, 0.0f );
        RHUI_AnimationDelay[] animationDelayControls = starAnim.GetComponents<RHUI_AnimationDelay>();
        foreach( RHUI_AnimationDelay delayControl in animationDelayControls )
        {
            delayControl.enabled = false;
        }
        starMark.SetActive( true );
    }
}
