/*
 * Plays a character's voice and sound clips through the shared RHAudioSourcePool. Judge, item and
 * damage sounds come from Cani delegates subscribed in Start. Scene, stage, fever and dialogue
 * sounds are played by public methods called from outside. Clips passed with isSFX false play at
 * volume 1 instead of the SFX volume.
 */
using UnityEngine;

public class RHCharacterSequence : MonoBehaviour
{
	public AudioClip introMR;
	public AudioClip sceneChangeAudioClip;
	public AudioClip retireAudioClip;
	public AudioClip clearAudioClip;
	public AudioClip itemAudioClip;
	public AudioClip swingAudioClip;
	public AudioClip perpectAudioClip;
	public AudioClip greatAudioClip;
	public AudioClip badAudioClip;
	public AudioClip damageAudioClip;
	public AudioClip feverAudioClip;
	public AudioClip scriptAudioClip;
	public AudioClip bossScriptAudioClip;
	public AudioClip introSFX;

	public RHAudioSourcePool audioSourcePool;
	public Cani aniMgr;

	void Start()
	{
		// Reparents this object under GameManager before the manager lookups below.
		transform.parent = GameObject.Find("GameManager").transform;

		if(!aniMgr)
		{
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}

		if(!audioSourcePool)
		{
			audioSourcePool = GameObject.FindGameObjectWithTag("AudioSourcePool").GetComponent<RHAudioSourcePool>();
		}

		aniMgr.ItemPickDelegate += OnItem;
		aniMgr.JudgeDelegate += OnJudge;
		aniMgr.DamageDelegate += OnDamage;
	}

	void OnItem(BOX_ITEM item)
	{
		switch(item)
		{

		// Only these three item kinds make a sound; other items are silent.
		case BOX_ITEM.LIFE_INCREASE:
		case BOX_ITEM.FEVER_INCREASE:
		case BOX_ITEM.JUDGE_INCREASE:
			audioSourcePool.PlayAudio(itemAudioClip,false);
			break;
		}
	}

	void OnJudge(int notUse, JUDGE_TYPE judge)
	{
		switch(judge)
		{
		case JUDGE_TYPE.PERFECT:
			audioSourcePool.PlayAudio(perpectAudioClip,false);
			break;
		// GREAT and GOOD share one clip, and MISS plays the swing clip.
		case JUDGE_TYPE.GREAT:
		case JUDGE_TYPE.GOOD:
			audioSourcePool.PlayAudio(greatAudioClip,false);
			break;
		case JUDGE_TYPE.BAD:
			audioSourcePool.PlayAudio(badAudioClip,false);
			break;
		case JUDGE_TYPE.MISS:
			audioSourcePool.PlayAudio(swingAudioClip,false);
			break;
		}
	}

	void OnDamage()
	{
		audioSourcePool.PlayAudio(damageAudioClip,false);
	}

	public void OnCharacterIntro()
	{
		audioSourcePool.PlayAudio(introMR,false,false);
	}

	public void OnSceneChange()
	{
		audioSourcePool.PlayAudio(sceneChangeAudioClip,false,false);
		// A scene change also plays the intro effect 0.7 seconds later.
		OnCharacterIntroSFX();
	}

	public void OnSceneChangeEnd()
	{
		audioSourcePool.StopAudio(sceneChangeAudioClip,false,1);

	}
	
	public void OnStageClear()
	{
		audioSourcePool.PlayAudio(clearAudioClip,false,false);
	}	

	public void OnRetire()
	{
		audioSourcePool.PlayAudio(retireAudioClip,false,false);
	}	

	public void OnFever()
	{
		audioSourcePool.PlayAudio(feverAudioClip,false,true);
	}	

	public void OnFeverEnd()
	{


		audioSourcePool.StopAudio(feverAudioClip,false,1);
	}

	public void OnDialogue()
	{

		// The boss choice reads only the first song of the selected stage. OnDialogueEnd reads the
		// same flag, so it stops the clip that was looped here.
		if(RHSMainManager.Instance.selectedStageInfo.songInfo[0].bossStage)
		{
			audioSourcePool.PlayAudio(bossScriptAudioClip,true,false);
		}
		else
		{
			audioSourcePool.PlayAudio(scriptAudioClip,true,false);
		}
	}

	public void OnDialogueEnd()
	{
		if(RHSMainManager.Instance.selectedStageInfo.songInfo[0].bossStage)
		{
			// Fades at a rate of 2 volume per second before stopping.
			audioSourcePool.StopAudio(bossScriptAudioClip,true,2);
		}
		else
		{
			audioSourcePool.StopAudio(scriptAudioClip,true,2);

		}
	}

	public void OnCharacterIntroSFX()
	{
		audioSourcePool.PlayAudioAfter(introSFX,.7f,false,false);
	}
}
