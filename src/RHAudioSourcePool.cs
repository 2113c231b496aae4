/*
 * Keeps a pool of AudioSources added to this GameObject: idle sources wait on a stack and playing
 * ones sit in a list. PlayAudio takes a source and plays the clip. One-shot sources go back to the
 * stack after the clip's length, while looping sources stay busy until StopAudio finds them by
 * clip. When the stack is empty the pool grows only if flexible is set; otherwise the sound is
 * dropped with a log message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class RHAudioSourcePool : MonoBehaviour
{
	public Stack<AudioSource> useableAudioSources;
	List<AudioSource> workingAudioSources;

	public int maxAudioSourceCount = 3;
	public bool flexible = false;
	public int currentAudioSourceCount;
	void Awake ()
	{
		useableAudioSources = new Stack<AudioSource>();
		workingAudioSources = new List<AudioSource>();

		for(int i = 0; i < maxAudioSourceCount;i++)
		{
			AddUsableAudioSource();
		}

	}

	/// <summary>
	/// The delay is waited in scaled time, so it stalls while Time.timeScale is 0.
	/// </summary>
	public void PlayAudioAfter(AudioClip clip, float delay = 0,  bool loop =false, bool isSFX = true)
	{
		StartCoroutine(PlayAudioAfterCoroutine(clip,delay,loop,isSFX));
	}

	private IEnumerator PlayAudioAfterCoroutine(AudioClip clip, float delay = 0,  bool loop =false, bool isSFX = true)
	{
		yield return new WaitForSeconds(delay);
		PlayAudio(clip,loop,isSFX);
	}
	/// <summary>
	/// Plays the audio async loop.
	/// </summary>
	/// <param name="clip">Clip.</param>
	/// <param name="loop">If set to <c>true</c> loop.</param>
	public void PlayAudio(AudioClip clip , bool loop = false, bool isSFX = true)
	{
		if(loop)
		{
			PlayAudioLoop(clip,isSFX);
		}
		else
		{
			StartCoroutine(PlayAndReturn(clip, isSFX));
		}
	}

	public void StopAudio(AudioClip clip ,bool fade = false, float fadeTime = 1)
	{
			StartCoroutine(FindSourceAndStop(clip, fade, fadeTime));
	}

	IEnumerator FindSourceAndStop(AudioClip clip, bool fade = false, float fadeTime = 1)
	{
		if(workingAudioSources.Count>0)
		{
			// Stops every working source that plays this clip, yielding one frame per entry
			// checked. The i-- keeps the index on the entry that moved into the removed slot.
			for(int i =0; i<workingAudioSources.Count;i++)
			{
				if(workingAudioSources[i].clip == clip)
				{
					if(fade)
					{
						// fadeTime acts as a rate of volume per second: at 2, a full volume
						// reaches zero in about half a second.
						while(workingAudioSources[i].volume > 0)
						{
							workingAudioSources[i].volume -= Time.deltaTime*fadeTime;
							yield return null;
						}
					}
					workingAudioSources[i].Stop();
					// Clears loop so the source does not loop when it is reused for a one-shot.
					workingAudioSources[i].loop = false;
					useableAudioSources.Push(workingAudioSources[i]);
					workingAudioSources.Remove(workingAudioSources[i]);
					i--;
				}
				yield return null;
			}
		}
	}

	void PlayAudioLoop(AudioClip clip, bool isSFX = true)
	{
		if(clip != null)
		{
			AudioSource source = PopAudioSource();
			if(source!=null)
			{
				// SFX use the shared RHUI_SFXVolume level; other audio plays at full volume 1.
				source.volume = isSFX?RHUI_SFXVolume.volume:1;
				source.clip = clip;
				source.loop = true;
				source.Play();
				workingAudioSources.Add(source);
			}
		}
	}

	IEnumerator PlayAndReturn(AudioClip clip, bool isSFX = true)
	{
		if(clip!=null)
		{
			AudioSource source = PopAudioSource();
			if(source !=  null)
			{
				source.clip = clip;
				source.volume = isSFX?RHUI_SFXVolume.volume:1;
				source.Play();
				workingAudioSources.Add(source);
				yield return new WaitForSeconds(clip.length);
				// StopAudio may already have returned this source during the wait, so it is pushed
				// back only if it is still working.
				if(workingAudioSources.Contains(source))
				{
					useableAudioSources.Push(source);
					workingAudioSources.Remove(source);
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	void ReturnAudioSource(AudioSource source)
	{
		if(workingAudioSources.Contains(source))
		{
			useableAudioSources.Push(source);
			workingAudioSources.Remove(source);
		}
		else
		{
			Debug.Log("There is no matching source in working audiosource Pool");
		}
	}

	AudioSource PopAudioSource()
	{
		AudioSource source = null;
		if(useableAudioSources.Count >0)
		{
			source = useableAudioSources.Pop();
		}
		else if(flexible)
		{
			AddUsableAudioSource();
			source = useableAudioSources.Pop();
		}
		else
		{
			Debug.Log("There is no able audiosource. Increase max audiosource count or check flexible option on.");
		}
		return source;
	}

	void AddUsableAudioSource()
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		// Priority 0 is the highest in Unity, so pooled sounds are the last to be culled when
		// voices run out.
		source.priority = 0;
		source.playOnAwake = false;
		useableAudioSources.Push(source);
		ReflectSourceCount();
	}

	void ReflectSourceCount()
	{
		// Refreshed only when a source is added, so the value is the total number of sources
		// created.
		currentAudioSourceCount = workingAudioSources.Count +useableAudioSources.Count;
	}
	
}
