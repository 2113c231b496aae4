/*
 * Runs a stage from intro to result. Start waits for gameDataLoaded, then GameRoutine plays the
 * intro or the opening dialogue, loops through each scene, and ends with a clear sequence unless
 * Retire took over. Each scene resets three note pointers and starts coroutines that fire note and
 * item animations and advance the input pointer past unhit notes. Meanwhile FixedUpdate polls
 * RHInput and judges taps against that same pointer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Melmemex.Managers;

public class RHGameManager : RH_SubManager {
	public CAudio audioMgr = null;
	public CNote noteMgr = null;
	public Cani aniMgr = null;
	public RHInput inputMgr = null;
	public RH_GameLogic logicMgr = null;

	public GAME_STATE gameState = GAME_STATE.SEQUENCE;

	private int playNotePointer = 0;
	private int inputNotePointer = 0;
	private int itemNotePointer = 0;
	
	private int stageNum = 0;
	private JUDGE_TYPE currentJudge = JUDGE_TYPE.MISS;

	private bool preFever = false;
	public  float DuegongWaitSeconds = 2;
	public  bool  DuegongOption      = false;

	public bool noteFinished = false;
	public bool retire = false;
	//Dialog
	public RHUI_DialogueWindowManager dialogMgr;
	public bool dialogueFinished = false;


	private static class WAIT_SECONDS {
		public static float focusIn							= 2.75f;
		public static float sequenceIntro				= 1.25f;
		public static float sequenceEndingGap		= .5f;
		public static float sequenceChange			= .95f;
		public static float sequenceClear				= 5f;
		public static float goResult						= 5f;
	}

	/// <summary>
	/// Seeded with an empty static handler so ChangeGameState can invoke the delegate even when
	/// nothing has subscribed.
	/// </summary>
	public StateChangeEvent StateChangeDelegate = new StateChangeEvent(OnStateChange);

	// Use this for initialization
	protected override void Awake() {
		// Without all five managers, base.Awake and the ManagerType assignment are skipped.
		if (!audioMgr || !noteMgr || !aniMgr || !inputMgr || !logicMgr ) {
			return;
		}
		ManagerType = SUB_MANAGER_TYPE.GameManager;
		base.Awake();
	}

	private IEnumerator Start() {
		while (!MainMgr.gameDataLoaded) {
			yield return null;
		}

		StartCoroutine(GameRoutine(MainMgr.selectedStageInfo.startSceneNumber, MainMgr.selectedStageInfo.sceneCount));
	}

	private void Update() {
		// The retire flag makes this fire once and also stops GameRoutine's scene loop at the next
		// scene boundary.
		if (logicMgr.HP <= 0 && !retire) {
			Retire();
			retire = true;
		}

		if (gameState == GAME_STATE.PLAYING) {
			// Edge detection on isFever: fever and feverEnd are broadcast only on transitions, and
			// only while playing.
			if (!preFever && logicMgr.isFever) {
				preFever = true;
				BroadcastMessage(BROADCAST_MSG.fever);
			} else if (preFever && !logicMgr.isFever) {
				preFever = false;
				BroadcastMessage(BROADCAST_MSG.feverEnd);
			}
		}
	}

	private void FixedUpdate() {
		if(logicMgr.HP > 0 && gameState == GAME_STATE.PLAYING) {
			NOTE_TYPE[] inputType = inputMgr.GetInput();
			if(inputType[0] == NOTE_TYPE.TOUCH) {
				StartCoroutine(TestHit(audioMgr.GetMusicPlayedTime()));
			}
			if(inputType[1] == NOTE_TYPE.ITEM) {
				OnItemPicked();
			}
		}
	}

	public void OnAttack() {
		logicMgr.missCount++;
		// Uses the music pattern at inputNotePointer - 1, the last input note passed;
		// getMusicPattern returns 0 when that index is -1. The damage animation plays only when
		// damage was dealt outside fever.
		if(gameState == GAME_STATE.PLAYING && logicMgr.Damaged(stageNum, getMusicPattern(inputNotePointer - 1), false) > 0 && !logicMgr.isFever) {
		aniMgr.DamageDelegate();
		}
	}

	private void OnItemPicked() {
		// UpdateItemNotes increments the pointer after playing an item's animation, so - 1 selects
		// that item; pattern 0 marks a positive box.
		bool isPositive = noteMgr.itemNote[itemNotePointer - 1].pattern == 0;
		BOX_ITEM item = logicMgr.ItemClicked(isPositive);
		if(item != BOX_ITEM.Defulat) {
			aniMgr.ItemPickDelegate(item);
		}
	}

	private void ChangeGameState(GAME_STATE state) {
		gameState = state;
		MainMgr.ChangeGameState(state);
		StateChangeDelegate(state);
	}

	private int getMusicPattern(int inputNoteNum) {
		if(inputNoteNum >= 0 && noteMgr.musicNote.Length > inputNoteNum) {
			return noteMgr.musicNote[inputNoteNum].pattern;
		}
		return 0;
	}

	public float getMusicTime() {
		return audioMgr.GetMusicPlayedTime();
	}

	private void increaseInputNote() {
		inputNotePointer++;
	}
	public void PlayNoteAnimation(int pattern) {
		if(gameState == GAME_STATE.PLAYING) {
			aniMgr.NoteDelegate(pattern);
		}
	}

	public void PlayItemAnimation(int pattern) {
		if(gameState == GAME_STATE.PLAYING) {
			aniMgr.ItemDelegate(pattern);
		}
	}
	private void Retire() {
		if (gameState != GAME_STATE.SEQUENCE) {
			if (logicMgr.isFever) {
				logicMgr.isFever = false;
			}
			BroadcastMessage(BROADCAST_MSG.feverEnd);
			aniMgr.SequenceDelegate(SEQUENCE.RETIRE);
			ChangeGameState(GAME_STATE.SEQUENCE);
			// With a 4.2 s delay, the fade-out is broadcast at 3.2 s and results open at 4.2 s.
			StartCoroutine(StartResultAfter(4.2f));
			BroadcastMessage(BROADCAST_MSG.retire);
		}
	}
	
	/// <summary>
	/// Compares the distance to the current input note against the earlyTimes windows in PERFECT,
	/// GREAT, GOOD, BAD order, so the windows must grow in that order. With PERFECT 0.05 and GREAT
	/// 0.1, a diff of 0.07 gives GREAT. Past the last input note, or outside the BAD window, the
	/// result is MISS.
	/// </summary>
	JUDGE_TYPE UpdateCurrentJudge(float currentTime) {
		if (inputNotePointer < noteMgr.inputNote.Length) {
			float diff = Mathf.Abs(noteMgr.GetSyncedInputTime(inputNotePointer) - currentTime);

			if (diff <= logicMgr.earlyTimes[(int)JUDGE_TYPE.PERFECT]) {
				return JUDGE_TYPE.PERFECT;
			} else if (diff <= logicMgr.earlyTimes[(int)JUDGE_TYPE.GREAT]) {
				return JUDGE_TYPE.GREAT;
			} else if (diff <= logicMgr.earlyTimes[(int)JUDGE_TYPE.GOOD]) {
				return JUDGE_TYPE.GOOD;
			} else if (diff <= logicMgr.earlyTimes[(int)JUDGE_TYPE.BAD]) {
				return JUDGE_TYPE.BAD;
			}
		}
		return JUDGE_TYPE.MISS;
	}

	private IEnumerator TestHit(float inputTime) {
		JUDGE_TYPE judge = UpdateCurrentJudge(inputTime);
		// During fever any hit inside the BAD window counts as PERFECT, but misses stay misses.
		if(logicMgr.isFever && judge != JUDGE_TYPE.MISS) {
			judge = JUDGE_TYPE.PERFECT;
		}
		int hitNote = getMusicPattern(inputNotePointer);

		aniMgr.InputDelegate(0);
		aniMgr.JudgeDelegate(hitNote, judge);
		if(judge != JUDGE_TYPE.MISS) {
			// A hit advances the pointer synchronously, before the first yield. UpdateInputNotes
			// then sees the note as taken, and a second tap is judged against the next note.
			// HitJudge receives the already advanced index.
			increaseInputNote();
			yield return null;
		}
		yield return null;
		logicMgr.HitJudge(stageNum, hitNote, judge, inputNotePointer);
		yield return null;
	}
	
	protected IEnumerator UpdatePlayNotes() {
		
		if (noteMgr.musicNote.Length > 0) {	
			while (playNotePointer < noteMgr.musicNote.Length) {
				NoteElement noteElement = noteMgr.musicNote[playNotePointer];
				// Notes whose time has already passed are skipped without animation;
				// WaitForSeconds runs on scaled time.
				if (noteElement.hitTime > getMusicTime()) {
					yield return new WaitForSeconds(noteElement.hitTime - getMusicTime());
					PlayNoteAnimation(noteElement.pattern);
				}
				playNotePointer++; 

			}
		}
		// noteEnd is broadcast one second after the last music note, even when the list is empty.
		StartCoroutine(BroadCastAfter(BROADCAST_MSG.noteEnd, 1));
	}
	
	protected IEnumerator UpdateInputNotes() {
		noteFinished = false;

		if (noteMgr.inputNote.Length > 0) {
			while (inputNotePointer < noteMgr.inputNote.Length) {
				int lastNote = inputNotePointer;
				NoteElement noteElement = noteMgr.inputNote[inputNotePointer];
				noteElement.hitTime = noteMgr.GetSyncedInputTime(inputNotePointer);

				if (noteElement.hitTime > getMusicTime()) {
					// Waits until the note time plus the BAD window, the last moment a tap can
					// still be judged against this note.
					yield return new WaitForSeconds(noteElement.hitTime - getMusicTime() + logicMgr.earlyTimes[(int)JUDGE_TYPE.BAD]);
				}
				// If no hit advanced the pointer during the wait, the note is passed as missed so
				// judging moves to the next one.
				if(lastNote == inputNotePointer) {
					increaseInputNote();
				}
			}
			noteFinished = true;
		}
	}

	protected IEnumerator UpdateItemNotes() {
		if (noteMgr.itemNote.Length > 0) {	
			while (itemNotePointer < noteMgr.itemNote.Length) {
				NoteElement noteElement = noteMgr.itemNote[itemNotePointer];
				if (noteElement.hitTime > getMusicTime()) {
					yield return new WaitForSeconds(noteElement.hitTime - getMusicTime());
					PlayItemAnimation(noteElement.pattern);
				}
				itemNotePointer++; 
				
			}
		}
	}

	public IEnumerator StartResultAfter(float delay) {
		// The fade-out comes one second before the results call; with a delay of 1 it is broadcast
		// at once and results follow a second later.
		StartCoroutine(BroadCastAfter(BROADCAST_MSG.fadeOut, delay - 1));
		yield return new WaitForSeconds(delay);
		RHSMainManager.Instance.GoResult();
	}

	private IEnumerator BroadCastAfter(string message, float delay) {
		yield return new WaitForSeconds(delay);
		BroadcastMessage(message);
	}
	
	static void OnStateChange(GAME_STATE state) {
	}

	protected IEnumerator UpdateAutoPlay() {
		if (noteMgr.inputNote.Length > 0) {
			while (inputNotePointer < noteMgr.inputNote.Length) {
				NoteElement noteElement = noteMgr.inputNote[inputNotePointer];
				noteElement.hitTime = noteMgr.GetSyncedInputTime(inputNotePointer);
				
				if (noteElement.hitTime > getMusicTime()) {
					// Passing the note's exact time to TestHit makes the difference 0, which lands
					// in the PERFECT window. With HP at 0 the note is left for UpdateInputNotes to
					// pass.
					yield return new WaitForSeconds(noteElement.hitTime - getMusicTime());
				}
				if(logicMgr.HP > 0) {
					StartCoroutine(TestHit(noteElement.hitTime));
				}
				yield return null;
			}
		}
	}

	private IEnumerator StartDialogue(StageID stageID,int drawOrder)
	{
		dialogueFinished = false;
		dialogMgr.ActiveDialogueWindow(stageID.channel,stageID.episode,stageID.stage,drawOrder);
		// dialogueFinished is a public flag polled each frame; nothing in this class sets it true,
		// so the routine waits until another component does.
		while(dialogueFinished == false)
		{
			yield return null;
		}
	}

	private IEnumerator GameRoutine(int startSceneNum, int sceneCount) {
		while (!MainMgr.gameDataLoaded) {
			yield return null;
		}
		int sequenceNumber = startSceneNum;
		int currentSceneNum = 0;
		
		aniMgr.InGameSequenceDelegate(SEQUENCE.InGameUI_OUT);
		ChangeGameState(GAME_STATE.LOAD_COMPLETE);
		aniMgr.SceneChangeimmediately( (SEQUENCE)sequenceNumber - 1);

		if(MainMgr.selectedStageInfo.dialogueAtStart)
		{
			ChangeGameState(GAME_STATE.DIALOGUE);
			BroadcastMessage("OnFadeIN");
			BroadcastMessage("OnDialogue");
			if(!MainMgr.selectedStageInfo.songInfo[0].bossStage
			&& MainMgr.selectedStageInfo.songInfo[0].id != "0119")
			{
				BroadcastMessage("OnCharacterIntroSFX");
			}
			aniMgr.CharacterSequenceDelegate(SEQUENCE.INTRO);
			yield return new WaitForSeconds(WAIT_SECONDS.focusIn);

			yield return StartCoroutine(StartDialogue(MainMgr.selectedStageInfo.stageID,0));

			BroadcastMessage(BROADCAST_MSG.intro);
			BroadcastMessage("OnDialogueEnd");
			aniMgr.SceneSequenceDelegate(SEQUENCE.INTRO);
			BroadcastMessage("OnCharacterIntro");
			aniMgr.InGameSequenceDelegate(SEQUENCE.InGameUI_IN);
			yield return new WaitForSeconds(4f);
		}
		else
		{
			
			BroadcastMessage("OnFadeIN");
			BroadcastMessage("OnCharacterIntro");
			BroadcastMessage (BROADCAST_MSG.intro);
			yield return new WaitForSeconds(WAIT_SECONDS.focusIn);
			
			
			aniMgr.SequenceDelegate(SEQUENCE.INTRO);
			if(!MainMgr.selectedStageInfo.songInfo[0].bossStage)
			{
				BroadcastMessage("OnCharacterIntroSFX");
			}
			aniMgr.InGameSequenceDelegate(SEQUENCE.InGameUI_IN);
			yield return new WaitForSeconds(WAIT_SECONDS.sequenceIntro);
		}
		// retire is checked only between scenes, so a retire mid-scene still waits out the current
		// song. Because Retire sets the SEQUENCE state, the close-scene step below is then
		// skipped.
		while (currentSceneNum < sceneCount && !retire) {
			InitScene(currentSceneNum);
			aniMgr.SequenceDelegate(SEQUENCE.BOSS_INTRO);
			StartScene();

			if(DuegongOption)
			{
				yield return new WaitForSeconds(DuegongWaitSeconds);
			}
			else
			{
				// Scene length is the music length plus a half-second gap; DuegongOption replaces
				// this with a fixed wait.
				yield return new WaitForSeconds(audioMgr.getMusicLength() + WAIT_SECONDS.sequenceEndingGap);
			}
			
			
			// The last scene is not closed here, so the clear sequence below follows it directly.
			if (gameState == GAME_STATE.PLAYING && currentSceneNum != sceneCount - 1) {
				

				CloseScene(currentSceneNum, sequenceNumber);

				

				yield return new WaitForSeconds(WAIT_SECONDS.sequenceChange);
				BroadcastMessage(BROADCAST_MSG.sceneChangeEnd, currentSceneNum);
			}
			currentSceneNum++;
			sequenceNumber++;
			
			System.GC.Collect();
		}
		if (logicMgr.HP > 0) {
			aniMgr.InGameSequenceDelegate(SEQUENCE.InGameUI_OUT);
			aniMgr.SequenceDelegate(SEQUENCE.CLEAR);
			audioMgr.StopMR();
			BroadcastMessage(BROADCAST_MSG.stageClear);
			ChangeGameState(GAME_STATE.SEQUENCE);
			
			if(MainMgr.selectedStageInfo.dialogueAtEnd)
			{
				
				yield return new WaitForSeconds(WAIT_SECONDS.sequenceClear);
				aniMgr.SceneSequenceDelegate(SEQUENCE.BOSS_DIALOGUE);
				yield return new WaitForSeconds(3f);
				yield return StartCoroutine(StartDialogue(MainMgr.selectedStageInfo.stageID,1));
				StartCoroutine(StartResultAfter(1f));
			}
			else
			{
				StartCoroutine(StartResultAfter(WAIT_SECONDS.goResult));
			}
			
		}
	}
	
	/// <summary>
	/// Resets all three note pointers before loading the scene's music and notes. BPM is read from
	/// audioMgr after StoreMR and passed to the animations and the main manager's scene info before
	/// judge timing is recomputed.
	/// </summary>
	private void InitScene(int sceneNumber) {
		stageNum = sceneNumber;
		playNotePointer = 0;
		inputNotePointer = 0;
		itemNotePointer = 0;


		audioMgr.StoreMR(sceneNumber);
		noteMgr.StoreDocAsset(sceneNumber);
		aniMgr.BPMChangeDelegate (audioMgr.BPM);
		MainMgr.sceneInfo.sceneCount = sceneNumber;
		MainMgr.sceneInfo.songBPM = audioMgr.BPM;
		MainMgr.sceneInfo.bpmToTime = audioMgr.CurrentBpmToTime();
		logicMgr.OnSceneChanged();
		logicMgr.UpdateJudgeTiming();
	}

	private void StartScene() {
		// PLAYING is set before the note coroutines start, since PlayNoteAnimation,
		// PlayItemAnimation and FixedUpdate's input polling act only in that state.
		ChangeGameState(GAME_STATE.PLAYING);
		BroadcastMessage("SceneStarted");
		aniMgr.SceneStateDelegate(SEQUENCE.SceneStarted);
		StartCoroutine(UpdatePlayNotes());
		StartCoroutine(UpdateInputNotes());
		StartCoroutine(UpdateItemNotes());
		if(MainMgr.debug_AutoPlay) {
			StartCoroutine(UpdateAutoPlay());
		}
		
	}
	
	private void CloseScene(int sceneNumber, int sequenceNumber) {
		// The sequence number is cast straight to SEQUENCE, so scene numbers map onto SEQUENCE
		// values played by the animation manager.
		aniMgr.SequenceDelegate((SEQUENCE)sequenceNumber);
		ChangeGameState(GAME_STATE.SEQUENCE);
		audioMgr.StopMR();
		BroadcastMessage(BROADCAST_MSG.sceneChange);
	}
}
