using UnityEngine;
using System.Collections;

public class RHUScquencerScene : RHUSequencerObject {
	
	public USSequencer[]		sequenceAni 		= new USSequencer[12];
	
	void Start() {
		base.Start();
		RegisterDelegate();
	}
	
	void RegisterDelegate() {
		
		if(IsGotAnimation(sequenceAni)) {
			RegSeqDelegate(sequenceAni);
			aniMgr.SceneSequenceDelegate += new Cani.SequenceEvent(OnSequence);
			aniMgr.SequenceDelegate += new Cani.SequenceEvent(OnSequence);
			
			aniMgr.SceneChangeimmediately += new Cani.SequenceEvent(OnSceneChangeimmediately);
		}
	}
	
	void OnSceneChangeimmediately(SEQUENCE seq) {
		int num = (int)seq;
		
		if(sequenceAni[num]) {
			sequenceAni[num].SetPlaybackTime(0.95f);
			sequenceAni[num].Play();
		}
	}
	
	void OnSequence(SEQUENCE seq) {
		int num = (int)seq;
		
		if(sequenceAni[num]) {
			sequenceAni[num].Play();
			
			if(num > 0 && sequenceAni[num-1])
				StartCoroutine(DelSeqAfter(1f, num-1));
		}
	}
	
	IEnumerator DelSeqAfter(float delay, int num) {
		yield return new WaitForSeconds(delay);
		
		sequenceAni[num]	= null;
	}
}	
