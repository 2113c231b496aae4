/*
 * On each enable, turns this object's AudioSource on only when its assigned channel is the shared
 * current channel, so toggling the object changes which channel's music is active.
 */
using UnityEngine;

public class RHUI_SetActiveChannelBGM : MonoBehaviour {
	
	private AudioSource audioSource;
	public USER_SELCTED_CHARCTER channel;
	
	void OnEnable()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		if(audioSource != null) {
			SetChannelBGM();
		}
		else {
			Debug.Log ("ERROR!!! Audio Source is NULL!!");	
		}
	}
	
	void SetChannelBGM() {
		if(channel == RHUI_ChannelInfo.CurrentChannel) {
			audioSource.enabled = true;
		}
		else {
			audioSource.enabled = false;
		}
	}
}
