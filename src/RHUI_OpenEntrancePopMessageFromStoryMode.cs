/*
 * On click, opens the entrance popup for this stage only when the stage in the current channel and
 * episode is Unlocked; other lock states ignore the click.
 */
using UnityEngine;

using Melmemex.Info;

public class RHUI_OpenEntrancePopMessageFromStoryMode : MonoBehaviour
{
    public STAGE_STATE stage;

    public GameObject messageTarget;
	// Use this for initialization

	void OnClick ()
	{
        // The enum values count from zero, but the lock-state lookup takes one-based numbers, so
        // channel 0, episode 1 and stage 2 become (1, 2, 3).
        Melmemex.Info.STAGE_LOCK_STATE stagelockState = RHSMainManager.Instance.Info_State.GetStageLockState((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        if (stagelockState != Melmemex.Info.STAGE_LOCK_STATE.Unlocked)
            return;

        if (messageTarget != null)
        {
            RHUI_StageInfo.CurrentStage = stage;
            messageTarget.SendMessage("OpenEntrancePopEpisode");
        } else
        {
            Debug.Log("ERROR!!! MessageTarget Is NULL!!!!");
        }
	}
}
