/*
 * When enabled, turns the lock mark animation on or off according to whether the current channel,
 * episode and stage is story-enabled.
 */
using UnityEngine;
using System;

using Melmemex.Info;

public class RHUI_SetActiveStageLockMarkAnimation : MonoBehaviour 
{

    public STAGE_STATE stage;

	void OnEnable ()
	{
        if (gameObject.animation != null)
        {
            SetActiveStageLockMarkAnimation();
        } else
        {
            Debug.Log("ERROR!!! UISprite is NULL");
        }
	}

    private void SetActiveStageLockMarkAnimation()
    {
        bool isStoryStageEnabled = RHSMainManager.Instance.GetStoryStageEnabled((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The bool becomes 0 or 1 and is read as a STAGE_LOCK_STATE, so which branch runs depends
        // on the numeric values of UnLock and Lock. A value matching neither leaves the animation
        // unchanged.
        int storyStageEnableDecision = Convert.ToInt32(isStoryStageEnabled);

        STAGE_LOCK_STATE curStageLockState = (STAGE_LOCK_STATE)storyStageEnableDecision;

        Animation lockMarkAnimation = gameObject.GetComponent<Animation>();

        if (curStageLockState == STAGE_LOCK_STATE.UnLock)
        {
            lockMarkAnimation.enabled = false;
        } else if (curStageLockState == STAGE_LOCK_STATE.Lock)
        {
            lockMarkAnimation.enabled = true;
        }
    }
}
