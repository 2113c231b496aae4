/*
 * A general character driven by sequencers. It maps the manager's note and input patterns and
 * judge types to indexed sequencer arrays, and plays a damage sequencer on damage events. Each
 * hook is subscribed only when its array is non-empty or its field is set. Every clip goes through
 * PlayNewAnimation, so a new clip stops whatever was playing. BPM changes rescale the playback
 * rate of the groups enabled in allowBpmChange.
 */
using UnityEngine;
using System.Collections;

public class RHUSequenceCommon : RHUSequencerObject {
	
	/// <summary>
	/// Flags that choose which sequencer groups follow BPM changes; the damage sequencer is not one
	/// of them.
	/// </summary>
	[System.Serializable]
	public class BpmChangeAllow {
		public bool idle;
		public bool noteAniamtion;
		public bool inputAnimation;
		public bool judgeAnimation;
	}
	
	public BpmChangeAllow			allowBpmChange;
	
	public USSequencer					idleAnimation;
	public USSequencer					damageAniamtion;
	
	public USSequencer[]				noteAnimations;
	public USSequencer[]				inputAnimations;
	public USSequencer[]				judgeAnimations;
	
	public int							aniPatternNum;
	public bool							isNotePatternAnimation;
	
	void Start() {
		base.Start();
		
		if(noteAnimations.Length > 0) {
			aniMgr.NoteDelegate += new Cani.PlayMotion(playNoteAnimation);
			RegSeqDelegate(noteAnimations);
		}
		
		if(inputAnimations.Length > 0) {
			aniMgr.InputDelegate += new Cani.PlayMotion(playInputAnimation);
			RegSeqDelegate(inputAnimations);
		}
		
		if(judgeAnimations.Length > 0) {
			aniMgr.JudgeDelegate += new Cani.PlayJudgeMotion(OnJudgeAnimations);
			RegSeqDelegate(judgeAnimations);
		}
		
		if(idleAnimation) RegSeqDelegate(idleAnimation);
		
		if(damageAniamtion) {
			aniMgr.DamageDelegate += new Cani.DamageEvent(OnDamage);
			RegSeqDelegate(damageAniamtion);
		}
		
		aniMgr.BPMChangeDelegate += new Cani.BPMChangeEvent(OnChangeBPM);
	}
	
	private void playNoteAnimation(int pattern){
		// Pattern numbers beyond the array, and empty slots, are ignored.
		if(pattern < noteAnimations.Length && noteAnimations[pattern]) {
			PlayNewAnimation(noteAnimations[pattern]);
		}
	}
	
	private void playInputAnimation(int pattern){
		if(pattern < inputAnimations.Length && inputAnimations[pattern]) {
			PlayNewAnimation(inputAnimations[pattern]);
		}
	}
	
	private void OnJudgeAnimations(int monsterPattern, JUDGE_TYPE judge) {
		StartCoroutine(PlayJudgeAnimation(monsterPattern, judge));
	}
	
	private IEnumerator PlayJudgeAnimation(int monsterPattern, JUDGE_TYPE judge) {
		// Waits one frame, so the judge clip starts after any PlayNewAnimation calls made earlier
		// in the current frame and replaces them.
		yield return null;
		// The judge enum's integer value selects the slot.
		int judgeType = (int)judge;
		
		if(judgeType < judgeAnimations.Length && judgeAnimations[judgeType]) {
			PlayNewAnimation(judgeAnimations[judgeType]);
		}
	}
	
	
	
	public void OnChangeBPM(float targetBPM) {
		if(allowBpmChange.idle)						{
			// Only this single-sequencer overload also stores targetBPM in BPM; the array
			// overloads below leave BPM unchanged.
			ChangeAnimationSpeed(idleAnimation, targetBPM);
		}
		if(allowBpmChange.inputAnimation)			{
			ChangeAnimationSpeed(inputAnimations, targetBPM);
		}
		if(allowBpmChange.noteAniamtion)			{
			ChangeAnimationSpeed(noteAnimations, targetBPM);
		}
		if(allowBpmChange.judgeAnimation)			{
			ChangeAnimationSpeed(judgeAnimations, targetBPM);
		}
	}
	
	private void OnDamage() {
		PlayNewAnimation(damageAniamtion);
	}
}
