/*
 * Plays the audio source's clip once, duration seconds after this object is enabled, at the shared
 * SFX volume; disabling the object first cancels it.
 */
using UnityEngine;
using System.Collections;

public class RHUI_SFXSound : MonoBehaviour 
{
	public AudioSource audioSource;
	public float duration;
	
	void OnEnable()
	{
		StartCoroutine("StartSFXSound");
	}

	void OnDisable()
	{
		StopCoroutine("StartSFXSound");
	}
	
	IEnumerator StartSFXSound()
	{
		yield return new WaitForSeconds(duration);

		if(audioSource != null && audioSource.clip != null)
		{
			audioSource.PlayOneShot(audioSource.clip, RHUI_SFXVolume.volume);
		}
	}
}
