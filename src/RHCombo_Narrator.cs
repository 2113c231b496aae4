/*
 * Plays a random narrator clip through the audio pool on every 20th combo.
 */
using UnityEngine;

public class RHCombo_Narrator : MonoBehaviour
{
	public Cani aniMgr;
	public RH_GameLogic logicMgr;
	public AudioClip[] narratorAudio;
	public RHAudioSourcePool audioSourcePool;

	void Start ()
	{
		StoreManagers();
		aniMgr.ComboDelegate += OnCombo;
	}

	void DoComboAct()
	{
		if(narratorAudio.Length>0)
		{
			// Random.Range with ints excludes the upper bound, so every clip index can be chosen.
			audioSourcePool.PlayAudio(narratorAudio[Random.Range(0,narratorAudio.Length)],false);
		}
	}

	protected void OnCombo(int combo)
	{
		// Zero is excluded because 0 % 20 is also 0, so a reset combo stays silent.
		if(combo!=0)
		{
			if(combo % 20 == 0)
			{
				DoComboAct();
			}
		}
	}

	protected void StoreManagers()
	{
		if(!aniMgr)
		{
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}

		if(!logicMgr)
		{
			logicMgr = GameObject.Find("GameLogicManager").GetComponent<RH_GameLogic>();
		}
		if(!audioSourcePool)
		{
			audioSourcePool = GameObject.FindGameObjectWithTag("AudioSourcePool").GetComponent<RHAudioSourcePool>();
		}
	}
}
