/*
 * Plays a given clip through the inherited click path, but only when enabled.
 */
using UnityEngine;

public class RHUI_GUISound : RHUI_ButtonSound 
{
	void OnPlayAudio(AudioClip clip = null)
	{
		if(clip != null && enabled)
		{
			audioClip = clip;
			OnClick();
		}
	}
}
