using UnityEngine;

public class RHUI_TitleSequence : MonoBehaviour
{
	public AnimationClip[] animClips;

	public void PlayAnimClip(int num)
	{
		if(animClips.Length > num
		   && animClips[num] != null
		   )
		{
			animation.clip = animClips[num];
			animation.Play();
		}
	}
}
