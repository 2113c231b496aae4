/*
 * Scales this object whenever the game logic reports a judge timing change, always starting from
 * the scale it had at Start.
 */
using UnityEngine;

public class RHAimingPointObject : MonoBehaviour
{
	public GameObject aimingPointObj;
	public RH_GameLogic logicMgr;
	Vector3 scaleOrigin;
	
	// Use this for initialization
	void Start ()
	{
		if(!logicMgr)
		{
			logicMgr = GameObject.FindObjectOfType<RH_GameLogic>();
		}
		scaleOrigin = transform.localScale;
		logicMgr.JudgeTimingChangeEvent += logicMgr_JudgeTimingChangeEvent;
	}

	void logicMgr_JudgeTimingChangeEvent (float judgeItem , float judgeExtra)
	{
		// This multiplies the original scale, so changes never compound. With judgeItem 1.2 and
		// judgeExtra 1.5 the object is 1.8 times its starting size.
		transform.localScale = scaleOrigin*judgeItem*judgeExtra;
	}
}
