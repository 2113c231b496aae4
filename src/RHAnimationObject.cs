/*
 * Base class for beat-synced animations: it finds the Cani manager, starts clips at the manager's
 * current beat time and scales clip speed by BPM relative to originalBpm.
 */
using UnityEngine;

public class RHAnimationObject : MonoBehaviour
{
	protected bool isPlaying = false;
	public Cani aniMgr;
	
	protected float BPM;
	public float originalBpm = 120.0f;
	protected void Start ()
	{
		if(!aniMgr)
		{
			aniMgr = GameObject.Find("GameManager").GetComponentInChildren<Cani>();
		}
		BPM = originalBpm;
	}
	
	protected void PlayBeatMotion(AnimationClip aniClip)
	{
		// Starting at beatTime keeps the motion in phase with the music rather than at frame zero.
		animation[aniClip.name].time = aniMgr.getBeatInfo().beatTime;
		animation.Play(aniClip.name);
	}
	
	protected void ChangeAnimationSpeed(AnimationClip aniClip , float targetBPM)
	{
		float bpmPlaybackRate = GetBpmToPlaybakRate(this.originalBpm,targetBPM);
		animation[aniClip.name].speed = bpmPlaybackRate;
	}
	
	protected float GetBpmToPlaybakRate(float originalBPM,float targetBPM)
	{
		// Divides by the originalBpm field: with 120 and a target of 180 the rate is 1.5.
		return targetBPM/this.originalBpm;
	}
	
	protected void PlayNewAnimation(AnimationClip aniClip)
	{
		if(animation.isPlaying)
			animation.Rewind();
		animation.Play(aniClip.name);
	}
}
