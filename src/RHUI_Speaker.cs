/*
 * Each frame, feeds the game logic's HP into the animator's life parameter.
 */
using UnityEngine;

public class RHUI_Speaker : MonoBehaviour 
{
	public Animator	targetAnimator;
	public RH_GameLogic	logicMgr;
	
	// Update is called once per frame
	void Update () 
	{
			if(targetAnimator != null )
				targetAnimator.SetFloat( "life", logicMgr.HP );
	}
}
