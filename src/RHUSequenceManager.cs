/*
 * Drives the main character's sequencers. Start places the character according to the stage
 * background. Sequence events play the intro, outro, retire and win clips. Combos play a milestone
 * clip and a combo-break clip. Whenever no registered sequencer is playing, Update picks a random
 * idle clip. isPlaying comes from the base class's playback callbacks, so idle resumes as soon as
 * the current clip stops, finishes or pauses. BPM changes rescale every idle clip and record the
 * new BPM.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUSequenceManager : RHUSequencerObject {
	
	public USSequencer					introAni;
	public USSequencer					outroAni01;
	public USSequencer					outroAni02;
	public USSequencer					retireAni;
	public USSequencer					winAni;
	
	public USSequencer[]				idleAnimations;
	
	public USSequencer[]				comboAnimations;
	public USSequencer					comboFailAnimation;
	
	/// <summary>
	/// Weighted idle table: a uniform pick gives index 0 four times in five and index 1 once.
	/// </summary>
	private int[]						idleRandomTable;
	
	/// <summary>
	/// Read from the singleton when the component is created, before Start runs.
	/// </summary>
	protected RHSMainManager			mainMgr = RHSMainManager.Instance;
	
	public bool 						changeIdleBpm;
	
	/// <summary>
	/// Set at each 20-combo milestone and cleared once the combo-break clip has been handled.
	/// </summary>
	bool								wasComboStain;
	
	private Dictionary<SEQUENCE, USSequencer> sequenceAniDict;
	
	private bool								isStarted;
	
	/// <summary>
	/// The previous idle index, kept so that index 1 never plays twice in a row.
	/// </summary>
	private int								prevIDleIndex;
	
	protected new void Start() {
		base.Start();
		
		// Backgrounds not listed here keep their parent, position and intro clip.
		switch(mainMgr.selectedStageInfo.background) {
		case BACKGROUND.Buddahandsome:
			Transform attachPoint = 
				GameObject.FindGameObjectWithTag("ManagerSpawn").transform;
			
			// The character is moved under the ManagerSpawn-tagged object, and its intro is
			// dropped so the INTRO event plays nothing and no intro callbacks are registered.
			transform.parent = attachPoint;
			
			// An object whose name contains BurningHeart goes to local x 8.6 and any other object
			// goes to 0; y and z are kept.
			if(gameObject.name.Contains("BurningHeart")) {
				transform.localPosition = new Vector3(8.6f, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
			}
			
			introAni = null;
			
			break;
		case BACKGROUND.SexyAnn:
		case BACKGROUND.RockSprit:
		case BACKGROUND.zdragon:
		case BACKGROUND.MiniAnn:
			attachPoint = 
				GameObject.FindGameObjectWithTag("ManagerSpawn").transform;
			
			transform.parent = attachPoint;
			
			introAni = null;
			
			// These backgrounds start idle clip 0 at once instead of waiting for Update.
			PlayNewAnimation(idleAnimations[0]);
			break;
		}
		
		idleRandomTable = new int[] {0, 0, 0, 0, 1};
		
		RegisterDelegates();
		
		isStarted = true;
	}
	
	protected void RegisterDelegates() {
		aniMgr.CharacterSequenceDelegate += new Cani.SequenceEvent(OnSequence);
		aniMgr.SequenceDelegate += new Cani.SequenceEvent(OnSequence);
		aniMgr.SceneSequenceDelegate += new Cani.SequenceEvent(OnSceneSequence);
		
		if(introAni != null) {
			RegSeqDelegate(introAni);
		}
		RegSeqDelegate(outroAni01);
		RegSeqDelegate(outroAni02);
		RegSeqDelegate(idleAnimations);
		RegSeqDelegate(retireAni);
		RegSeqDelegate(winAni);
		
		if(comboAnimations != null)
			RegSeqDelegate(comboAnimations);
		
		if(comboFailAnimation != null)
			RegSeqDelegate(comboFailAnimation);
		
		aniMgr.ComboDelegate += new Cani.PlayMotion(OnCombo);
		aniMgr.BPMChangeDelegate += new Cani.BPMChangeEvent(OnBpmChanged);
	}
	
	protected void Update() {
		if(!isPlaying) {
			// On the Buddahandsome background idle runs only in PLAYING; on other backgrounds it
			// also runs during DIALOGUE.
			if(mainMgr.gameState == GAME_STATE.PLAYING || (mainMgr.selectedStageInfo.background != BACKGROUND.Buddahandsome && mainMgr.gameState == GAME_STATE.DIALOGUE)) {
				
				// Random.Range(0, 5) gives 0 to 4; only a roll of 4 selects idle index 1.
				int idleIndex = idleRandomTable[Random.Range(0, idleRandomTable.Length)];
				
				// For example, if the last idle was 1 and the roll gives 1 again, idle 0 plays
				// instead.
				if(prevIDleIndex == 1 && idleIndex == 1)
					idleIndex = 0;
				
				PlayNewAnimation(idleAnimations[idleIndex]);
				
				prevIDleIndex = idleIndex;
			}
		}
	}
	
	protected void OnSequence(SEQUENCE seq) {
		// Cut scenes 1 and 4 share the first outro, and 2 and 3 share the second; other values are
		// ignored.
		switch(seq) {
		case SEQUENCE.INTRO:
			if(introAni != null) {
				PlayNewAnimation(introAni);
			}
			break;
		case SEQUENCE.CUT_SCENE1:
		case SEQUENCE.CUT_SCENE4:
			PlayNewAnimation(outroAni01);
			break;
		case SEQUENCE.CUT_SCENE2:
		case SEQUENCE.CUT_SCENE3:
			PlayNewAnimation(outroAni02);
			break;
		case SEQUENCE.RETIRE:
			PlayNewAnimation(retireAni);
			break;
		case SEQUENCE.CLEAR:
			PlayNewAnimation(winAni);
			break;
		}
	}
	
	protected void OnSceneSequence(SEQUENCE seq) {
		if(seq == SEQUENCE.BOSS_DIALOGUE) {
			// Boss dialogue sets idle clip 0 to rate 120 / originalBpm (1.0 with the default) and
			// stores 120 as BPM through the single-sequencer overload.
			ChangeAnimationSpeed(idleAnimations[0], 120f);
			
			PlayNewAnimation(idleAnimations[0]);
		}
	}
	
	protected void OnCombo(int combo) {
		// Combos of 20, 40, 60 and so on play the first combo clip and arm the combo-break clip.
		if(combo > 1 && combo % 20 == 0) {
			if(comboAnimations != null)
				PlayNewAnimation(comboAnimations[0]);
			
			wasComboStain = true;
		}
		
		// After a milestone, the next combo of 1 or less plays the break clip once; for example 25
		// then 0 plays it, but 15 then 0 with no milestone does not.
		if(wasComboStain && combo <= 1) {
			if(comboFailAnimation != null) {
				PlayNewAnimation(comboFailAnimation);
			}
			
			wasComboStain = false;
		}
	}
	
	protected void OnBpmChanged(float targetBPM) {
		// The array overload does not store the BPM, so it is recorded here.
		ChangeAnimationSpeed(idleAnimations, targetBPM);
		BPM = targetBPM;
	}
}
