/*
 * Each time the object is enabled, waits for its running animation to finish and then plays the
 * clip named Credit_ani. Disabling the object stops the wait.
 */
using UnityEngine;
using System.Collections;

public class RHUI_CreditAnimationControl : MonoBehaviour
{
	void OnEnable()
	{
		this.StartCoroutine("AnimationWait");
	}
	
	void OnDisable()
	{
		this.StopCoroutine("AnimationWait");
	}
	
	IEnumerator AnimationWait()
	{
		while(this.gameObject.animation.isPlaying == true)
		{
			yield return null;
		}
	
		foreach(AnimationState state in this.gameObject.animation)
		{
			if(state.clip.name == "Credit_ani" )
			{
				this.gameObject.animation.clip = state.clip;
				this.gameObject.animation.Play();
			}
		}
	}
}
