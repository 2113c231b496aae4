/*
 * On each enable, shows the lock sprite only when a next channel exists and its lock state is
 * Locked. On the last channel, or for any other state, the sprite is hidden.
 */
using UnityEngine;

public class RHUI_SetActiveLockChannelButton : MonoBehaviour {
	
	private UISprite lockButton;
	
	void OnEnable()
	{
		lockButton = gameObject.GetComponent<UISprite>();
		if(lockButton != null) {
			SetActiveLockButton();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActiveLockButton() {
		if((int)RHUI_ChannelInfo.CurrentChannel + 1 == MELMEMEX_INFO.channelCount)
		{
			lockButton.enabled = false;
			return;
		}
		// The next channel is looked up as the current value plus two; for example, current value
		// 0 queries lock stage 2.
		Melmemex.Info.STAGE_LOCK_STATE nextChannelLockState = RHSMainManager.Instance.Info_State.GetChannelLockStage((int)RHUI_ChannelInfo.CurrentChannel + 2);
		if(nextChannelLockState == Melmemex.Info.STAGE_LOCK_STATE.Locked)
		{
			lockButton.enabled = true;
		}
		else {
			lockButton.enabled = false;	
		}
	}
}
