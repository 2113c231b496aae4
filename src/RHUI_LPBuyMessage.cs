/*
 * Confirms cash purchases of LP packs and the premium pack. On click it looks up the item, builds
 * a message (the pack size with its price text, or a guide text for the premium pack) and queues a
 * popup immediately. A Buy result starts the purchase through the purchase helper, plays the
 * purchase sound when a holder exists, and refreshes the channel buttons after a premium purchase.
 * Unlike the coin flow, there is no balance check.
 */
using UnityEngine;
using Melmemex.Data;
using Melmemex.Components;
using Melmemex.Purchase;
using Melmemex.UI;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

public class RHUI_LPBuyMessage : MonoBehaviour 
{
    public CASH_PURCHASE_ITEM_TYPE itemType;

	void OnClick () 
	{
        // Items missing from the purchase table do nothing on click.
        if (RHSMainManager.Instance.purchaseHelper.CashPurchaseItemInfoDict.ContainsKey(itemType) == false)
        {
            return;
        }

        // load LP_CashpurchaseElement.
        RH_CashpurchaseElement _cashPurchaseElement = RHSMainManager.Instance.purchaseHelper.CashPurchaseItemInfoDict[itemType];
        // Item types not named in the switch keep this empty message but still open the popup.
        string message = string.Empty;

        switch (itemType)
        {
            case CASH_PURCHASE_ITEM_TYPE.LpPack1:
            case CASH_PURCHASE_ITEM_TYPE.LpPack2:
            case CASH_PURCHASE_ITEM_TYPE.LpPack3:
            case CASH_PURCHASE_ITEM_TYPE.LpPack4:
                // The price text comes from the helper's CoseStringDict, not from the purchase
                // element.
                message = RHSMainManager.Instance.dataManager.stringHandler.GetPurchaseLP(_cashPurchaseElement.LpPackValue,
                                                                                          RHSMainManager.Instance.purchaseHelper.CoseStringDict[itemType]);
                break;

            case CASH_PURCHASE_ITEM_TYPE.PremiumPack:

                // An owner of the premium pack gets no popup at all, so the pack can't be offered
                // again.
                if (RHSMainManager.Instance.inventoryHelper.PremiumPack == false)
                    message = RHSMainManager.Instance.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.premiumPack_guide);
                else
                    return;
                break;
        }

        PopupWindowContentsInfo windowInfo = new PopupWindowContentsInfo();
        windowInfo.message = message;

        // No window type is set here, unlike the coin flow, so the default of
        // PopupWindowContentsInfo applies.
        windowInfo.callBackFunc = OnPopupWindowCloseEvent;
       
        Singleton<RH_S_MaincoreHelper>.Instance.GetHelperComponent<RH_PopupWindowHelper>().Enqueue(windowInfo, PopupWindowQueueType.Immediatly);
	}

    void OnPopupWindowCloseEvent(PopupWindowResult result)
    {
        switch (result)
        {
            case (PopupWindowResult.Buy):
                {
                    RHSMainManager.Instance.purchaseHelper.Purchase(itemType);

                    RH_CP_AudioClipHolder clipHolder = GameObject.FindObjectOfType<RH_CP_AudioClipHolder>();
					if(clipHolder != null)
					{
                    	NGUITools.PlaySound(clipHolder.purchaseAudioClip);
					}

                    // The channel buttons are refreshed only after a premium purchase, and only
                    // when a RHUI_ChannelButtonManager exists in the scene.
                    if (itemType == CASH_PURCHASE_ITEM_TYPE.PremiumPack)
                    {
                        RHUI_ChannelButtonManager huiChannelButtonManager = GameObject.FindObjectOfType<RHUI_ChannelButtonManager>();

                        if (huiChannelButtonManager != null)
                        {
                            huiChannelButtonManager.SetRefreshChannelButtons();
                        }
                    }

                    break;
                }
        }
    }

    void OnBillingFailed()
    {
    }

    void OnBillingSuccessed()
    {
    }
}
