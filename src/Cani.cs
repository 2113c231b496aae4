/*
 * Sub-manager registered as the animation manager. It exposes event delegates for notes,
 * judgments, BPM changes, damage, items, combo and sequences, and passes beat data through from
 * the audio manager. Every delegate field starts bound to an empty static handler, so invoking one
 * before any listener is added with += does nothing instead of throwing.
 */
using UnityEngine;
using Melmemex.Managers;

public class Cani : RH_SubManager{
	public CAudio audioMgr;

	
	public delegate void PlayMotion(int pattern);
	public delegate void PlayJudgeMotion(int monsterPattern, JUDGE_TYPE judge);
	public delegate void BPMChangeEvent(float changedBPM);
	public delegate void DamageEvent();
	public delegate void SequenceEvent(SEQUENCE seq);
	public delegate void ItemEvenet(BOX_ITEM itemType);

	//게임 시작 하기 전 대사 진행용.
	
	public SequenceEvent InGameSequenceDelegate = new SequenceEvent(OnInGameSequence);
	public PlayMotion NoteDelegate = new PlayMotion(OnNote);
	public PlayMotion InputDelegate = new PlayMotion(OnInput);
	public PlayJudgeMotion JudgeDelegate = new PlayJudgeMotion(OnJudge);
	public BPMChangeEvent BPMChangeDelegate = new BPMChangeEvent(OnBpmChanged);
	public DamageEvent DamageDelegate = new DamageEvent(OnDamage);
	public SequenceEvent SequenceDelegate = new SequenceEvent(OnSequence);
	public PlayMotion ItemDelegate = new PlayMotion(OnItemNote);

	public ItemEvenet ItemPickDelegate = new ItemEvenet(OnItemPick);

	public SequenceEvent SceneChangeimmediately = new SequenceEvent(OnBackgroundSequence);

	public SequenceEvent SceneStateDelegate = new SequenceEvent(OnSceneStateSequence);

	public SequenceEvent CharacterSequenceDelegate = new SequenceEvent(OnCharacterSequence);
	public SequenceEvent SceneSequenceDelegate = new SequenceEvent(OnSceneSequence);

	public PlayMotion ComboDelegate = new PlayMotion(OnComboIncrease);

	public static bool debugMode = true;
	/// <summary>
	/// ManagerType is set before base.Awake() is called, so the value is already in place while the
	/// base class's Awake runs.
	/// </summary>
	protected override void Awake()
	{
		ManagerType = SUB_MANAGER_TYPE.AnimationManager;
		base.Awake();
	}

	
	private static void OnJudge(int monsterPattern, JUDGE_TYPE judge){
	}

	private static void OnNote(int pattern){
	}

	private static void OnInput(int pattern){
	}
	
	private static void OnBpmChanged(float changedBPM){
	}
	
	private static void OnDamage(){
	}
	
	private static void OnItemNote(int pattern)
	{
	}

	private static void OnSequence(SEQUENCE seq)
	{

	}

	private static void OnInGameSequence(SEQUENCE seq)
	{
	}


	private static void OnItemPick(BOX_ITEM itemType)
	{
	}

	private static void OnBackgroundSequence(SEQUENCE seq)
	{
		
	}

	private static void OnSceneStateSequence(SEQUENCE seq)
	{
		
	}

	private static void OnComboIncrease(int combo)
	{
	}

	private static void OnCharacterSequence(SEQUENCE seq)
	{
		
	}


	private static void OnSceneSequence(SEQUENCE seq)
	{
		
	}

	/// <summary>
	/// Forwards to CAudio.GetBeatInfo. The beat index is the played time divided by 60/BPM and
	/// truncated, and beatTime is the remainder. At 120 BPM and 1.3 s played, the beat is 2 and
	/// beatTime is about 0.3.
	/// </summary>
	public BeatInfo getBeatInfo()
	{
		return audioMgr.GetBeatInfo ();
	}

	public float GetBPM()
	{
		return audioMgr.BPM;
	}
}
