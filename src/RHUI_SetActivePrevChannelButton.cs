/*
 * On each enable, hides the previous-channel sprite when the current channel is Ann and shows it
 * for every other channel.
 */
using UnityEngine;

public class RHUI_SetActivePrevChannelButton : MonoBehaviour {
	
	private UISprite prevButton;
	
	void OnEnable()
	{
		prevButton = gameObject.GetComponent<UISprite>();
		if(prevButton != null) {
			SetActivePrevChannelButton();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActivePrevChannelButton() {
		if(RHUI_ChannelInfo.CurrentChannel == USER_SELCTED_CHARCTER.Ann)
		{
			prevButton.enabled = false;
		}
		else {
			prevButton.enabled = true;	
		}
	}
}
