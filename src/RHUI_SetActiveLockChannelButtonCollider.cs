/*
 * Enables this button's collider under the same rule as the lock sprite, so the button is
 * clickable only while the next channel is locked. A click looks up the matching purchase item and
 * queues an immediate purchase popup. On a Buy result with enough funds, it buys the item,
 * refreshes the channel buttons through the first channel button manager found, and plays the
 * completion sound.
 */
using UnityEngine;

public class RHUI_SetActiveLockChannelButtonCollider : MonoBehaviour {
	
	private BoxCollider collider;
	
	private Melmemex.Purchase.LP_PURCHASE_ITEM_TYPE itemType
	{
		get
		{
			// The item type is the current channel value plus 2 plus 1000; for example, current
			// value 1 gives item 1003.
			return (Melmemex.Purchase.LP_PURCHASE_ITEM_TYPE)((int)RHUI_ChannelInfo.CurrentChannel + 2 + 1000);
		}
	}
	
	
	void OnEnable()
	{
		collider = gameObject.GetComponent<BoxCollider>();
		if(collider != null) {
			SetActiveLockButton();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActiveLockButton() {
		if((int)RHUI_ChannelInfo.CurrentChannel + 1 == MELMEMEX_INFO.channelCount)
			{
				collider.enabled = false;
				return;
			}
		
		Melmemex.Info.STAGE_LOCK_STATE nextChannelLockState = RHSMainManager.Instance.Info_State.GetChannelLockStage((int)RHUI_ChannelInfo.CurrentChannel + 2);
		if(nextChannelLockState == Melmemex.Info.STAGE_LOCK_STATE.Locked)
		{
			collider.enabled = true;
		}
		else {
			collider.enabled = false;	
		}
	}
	
	void OnClick()
	{
		// A channel with no purchase entry shows no popup.
		if (!RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict.ContainsKey(itemType)) {
        	return;
    	}
    
    	RH_LpPurchaseElement value = RHSMainManager.Instance.purchaseHelper.LpPurchaseItemInfoDict[itemType];
    	string message = RHSMainManager.Instance.dataManager.stringHandler.GetPurchaseChannelString((int)RHUI_ChannelInfo.CurrentChannel + 2);
    	Melmemex.UI.PopupWindowContentsInfo info = new Melmemex.UI.PopupWindowContentsInfo() { 
        message = message, 
        okButtonString = value.ButtonString, 
        type = Melmemex.UI.PopupWindowType.PurchaseWithLP, 
        callBackFunc = OnPopupWindowCloseEvent };
    	// The popup's close callback handles the result later, so nothing is bought here.
    	Melmemex.Maincore.RH_S_MaincoreHelper.Instance.GetHelperComponent<Melmemex.Maincore.Helpers.RH_PopupWindowHelper>().Enqueue(info, Melmemex.UI.PopupWindowQueueType.Immediatly);
	}
	
	private void OnPopupWindowCloseEvent(Melmemex.UI.PopupWindowResult result) {
    	// Any result other than Buy ends without action.
    	if (result == Melmemex.UI.PopupWindowResult.Buy) {
        	if (RHSMainManager.Instance.purchaseHelper.IsEnoughToPurchase(itemType)) {
            RHSMainManager.Instance.purchaseHelper.Purchase(itemType);
            // Toggling the buttons makes their enable handlers run again after the purchase.
            RHUI_ChannelButtonManager temp = UnityEngine.Object.FindObjectOfType(typeof(RHUI_ChannelButtonManager)) as RHUI_ChannelButtonManager;
            if( temp != null ) { 
                temp.SetRefreshChannelButtons();
            }
            Melmemex.Components.RH_CP_AudioClipHolder cph = UnityEngine.Object.FindObjectOfType(typeof(Melmemex.Components.RH_CP_AudioClipHolder)) as Melmemex.Components.RH_CP_AudioClipHolder;
            if (cph != null) {
                NGUITools.PlaySound(cph.ChallengeCompleat);
            }
        	}
        	else {
            // When funds are short, a separate not-enough window is drawn instead.
            RHSMainManager.Instance.popupWindowMananger.popupUtility.DrawNotEnoughLpWindow();
        	}
    	}
	}
}
