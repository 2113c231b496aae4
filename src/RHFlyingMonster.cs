/*
 * Launches a pooled monster with a random flying animation each time Cani reports a PERFECT, GREAT
 * or GOOD judge. The monster returns to a pool of five once its animation stops. New pool objects
 * are parented here and given targetBossObj as their target when they have RHFlyingMonsterAttack.
 */
using UnityEngine;
using System.Collections;

public class RHFlyingMonster : MonoBehaviour
{
	public GameObject monsterObj;
	public AnimationClip[] flyingAnimations;
	public AudioClip[] flyingAudioclips;
	public RHChageOverlayColor targetBossObj;

	RHObjectPool<GameObject> monsterPool;
	Cani aniMgr;

	void Start ()
	{
		if(!aniMgr)
		{
			aniMgr = GameObject.FindWithTag("AnimationManager").GetComponent<Cani>();
		}
		aniMgr.JudgeDelegate += OnJudge;

		monsterPool = new RHObjectPool<GameObject>(5,()=>
		  {  
			GameObject newObj = Instantiate(monsterObj) as GameObject;
			if(targetBossObj && newObj.GetComponent<RHFlyingMonsterAttack>()!=null)
			{
				newObj.GetComponent<RHFlyingMonsterAttack>().targetObj = targetBossObj;
			}		
			newObj.transform.parent = transform;
			return newObj;
		}
		);
	}

	void OnJudge(int pattern ,JUDGE_TYPE judge)
	{
		// Coroutines cannot start on an inactive object, so judges are ignored while this object
		// is hidden.
		if(gameObject.activeInHierarchy)
		{
			switch(judge)
			{
			case JUDGE_TYPE.PERFECT:
			case JUDGE_TYPE.GREAT:
			case JUDGE_TYPE.GOOD:
				StartCoroutine(StartFly());
				break;
				
			}
		}
	}

	IEnumerator StartFly()
	{
		GameObject obj = monsterPool.pop();
		obj.animation.clip = flyingAnimations[Random.Range(0,flyingAnimations.Length)];
		obj.animation.Play();

		// Polls each frame, so the object goes back to the pool only after its clip has finished.
		while(obj.animation.isPlaying)
		{
			yield return null;
		}
		monsterPool.push(obj);
	}
}
