/*
 * Base class for sequencer-driven objects. It finds the animation manager under the
 * AnimationManager tag and keeps a current BPM that starts at originalBpm. It tracks whether a
 * sequencer is playing through the playback callbacks it attaches. Subclasses call base.Start
 * before using aniMgr, register their sequencers with RegSeqDelegate, start clips with
 * PlayNewAnimation, and scale rates with ChangeAnimationSpeed.
 */
using UnityEngine;

public class RHUSequencerObject : MonoBehaviour {
	
	/// <summary>
	/// Shared by every registered sequencer: set to true by any start callback and to false by any
	/// stop, finish or pause callback.
	/// </summary>
	protected bool						isPlaying;
	
	protected Cani						aniMgr;
	
	protected USSequencer				playingSequencer;
	
	/// <summary>
	/// The current tempo; it is written at Start, by the single-sequencer ChangeAnimationSpeed, and
	/// by subclasses.
	/// </summary>
	protected float						BPM;
	
	public float						originalBpm = 120f;
	
	protected void Start() {
		if(!aniMgr) {
			aniMgr = GameObject.FindGameObjectWithTag("AnimationManager").GetComponentInChildren<Cani>();
		}
		
		BPM = originalBpm;
	}
	
	protected void PlayBeatMotion(USSequencer beatAni) {
		float beatTime = aniMgr.getBeatInfo().beatTime;
		beatTime *= GetBpmToPlaybakRate(originalBpm, BPM);
		
		playingSequencer = beatAni;
		playingSequencer.PlaybackRate = beatAni.PlaybackRate;
		playingSequencer.Play();
		isPlaying = true;
	}
	
	protected void RegSeqDelegate(USSequencer target) {
		
		target.PlaybackStarted += new USSequencer.PlaybackDelegate(OnAniPlayed);
		target.PlaybackStopped += new USSequencer.PlaybackDelegate(OnAniStoped);
		target.PlaybackFinished += new USSequencer.PlaybackDelegate(OnAniStoped);
		// A pause is treated as a stop, so idle logic in subclasses sees the object as free.
		target.PlaybackPaused += new USSequencer.PlaybackDelegate(OnAniStoped);
	}
	
	protected void RegSeqDelegate(USSequencer[] targets) {
		for(int i = 0; i < targets.Length; ++i) {
			// Empty slots are skipped.
			if(targets[i]) {
				targets[i].PlaybackStarted += new USSequencer.PlaybackDelegate(OnAniPlayed);
				targets[i].PlaybackStopped += new USSequencer.PlaybackDelegate(OnAniStoped);
				targets[i].PlaybackFinished += new USSequencer.PlaybackDelegate(OnAniStoped);
				targets[i].PlaybackPaused += new USSequencer.PlaybackDelegate(OnAniStoped);
			}
		}
	}
	
	protected void ChangeAnimationSpeed(USSequencer[] animations, float targetBPM) {
		// For example, originalBpm 120 and target 150 give a rate of 1.25 for every filled slot.
		float playbackRate = GetBpmToPlaybakRate(originalBpm, targetBPM);
		
		for(int i = 0; i < animations.Length; ++i) {
			if(animations[i]) {
				animations[i].PlaybackRate = playbackRate;
			}
		}
	}
	
	protected void ChangeAnimationSpeed(USSequencer animation, float targetBPM) {
		float playbackRate = GetBpmToPlaybakRate(originalBpm, targetBPM);
		
		animation.PlaybackRate = playbackRate;
		
		// Only this overload records the new BPM.
		BPM = targetBPM;
	}
	
	protected float GetBpmToPlaybakRate(float originalBPM, float targetBPM) {
		// The rate is targetBPM divided by the originalBpm field; for example, 90 / 120 = 0.75.
		return targetBPM / originalBpm;
	}
	
	protected void PlayNewAnimation(USSequencer targetAni) {		
		// The previous sequencer is rewound and stopped before switching, so replaying the same
		// sequencer restarts it from the start.
		if(playingSequencer) {
			playingSequencer.SetPlaybackTime(0);
			playingSequencer.Stop();
		}
		
		playingSequencer = targetAni;
		playingSequencer.SetPlaybackTime(0);
		playingSequencer.Play();
	}
	
	protected bool IsGotAnimation(USSequencer[] animations) {
		// Returns true if any slot is non-null; an empty array or an array of only nulls gives
		// false.
		bool isSeq = false;
		
		foreach(USSequencer animation in animations) {
			if(animation) isSeq = true;
		}
		
		return isSeq;
	}
	
	protected void OnAniPlayed() {
		isPlaying = true;	
	}
	
	protected void OnAniStoped() {
		isPlaying = false;
	}
}
