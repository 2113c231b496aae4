/*
 * Disables this collider when the current channel is Ann and enables it otherwise, matching the
 * previous-channel sprite so the hidden button cannot be clicked.
 */
using UnityEngine;

public class RHUI_SetActivePrevChannelButtonCollider : MonoBehaviour {
	
	BoxCollider collider;
	void OnEnable()
	{
		collider = gameObject.GetComponent<BoxCollider>();
		if(collider != null) {
			SetActivePrevChannelButtonBoxCollider();
		}
		else {
			Debug.Log ("ERROR!!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActivePrevChannelButtonBoxCollider() {
		if(RHUI_ChannelInfo.CurrentChannel == USER_SELCTED_CHARCTER.Ann)
		{
			collider.enabled = false;
		}
		else {
			collider.enabled = true;	
		}
	}
}
