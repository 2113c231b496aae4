/*
 * Plays one clip for each SEQUENCE value that aniMgr raises through SequenceDelegate. The enum's
 * integer value indexes seqAnimations.
 */
using UnityEngine;

public class RHAnimationScene : RHAnimationObject {
	public AnimationClip[]		seqAnimations;
	
	// Use this for initialization
	protected void				Start () {
		base.Start();
		
		RegDelegate();
	}
	
	void						RegDelegate()
	{
		aniMgr.SequenceDelegate			+= OnSequence;
	}
	
	void						OnSequence(SEQUENCE seq)
	{
		int	 seqNum				= (int)seq;
		
		// Skips values past the array end and empty slots. For example, with three clips, SEQUENCE
		// value 3 plays nothing.
		if((seqAnimations.Length > seqNum) &&
			seqAnimations[seqNum])
		{
			animation.Stop();
			
			animation.Play(seqAnimations[seqNum].name);
		}
	}
}
