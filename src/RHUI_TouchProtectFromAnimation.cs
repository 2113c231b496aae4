/*
 * Keeps a touch-blocking object active while the listed animations play: enabling this component
 * shows targetObj, then a coroutine waits for each animation to stop before hiding it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHUI_TouchProtectFromAnimation : MonoBehaviour
{
	public List<Animation> animationList;
	public GameObject targetObj;
	
	void OnEnable()
	{
		if(targetObj != null )
		{
			targetObj.SetActive(true);
		}
		StartCoroutine("AnimationCheck");
	}

	IEnumerator AnimationCheck()
	{
		if(animationList.Count > 0)
		{
			foreach(Animation anim in animationList)
			{
				// Animations are awaited one after another, so the blocker stays up until the last
				// still-playing one ends.
				while(anim.isPlaying)
				{
					yield return null;
				}
			}
		}
		if(targetObj != null)
		{
			targetObj.SetActive(false);
		}
	}
}
