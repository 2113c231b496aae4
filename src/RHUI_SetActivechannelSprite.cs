/*
 * On each enable, shows this sprite only when its assigned channel equals the shared current
 * channel, so a refresh toggle changes which channel's sprite is visible.
 */
using UnityEngine;

public class RHUI_SetActiveChannelSprite : MonoBehaviour {
	
	private UISprite sprite;
	public USER_SELCTED_CHARCTER channel;
	
	void OnEnable()
	{
		sprite = gameObject.GetComponent<UISprite>();
		if(sprite != null) {
			SetActiveSprite();
		}
		else {
			Debug.Log ("ERROR!!! UISprite is NULL!!!");	
		}
	}
	
	void SetActiveSprite() {
		if(channel == RHUI_ChannelInfo.CurrentChannel) {
			sprite.enabled = true;
		}
		else {
			sprite.enabled = false;	
		}
	}
	
	
}
