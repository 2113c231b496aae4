/*
 * Plays warning sounds ahead of notice notes, timed on the audio DSP clock. SceneStarted copies
 * the music start time from CAudio and starts a coroutine that walks noteMgr.noticeNote in order.
 * The coroutine wakes shortly before each note and schedules that note's pattern clip for the
 * note's exact time. Sources come from a pool of AudioSources added to this object and return to
 * it after playing.
 */
using UnityEngine;
using System.Collections;

public class RHNoticeAudio : MonoBehaviour
{
	CNote noteMgr;
	CAudio audioMgr;

	public AudioClip[] noticeAudioClips;
	public int maxAudioSourceCount = 3;

	int currentNoticeNote;
	int currentAudioSourceNum;
	AudioSource[] audioSources;
	
	double musicStartedTime;
	float musicBeatTime;
	double pausedTime = 0;
	double pausedStartTime;
	RHObjectPool<AudioSource> audioPool;
	void Awake()
	{
		if(noteMgr == null)
		{
			noteMgr = GameObject.FindGameObjectWithTag("NoteManager").GetComponent<CNote>();
		}
		
		if(audioMgr == null)
		{
			audioMgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<CAudio>();
		}

		audioPool = new RHObjectPool<AudioSource>(3,()=>
		 {
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.priority = 0;
			source.volume = RHUI_SFXVolume.volume;
			return source;
		  }
		);

		transform.parent = GameObject.FindGameObjectWithTag("GameManager").transform;
	}

	protected IEnumerator UpdateNoticeNotes()
	{
		if(noteMgr.noticeNote.Length > 0)
		{
			while(currentNoticeNote < noteMgr.noticeNote.Length)
			{
				NoteElement noteElement = noteMgr.noticeNote[currentNoticeNote];
				
				double playedTime = AudioSettings.dspTime - musicStartedTime - pausedTime;
				// Notes whose hit time has already passed are skipped.
				if(noteElement.hitTime > playedTime)
				{
					// Wakes musicBeatTime seconds early so the clip can be scheduled in advance:
					// with hitTime 10, playedTime 4 and musicBeatTime 0.5, it waits 5.5 seconds.
					yield return new WaitForSeconds(noteElement.hitTime - (float)playedTime - musicBeatTime);
					PlayNoticeAudio(noteElement.pattern,noteElement.hitTime);
				}
				currentNoticeNote ++;
			}
		}
	}

	protected void PlayNoticeAudio(int pattern,double hitTime)
	{
		AudioSource source = audioPool.pop();
		source.volume = RHUI_SFXVolume.volume;
		source.clip = noticeAudioClips[pattern];
		// PlayScheduled starts on the DSP clock, so the sound lands on the hit time regardless of
		// frame timing.
		source.PlayScheduled(musicStartedTime+hitTime+pausedTime);
		StartCoroutine(PushAfterUse(source));
	}

	IEnumerator PushAfterUse(AudioSource source)
	{
		while(source.isPlaying)
		{
			yield return null;
		}
		audioPool.push(source);
	}

	protected int GetAvailableAudioSourceNum()
	{
		// Cycles through 0 up to maxAudioSourceCount - 1 and back to 0; with 3, successive calls
		// give 1, 2, 0.
		if(currentAudioSourceNum >= maxAudioSourceCount - 1)
		{
			currentAudioSourceNum = 0;
		}
		else
		{
			currentAudioSourceNum ++;
		}

		return currentAudioSourceNum;
	}

	public void SceneStarted()
	{
		musicStartedTime = audioMgr.musicStartedTime;
		musicBeatTime = audioMgr.CurrentBpmToTime();
		currentNoticeNote = 0;
		currentAudioSourceNum = 0;
		StartCoroutine(UpdateNoticeNotes());
	}

	public void OnRetire()
	{
		// Ends the note walk, so no further notice sounds are scheduled.
		StopAllCoroutines();
	}
}
