/*
 * Each handler shows the renderer and plays one assigned clip, and does nothing when that clip is
 * unset. Fade-in and the white flash hide the renderer again through OffRendereAfter once the
 * clip's length has passed, while fade-out leaves it shown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This script enable the renderer when call OnFadeIN() and play animation
/// </summary>
public class RHFadeInOut : MonoBehaviour 
{
	public AnimationClip fadeIn;
	public AnimationClip fadeOut;
	public AnimationClip WhiteInOut;
	
	public void OnFadeIN()
	{
		if(fadeIn)
		{
			gameObject.renderer.enabled = true;
			animation.clip = fadeIn;
			// The clip must be assigned first, because its length sets the wait.
			StartCoroutine(OffRendereAfter(animation.clip.length));
			animation.Play();
		}
	}
	
	public void OnFadeOut()
	{
		if(fadeOut)
		{
			gameObject.renderer.enabled = true;
			animation.clip = fadeOut;
			animation.Play();
		}
	}
	
	public void OnFeverEnd()
	{
		if(WhiteInOut)
		{
			gameObject.renderer.enabled = true;
			animation.clip = WhiteInOut;
			StartCoroutine(OffRendereAfter(animation.clip.length));
			animation.Play();
		}
	}
	
	private IEnumerator OffRendereAfter(float waitSec)
	{
		yield return new WaitForSeconds(waitSec);
		renderer.enabled = false;
		animation.Stop();
	}
}
