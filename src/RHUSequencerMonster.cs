/*
 * Animates one monster using monsterPatternNum. A note event for that pattern plays the note clip.
 * A judge event for that pattern plays the first judge clip, unless the judge is MISS. BPM changes
 * rescale those clips when their flags are set. Attack sends OnAttack through SendMessage to the
 * GameManager-tagged object found on Start.
 */
using UnityEngine;
using System.Collections;

public class RHUSequencerMonster : RHUSequencerObject {
	public USSequencer				noteAnimation;
	
	public USSequencer[]			judgeAnimation	= new USSequencer[4];
	
	public bool 					changeNoteAniBpm;
	public bool 					changeJudgeAniBpm;
	
	GameObject						sendMsgTarget;
	
	public int						monsterPatternNum;
	
	
	void Start() {
		base.Start();
		
		if(!sendMsgTarget) {
			sendMsgTarget = GameObject.FindWithTag("GameManager");
		}
		
		RegisterDelegates();
	}
	
	void RegisterDelegates() {
		if(noteAnimation) {
			RegSeqDelegate(noteAnimation);
			aniMgr.NoteDelegate += new Cani.PlayMotion(OnNoteAnimation);
		}
		
		// Judge callbacks are subscribed only when at least one judge slot is filled.
		if(IsGotAnimation(judgeAnimation)) {
			RegSeqDelegate(judgeAnimation);
			aniMgr.JudgeDelegate += new Cani.PlayJudgeMotion(OnJudgeAnimations);
		}
		
		aniMgr.BPMChangeDelegate += new Cani.BPMChangeEvent(OnChangeBPM);
	}
	
	private void OnNoteAnimation(int monsterPattern) {
		if(monsterPattern == monsterPatternNum)
			PlayNewAnimation(noteAnimation);
	}
	
	private void OnJudgeAnimations(int monsterPattern, JUDGE_TYPE judge) {
		StartCoroutine(PlayJudgeAnimation(monsterPattern, judge));
	}
	
	private IEnumerator PlayJudgeAnimation(int monsterPattern, JUDGE_TYPE judge) {
		// Waits one frame, so the judge clip starts after any clip started earlier in the current
		// frame and replaces it.
		yield return null;
		if(monsterPattern == monsterPatternNum && judge != JUDGE_TYPE.MISS) {
			// Only slot 0 is played, whatever the judge type.
			PlayNewAnimation(judgeAnimation[0]);
		}
	}
	
	public void OnChangeBPM(float targetBPM){
		// Captured before the note change, because the single-sequencer overload stores the new
		// BPM; both checks therefore compare against the old value. For example, going from 120 to
		// 150 sets both groups to rate 1.25.
		float prevBPM = BPM;
		if(changeNoteAniBpm ){
			if(prevBPM != targetBPM) 
				ChangeAnimationSpeed(noteAnimation, targetBPM);
		}
		if(changeJudgeAniBpm){
			if(prevBPM != targetBPM) 
				ChangeAnimationSpeed(judgeAnimation, targetBPM);
		}
	}
	
	public void Attack() {
		if(sendMsgTarget != null) {
			sendMsgTarget.SendMessage("OnAttack");
		}
	}
}
