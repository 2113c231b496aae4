/*
 * When enabled, shows this lock mark only for a Locked stage in the current channel and episode
 * whose first song's boss flag matches isThisBossStage, and hides it otherwise.
 */
using UnityEngine;
using RHUtil.Data;

using Melmemex.Info;

public class RHUI_SetActiveStageLockMarkOpenImpoissibleSprite : MonoBehaviour
{
    private UISprite lockMark;
    public STAGE_STATE stage;
    public bool isThisBossStage;

    // Use this for initialization
    void OnEnable()
    {
        lockMark = gameObject.GetComponent<UISprite>();

        if (lockMark != null)
        {
            SetActiveOpenImpossibleLockMarkSprite();
        }
        else
        {
            Debug.Log("ERROR!!! UISprite is NULL");
        }
    }

    private void SetActiveOpenImpossibleLockMarkSprite()
    {
        StageID stageID = new StageID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The stage's first song id decides boss status, so the stage must have at least one song
        // listed.
        string songId = RHSMainManager.Instance.dataManager.stageHandler.stageInfoData[stageID].songIds[0];

        bool isBossStage = RHSMainManager.Instance.dataManager.songHandler.songInfoData[songId].bossStage;

        Melmemex.Info.STAGE_LOCK_STATE stagelockState = RHSMainManager.Instance.Info_State.GetStageLockState(
            (int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        // The CouldBeUnlocked mark covers a different state, so for any one stage at most one of
        // the two marks with the same boss setting shows.
        if (stagelockState == Melmemex.Info.STAGE_LOCK_STATE.Locked)
        {
            lockMark.enabled = isBossStage == isThisBossStage;
        }
        else
        {
            lockMark.enabled = false;
        }
    }
}
