/*
 * Enables the next-channel collider under the same rule as the next sprite, so the button takes
 * clicks only when a following channel exists and is Unlocked. On the last channel or any other
 * lock state, the collider stays disabled.
 */
using UnityEngine;

public class RHUI_SetActiveNextChannelButtonCollider : MonoBehaviour {
	
	private BoxCollider collider;
	
	void OnEnable()
	{
		collider = gameObject.GetComponent<BoxCollider>();
		if(collider != null) {
			SetActiveNextButtonCollider();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActiveNextButtonCollider() {
		// Checked first so that no lock state is queried beyond the last channel.
		if((int)RHUI_ChannelInfo.CurrentChannel + 1 == MELMEMEX_INFO.channelCount)
		{
			collider.enabled = false;
			return;
		}
		Melmemex.Info.STAGE_LOCK_STATE nextChannelLockState = RHSMainManager.Instance.Info_State.GetChannelLockStage((int)RHUI_ChannelInfo.CurrentChannel + 2);
		if(nextChannelLockState == Melmemex.Info.STAGE_LOCK_STATE.Unlocked)
		{
			collider.enabled = true;
		}
		else {
			collider.enabled = false;	
		}
	}
}
