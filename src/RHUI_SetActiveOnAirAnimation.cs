/*
 * When enabled, plays the on-air background animation only the first time it is enabled for a
 * given channel while that channel's current episode has its first stage enabled. Re-enabling in
 * the same channel, or when not on air, switches the animation and its delay off.
 */
using UnityEngine;
using Melmemex.Info;
using RHUtil.Data;

public class RHUI_SetActiveOnAirAnimation : MonoBehaviour 
{
    /// <summary>
    /// Last channel the animation played for, starting at Default. Only the channel is kept, so
    /// switching episodes within one channel does not replay the animation.
    /// </summary>
    private USER_SELCTED_CHARCTER channel = USER_SELCTED_CHARCTER.Default;
	// Use this for initialization


	void OnEnable ()
	{
        if (gameObject.animation != null)
        {
            SetActiveOnAirAnimation();
        } else
        {
            Debug.Log("ERROR!!! UISprite is NULL");
        }
	}

    private void SetActiveOnAirAnimation()
    {
        StageID stageID = RHData.GetID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, 1);

        bool isOnAirStatus = (RHSMainManager.Instance.dataManager.GetEnableStage(stageID));

        Animation onAirBGAnimation = gameObject.GetComponent<Animation>();

        RHUI_AnimationDelay delay = gameObject.GetComponent<RHUI_AnimationDelay>();

        if (isOnAirStatus)
        {
            if (channel == RHUI_ChannelInfo.CurrentChannel)
            {
                onAirBGAnimation.enabled = false;

                delay.enabled = false;
            } else
            {
                onAirBGAnimation.enabled = true;

                delay.enabled = true;

                channel = RHUI_ChannelInfo.CurrentChannel;
            }
        } else
        {
            onAirBGAnimation.enabled = false;

            delay.enabled = false;
        }
    }
}
