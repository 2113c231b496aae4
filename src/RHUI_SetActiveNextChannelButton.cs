/*
 * On each enable, shows the next-channel sprite only when a next channel exists and its lock state
 * is Unlocked. The last channel and any other state hide it, which is the counterpart of the lock
 * sprite's rule.
 */
using UnityEngine;

public class RHUI_SetActiveNextChannelButton : MonoBehaviour {
	
	private UISprite nextButton;
	
	void OnEnable()
	{
		nextButton = gameObject.GetComponent<UISprite>();
		if(nextButton != null) {
			SetActiveNextButton();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActiveNextButton() {
		if((int)RHUI_ChannelInfo.CurrentChannel + 1 == MELMEMEX_INFO.channelCount)
		{
			nextButton.enabled = false;
			return;
		}
		// Queries the channel numbered as the current value plus two; for example, 0 queries 2.
		Melmemex.Info.STAGE_LOCK_STATE nextChannelLockState = RHSMainManager.Instance.Info_State.GetChannelLockStage((int)RHUI_ChannelInfo.CurrentChannel + 2);
		if(nextChannelLockState == Melmemex.Info.STAGE_LOCK_STATE.Unlocked)
		{
			nextButton.enabled = true;
		}
		else {
			nextButton.enabled = false;	
		}
	}
}
