/*
 * Plays one scene sequencer for each SEQUENCE value, using the enum's integer value as the slot
 * index, for both scene and general sequence events. After a new slot starts, the previous slot's
 * reference is dropped one second later. Immediate scene changes start the slot's sequencer at
 * playback time 0.95 instead.
 */
using UnityEngine;
using System.Collections;

public class RHUScquencerScene : RHUSequencerObject {
	
	public USSequencer[]		sequenceAni 		= new USSequencer[12];
	
	void Start() {
		base.Start();
		RegisterDelegate();
	}
	
	void RegisterDelegate() {
		
		// Nothing is subscribed unless at least one slot holds a sequencer.
		if(IsGotAnimation(sequenceAni)) {
			RegSeqDelegate(sequenceAni);
			aniMgr.SceneSequenceDelegate += new Cani.SequenceEvent(OnSequence);
			aniMgr.SequenceDelegate += new Cani.SequenceEvent(OnSequence);
			
			aniMgr.SceneChangeimmediately += new Cani.SequenceEvent(OnSceneChangeimmediately);
		}
	}
	
	void OnSceneChangeimmediately(SEQUENCE seq) {
		// The SEQUENCE value must be a valid index into sequenceAni; empty slots are skipped.
		int seqNum = (int)seq;
		
		if(sequenceAni[seqNum]) {
			sequenceAni[seqNum].SetPlaybackTime(0.95f);
			sequenceAni[seqNum].Play();
		}
	}
	
	void OnSequence(SEQUENCE seq) {
		int seqNum = (int)seq;
		
		if(sequenceAni[seqNum]) {
			sequenceAni[seqNum].Play();
			
			// For example, sequence 3 plays slot 3, and slot 2 is set to null a second later, so a
			// later event for 2 plays nothing.
			if(seqNum > 0 && sequenceAni[seqNum-1])
				StartCoroutine(DelSeqAfter(1f, seqNum-1));
		}
	}
	
	IEnumerator DelSeqAfter(float delay, int seqNum) {
		yield return new WaitForSeconds(delay);
		
		sequenceAni[seqNum]	= null;
	}
}	
