/*
 * Handles a click on a stage that can be bought open with LP. It checks that the stage is
 * CouldBeUnlocked and that a StageOpen purchase entry exists, then queues an immediate purchase
 * popup. When the popup closes with Buy, the callback spends LP through that entry's
 * PurchaseFunction, refreshes the stage screen and the on-air mark, and plays a purchase sound. If
 * there is not enough LP, it shows the not-enough-LP window instead. The callback relies on the
 * StageOpen entry already checked in OnClick.
 */
using UnityEngine;

using Melmemex.Info;
using Melmemex.Purchase;
using Melmemex.UI;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;
using Melmemex.Components;

using RHUtil.Data;

public class RHUI_OpenStageUnlockPopupMessage : MonoBehaviour
{
    public STAGE_STATE stageNum;

    public StageID stageID
    {
        get
        {
            // Recomputed on every read from the current channel and episode statics, converting
            // the zero-based enums to one-based ids.
            return RHData.GetID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stageNum + 1);
        }
    }

    void OnClick()
    {
        RHSMainManager mainManager = RHSMainManager.Instance;

        Melmemex.Info.STAGE_LOCK_STATE stageLockState = mainManager.Info_State.GetStageLockState(stageID);
        
        if (stageLockState != Melmemex.Info.STAGE_LOCK_STATE.CouldBeUnlocked)
        {
            return;
        }
        
        // Without a StageOpen entry there is no button text or purchase function to use, so the
        // click does nothing.
        if (!RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict.ContainsKey(LP_PURCHASE_ITEM_TYPE.StageOpen))
        {
            return;
        }
        
        
        RH_LpPurchaseElement getPurchaseElement = RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict[LP_PURCHASE_ITEM_TYPE.StageOpen];
        
        string Message = mainManager.dataManager.stringHandler.GetPurchaseStage(stageID);
        
        PopupWindowContentsInfo popUp = new PopupWindowContentsInfo()
        {
            message = Message,
            okButtonString = getPurchaseElement.ButtonString,
            type = PopupWindowType.PurchaseWithLP,
            callBackFunc = this.OnPopupWindowCloseEvent
        };
        
        Singleton<RH_S_MaincoreHelper>.Instance.GetHelperComponent<RH_PopupWindowHelper>().Enqueue(
            popUp, PopupWindowQueueType.Immediatly);
    }
    
    /// <summary>
    /// Only Buy continues; every other result returns without spending anything.
    /// </summary>
    private void OnPopupWindowCloseEvent(PopupWindowResult result)
    {
        if (result != PopupWindowResult.Buy)
        {
            return;
        }

        if (RHSMainManager.Instance.purchaseHelper.IsEnoughToPurchase(LP_PURCHASE_ITEM_TYPE.StageOpen))
        {
            RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict[LP_PURCHASE_ITEM_TYPE.StageOpen].PurchaseFunction(null);
            
            // Each scene lookup can return null, so each refresh step is skipped on its own when
            // its object is absent, without stopping the others.
            RHUI_StageManager stageMgr = FindObjectOfType(typeof(RHUI_StageManager)) as RHUI_StageManager;

            if (stageMgr != null)
            {
                stageMgr.OpenStage();
            }
            
            RHUI_ChannelDirectionManager directionMgr = FindObjectOfType(typeof(RHUI_ChannelDirectionManager)) as RHUI_ChannelDirectionManager;

            if (directionMgr != null)
            {
                directionMgr.SetRefreshOnAirMark();
            }
            
            RH_CP_AudioClipHolder clipHolder = FindObjectOfType(typeof(RH_CP_AudioClipHolder)) as RH_CP_AudioClipHolder;

            if (clipHolder != null)
            {
                NGUITools.PlaySound(clipHolder.purchaseAudioClip);
            }
        }
        else
        {
            RHSMainManager.Instance.popupWindowMananger.popupUtility.DrawNotEnoughLpWindow();
        }
    }
}
