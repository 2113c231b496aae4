/*
 * On enable, shows this UISprite only when its inspector-set channel equals
 * RHUI_ChannelInfo.CurrentChannel, and hides it otherwise.
 */
using UnityEngine;
using Melmemex.Maincore;
using Melmemex;

public class RHUI_SetReslutPortrait : MonoBehaviour {
	
	UISprite portrait;
	public USER_SELCTED_CHARCTER channel;
	
	public RHUI_SetReslutPortrait() {
		
	}
	
	// Use this for initialization
	void OnEnable () {
		portrait = gameObject.GetComponent<UISprite>();
		
		if(portrait != null) {
			SetActivePortrait(RHUI_ChannelInfo.CurrentChannel);
		}
		else {
			Debug.Log("Error!!!! MeshRenderer is NULL!!!!!");
		}
		
	}
	
	void SetActivePortrait(USER_SELCTED_CHARCTER curChannel)
	{
		if(channel == curChannel) {
			portrait.enabled = true;
		} else {
			portrait.enabled = false;
		}
	} 
}
