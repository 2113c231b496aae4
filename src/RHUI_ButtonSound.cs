/*
 * Plays button sounds at the shared SFX volume: on enable when playOnAwake is set, on click, and
 * on press or release depending on trigger. PlayClip plays a given clip and keeps isPlay set for
 * the clip's length. While isPlay is set, the enable and click sounds are blocked; with
 * isClipErase the clip is cleared afterwards.
 */
using UnityEngine;
using System.Collections;

public class RHUI_ButtonSound : MonoBehaviour 
{
	public AudioClip audioClip;
	public UIButtonSound.Trigger trigger;

	public float pitch = 1f;
	public bool playOnAwake = false;
	private bool isPlay = false;

	protected void OnEnable()
	{
		if(!playOnAwake) return;
		if(isPlay) return;

		if(audioClip != null)
		{
			NGUITools.PlaySound(audioClip, RHUI_SFXVolume.volume, pitch);
		}
	}

	protected void OnClick()
	{
		if(isPlay) return;

        if (enabled && audioClip != null)
        {
            NGUITools.PlaySound(audioClip, RHUI_SFXVolume.volume, pitch);
        }
	}

	IEnumerator SoundEnableDelay()
	{
        float time = audioClip.length;

        yield return new WaitForSeconds(time);
		enabled = true;
	}


	protected void OnPress (bool isPressed)
	{
		if (enabled)
		{
			// The press sound does not check isPlay, so it can overlap a clip started by PlayClip.
			if (isPressed && trigger == UIButtonSound.Trigger.OnPress ||
			    !isPressed && trigger == UIButtonSound.Trigger.OnRelease) 
			{
				Debug.Log("On Pressss!!!!!");
				NGUITools.PlaySound(audioClip, RHUI_SFXVolume.volume, pitch);
			}
		}
	}

	public void PlayClip(AudioClip clip = null, bool isClipErase = false)
	{
		// 이전 사운드 있을 시 초기화 후 재생
		if(audioClip != null && clip != null)
		{
			audioClip = null;
		}

		if(clip != null)
		{
			audioClip = clip;
		}

		isPlay = true;

		StartCoroutine(SoundClipErase(isClipErase));
	}

	IEnumerator SoundClipErase(bool isClipErase)
	{
		// UnityEditor에서 Clip는 NoClip으로 나옴
		if(audioClip == null)
		{
			yield return new WaitForSeconds(0.0f);
		}

		NGUITools.PlaySound(audioClip, RHUI_SFXVolume.volume, pitch);

		// isPlay is released only after the clip's full length, so a 2 s clip blocks click sounds
		// for 2 s.
		float time = audioClip != null ? audioClip.length : 0f;

		yield return new WaitForSeconds(time);

		if(isClipErase) audioClip = null;
		isPlay = false;
	}
}
