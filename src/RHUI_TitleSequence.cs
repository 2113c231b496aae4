/*
 * Plays the clip at clipIndex on the Animation component, ignoring indexes at or past the array
 * length and null slots.
 */
using UnityEngine;

public class RHUI_TitleSequence : MonoBehaviour
{
	public AnimationClip[] animClips;

	public void PlayAnimClip(int clipIndex)
	{
		if(animClips.Length > clipIndex
		   && animClips[clipIndex] != null
		   )
		{
			animation.clip = animClips[clipIndex];
			animation.Play();
		}
	}
}
