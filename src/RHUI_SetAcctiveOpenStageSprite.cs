/*
 * When enabled, shows this sprite only if the stage in the current channel and episode is Unlocked
 * or CouldBeUnlocked and its first song's boss flag matches isThisBossStage. In any other lock
 * state the sprite is hidden.
 */
using UnityEngine;
using RHUtil.Data;
using Melmemex.Info;

public class RHUI_SetAcctiveOpenStageSprite : MonoBehaviour
{

    private UISprite sprite;
    public STAGE_STATE stage;
    public bool isThisBossStage;

    // Use this for initialization
    void OnEnable()
    {
        sprite = gameObject.GetComponent<UISprite>();

        if (sprite != null)
        {
            SetActiveOpenStageSprite();
        }
        else
        {
            Debug.Log("ERROR!!! UISprite is NULL");
        }
    }

    private void SetActiveOpenStageSprite()
    {
        StageID stageID = new StageID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);

        string songId = RHSMainManager.Instance.dataManager.stageHandler.stageInfoData[stageID].songIds[0];

        bool isBossStage = RHSMainManager.Instance.dataManager.songHandler.songInfoData[songId].bossStage;

        Melmemex.Info.STAGE_LOCK_STATE stagelockState = RHSMainManager.Instance.Info_State.GetStageLockState(stageID);

        if (stagelockState == Melmemex.Info.STAGE_LOCK_STATE.Unlocked || stagelockState == Melmemex.Info.STAGE_LOCK_STATE.CouldBeUnlocked)
        {
            // For an unlocked normal stage isBossStage is false, so the copy with isThisBossStage
            // false shows and the true copy hides.
            sprite.enabled = isBossStage == isThisBossStage;
        }
        else
        {
            sprite.enabled = false;
        }
    }

}
