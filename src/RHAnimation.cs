/*
 * Holds three animation components. RHAnimPoolObjOneAniType plays its note or hit clip on request
 * and rescales every animation state's speed when the BPM changes. RHAnimPoolingManager
 * instantiates pollingObjectsCount copies of a prefab at Awake and keeps each copy's
 * RHAnimPoolObjOneAniType script. RHAnimationJudge extends RHAnimationObject and plays the judge
 * animation object that matches each judge result reported by Cani.
 */
using UnityEngine;
public class RHAnimPoolObjOneAniType : MonoBehaviour, RHAniPoolObjectInterface
{
	public AnimationClip noteAnimation;
	public AnimationClip hitAnimation;

	public float originBPM;
	public float currentBPM;
	// Use this for initialization
	void Awake ()
	{
		// Keeps the component from playing a clip on its own, so clips play only through OnNote
		// and OnHit.
		animation.playAutomatically = false;		
	}
	
	public void Init(float bpm,float BPMOrigin)
	{
		currentBPM = bpm;
		originBPM = BPMOrigin;
	}

	public void OnNote(int noteNum)
	{
		if(noteAnimation)
		{
			animation.clip = noteAnimation;
			animation.Play();
		}
	}

	public void OnHit(JUDGE_TYPE judge, int inputIndexNum)
	{
		if(hitAnimation)
		{
			animation.clip = hitAnimation;
			animation.Play();
		}
	}

	public void OnBPMChange(float bpm)
	{
		currentBPM = bpm;
		ChageAnimBPM(currentBPM);
	}
	
	void ChageAnimBPM(float targetBPM)
	{
		// Applies the same rate from RHAniUtil.BpmToRate to every state, so Init must set
		// originBPM before the first BPM change.
		foreach(AnimationState clip in animation)
		{
			clip.speed = RHAniUtil.BpmToRate(originBPM,targetBPM);
			Debug.Log(clip.name +" Changed it's bpm to " + targetBPM.ToString());
		}
	}
}

public class RHAnimPoolingManager : MonoBehaviour
{
	struct PooledObjsElement
	{
		public GameObject obj;
		public RHAniPoolObjectInterface script;
	}
	public int pollingObjectsCount = 5;
	public GameObject targetObj;
	public Cani aniMgr;

	PooledObjsElement[] pooledObjs;
	int ableObjPointer;
	int availableObjCount;

	// Use this for initialization
	void Awake ()
	{
		if(!targetObj)
		{
			Debug.Log("There is no GameObj to Initiate pooling");
			return;
		}
		
		pooledObjs = new PooledObjsElement[pollingObjectsCount];
		
		// All copies are created up front. The script slot is null for any copy whose prefab lacks
		// RHAnimPoolObjOneAniType.
		for(int i = 0; i<pollingObjectsCount;i++)
		{
			pooledObjs[i].obj = ((GameObject)GameObject.Instantiate(targetObj));
			pooledObjs[i].script = pooledObjs[i].obj.GetComponent<RHAnimPoolObjOneAniType>();
		}
		
	}
	
	void Start ()
	{
	}

	void OnNote(int note)
	{

	}

	void OnHit()
	{

	}
}

public class RHAnimationJudge : RHAnimationObject
{
	public GameObject[] judgeAniObjs;

	// Use this for initialization
	void Start ()
	{
		base.Start();
		aniMgr.JudgeDelegate += OnJudgeAni;
	}

	void OnJudgeAni(int monPattern, JUDGE_TYPE judge)
	{
		// The judge enum's numeric value is the index into judgeAniObjs. Values past the array
		// end, and empty slots, are ignored.
		int judgeNum = (int)judge;
		if(judgeAniObjs.Length > judgeNum)
		{
			if(judgeAniObjs[judgeNum])
			{
				judgeAniObjs[judgeNum].SetActive(true);
				// Stopping first restarts the clip from its beginning when the same judge repeats
				// before the clip ends.
				judgeAniObjs[judgeNum].animation.Stop();
				judgeAniObjs[judgeNum].animation.Play();
			}
		}
	}
}
