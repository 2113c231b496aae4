/*
 * On click, looks up the LP purchase entry for itemType, builds a confirmation popup showing the
 * coin amount and price, and queues it to show immediately. When the popup closes with Buy, the
 * purchase helper checks the LP balance. If there is enough, the purchase goes through and the
 * purchase sound plays. If not, a not-enough-LP window opens, and when it closes it first sends a
 * click to the base window's close button and then passes the result on.
 */
using UnityEngine;
using Melmemex.Data;
using Melmemex.Components;
using Melmemex.Purchase;
using Melmemex.UI;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

public class RHUI_CoinBuyMessage : MonoBehaviour 
{
    public LP_PURCHASE_ITEM_TYPE itemType;

    public GameObject baseWindowCloseBtn;

	void OnClick () 
	{
        // Items missing from the purchase table do nothing on click.
        if (RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict.ContainsKey(itemType) == false)
        {
            return;
        }

        // load LP_CashpurchaseElement.
        RH_LpPurchaseElement _cashPurchaseElement = RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict[itemType];

        // Price is cast to int for the message, so a fractional price would show truncated.
        string message = RHSMainManager.Instance.dataManager.stringHandler.GetPurchaseCoin(_cashPurchaseElement.CoinPackValue, (int)_cashPurchaseElement.Price);

        PopupWindowContentsInfo windowInfo = new PopupWindowContentsInfo();
        windowInfo.message = message;
        windowInfo.okButtonString = _cashPurchaseElement.ButtonString;

	    windowInfo.type = PopupWindowType.PurchaseWithLP;
        windowInfo.callBackFunc = OnPurchasePopupClosedEvent;

	    Singleton<RH_S_MaincoreHelper>.Instance.GetHelperComponent<RH_PopupWindowHelper>().Enqueue(windowInfo, PopupWindowQueueType.Immediatly);
	}

    void OnPurchasePopupClosedEvent(PopupWindowResult result)
    {
        // Only Buy is handled; any other result does nothing here.
        switch (result)
        {
            case PopupWindowResult.Buy:
                {
                    if (RHSMainManager.Instance.purchaseHelper.IsEnoughToPurchase(itemType) == true)
                    {
                        RHSMainManager.Instance.purchaseHelper.Purchase(itemType);

                        RH_CP_AudioClipHolder clipHolder = GameObject.FindObjectOfType<RH_CP_AudioClipHolder>();
						// The sound holder is optional; without one the purchase still happens,
						// only without sound.
						if(clipHolder != null)
						{
                        	NGUITools.PlaySound(clipHolder.purchaseAudioClip);
						}
                    }
                    else
                    {
                        RHSMainManager.Instance.popupWindowMananger.popupUtility.DrawNotEnoughLpWindow(notEnoughResult =>
                        {
                            // When no close button is assigned, this step is skipped and only the
                            // shared not-enough-LP handling runs.
                            if (baseWindowCloseBtn != null)
                            {
                                baseWindowCloseBtn.SendMessage("OnClick");
                            }
							
							RHSMainManager.Instance.popupWindowMananger.popupUtility.OnNotEnoughLpWindowCloseEvent(notEnoughResult);
                        });
                    }
                    break;
                }
        }
    }
}
