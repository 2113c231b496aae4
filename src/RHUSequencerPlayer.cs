/*
 * Drives a player character's sequencer animations from the animation manager's callbacks. Start
 * calls the base Start and may reparent the object under the PlayerSpawn object, depending on the
 * stage background. It then registers handlers for input, damage, sequence, scene and BPM events.
 * Update starts the idle animation once gameplay, or dialogue on most backgrounds, begins. Damage
 * briefly lightens the material and a coroutine returns it to black.
 */
using UnityEngine;
using System.Collections;

public class RHUSequencerPlayer : RHUSequencerObject
{
    public USSequencer idleAni;
    public USSequencer damageAni;
    public USSequencer inputAni;
    /// <summary>
    /// Indexed by the integer value of SEQUENCE in OnSequence, so every SEQUENCE value passed there
    /// must be below 9.
    /// </summary>
    public USSequencer[] sequenceAni = new USSequencer[9];                      // 각 sequence에 대한 Ani 목록 

    public bool changeIdleBpm;
    public bool changeDamageBpm;
    public bool changeInputBpm;
    
    public Material material;
    protected RHSMainManager mainMgr = RHSMainManager.Instance;
    
    // 캐릭터 플레이어 생성
    protected new void Start ()
    {
        base.Start();
        switch (mainMgr.selectedStageInfo.background)
        {

            case BACKGROUND.Buddahandsome:
                {
                    // Needs an object tagged PlayerSpawn in the scene; otherwise reading
                    // .transform on the null result throws.
                    Transform PlayerSpawnPoint = GameObject.FindGameObjectWithTag("PlayerSpawn").transform;
                    transform.parent = PlayerSpawnPoint;
                    sequenceAni[0] = null;
                    break;
                }
            case BACKGROUND.SexyAnn :
            case BACKGROUND.RockSprit :
            case BACKGROUND.zdragon :
                {
                    Transform PlayerSpawnPoint = GameObject.FindGameObjectWithTag("PlayerSpawn").transform;
                    transform.parent = PlayerSpawnPoint;
                    sequenceAni[0] = null;
                    break;
                }
            case BACKGROUND.MiniAnn:
                {
                    Transform PlayerSpawnPoint = GameObject.FindGameObjectWithTag("PlayerSpawn").transform;
                    transform.parent = PlayerSpawnPoint;
                    sequenceAni[0] = null;
                    // Only on MiniAnn does Start play the idle animation itself, before Update
                    // would.
                    PlayNewAnimation(idleAni);
                    break;
                }
        }
        RegisterDelegate();
        material.color = new Color(0,0,0,1);
    }

    // Sequence 딜리게이트 등록
    protected void RegisterDelegate()
    {
        if (damageAni)
        {
            RegSeqDelegate(damageAni);
            aniMgr.DamageDelegate += OnDamage;
        }

        if (inputAni)
        {
            RegSeqDelegate(inputAni);
            aniMgr.InputDelegate += OnInput;
        }

        // OnSequence is subscribed to both CharacterSequenceDelegate and SequenceDelegate, so both
        // kinds of sequence request reach sequenceAni.
        if (IsGotAnimation(sequenceAni))
        {
            RegSeqDelegate(sequenceAni);
            aniMgr.CharacterSequenceDelegate += OnSequence;
            aniMgr.SequenceDelegate += OnSequence;
            aniMgr.SceneSequenceDelegate += OnSceneSequence;
        }

        // Subscribed even when no animation is assigned, so BPM is always kept up to date.
        aniMgr.BPMChangeDelegate += OnBpmChanged;
    }
    
    ///////////////////////////// Delegate ///////////////////////////////

    // Input 시 애니메이션 재생
    protected void OnInput(int pattern)
    {
        if (inputAni)
        {
            // Only pattern 0 plays the input animation; other patterns are ignored.
            if (pattern == 0)
                PlayNewAnimation(inputAni);
        }
    }

    // Damege 시 애니메이션 재생
    protected void OnDamage()
    {
        if (damageAni)
            PlayNewAnimation(damageAni);
        
        // Each hit starts its own reset coroutine. With two hits 0.05 seconds apart, the first
        // coroutine turns the material black while the second flash is still meant to show.
        material.color = new Color(0.8f, 0.8f, 0.8f, 1);
        StartCoroutine(ResetMaterial(0.1f));
    }

    // Sequence 요청 시 해당 애니메이션 재생
    protected void OnSequence(SEQUENCE seq)
    {
        int seqNum = (int)seq;

        if (sequenceAni[seqNum])
            PlayNewAnimation(sequenceAni[seqNum]);
    }
    
    protected void OnSceneSequence(SEQUENCE seq)
    {
        if (seq == SEQUENCE.BOSS_DIALOGUE)
        {
            // For boss dialogue the idle animation is set to a fixed 120 BPM before it plays.
            ChangeAnimationSpeed(idleAni, 120);
            PlayNewAnimation(idleAni);
        }
    }
    
    protected void OnBpmChanged(float targetBPM)
    {
        if (changeIdleBpm && idleAni)  ChangeAnimationSpeed(idleAni, targetBPM);
        if (changeInputBpm && inputAni) ChangeAnimationSpeed(inputAni, targetBPM);
        if (changeDamageBpm && damageAni) ChangeAnimationSpeed(damageAni, targetBPM);
        
        // The new BPM is stored even when none of the change flags is set.
        BPM = targetBPM;        
    }

    private IEnumerator ResetMaterial(float delay)
    {
        yield return new WaitForSeconds(delay);
        material.color = new Color(0, 0, 0, 1);
    }

    protected void Update()
    {
        if (!isPlaying)
        {
            // On the Buddahandsome background, dialogue alone does not start the idle animation;
            // only the PLAYING state does.
            if (mainMgr.gameState == GAME_STATE.PLAYING ||
               ( mainMgr.selectedStageInfo.background != BACKGROUND.Buddahandsome && mainMgr.gameState == GAME_STATE.DIALOGUE))
            {
                PlayNewAnimation(idleAni);
                // Setting isPlaying keeps the idle animation from being restarted every frame.
                isPlaying = true;
            }
        }
    }
}
