/*
 * Chains the object's animation clips at random. Start adds an event at the end of every clip that
 * calls SetRandomClip, which plays a clip picked from all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHRandomAniSelector : MonoBehaviour {

	private List<string> animationNameList = new List<string>();
	
	void Start() {
		AnimationEvent newEvent = new AnimationEvent();
		newEvent.functionName = "SetRandomClip";
		
		foreach(AnimationState state in animation) {
			animationNameList.Add(state.name);
			
			// One event object is reused, and its time is set to each clip's own length just
			// before it is added.
			newEvent.time = state.length;
			state.clip.AddEvent(newEvent);
		}
	}
	
	public void SetRandomClip() {
		// The integer Random.Range excludes its upper bound, so with three clips the index is 0, 1
		// or 2.
		animation.Play(animationNameList[Random.Range(0, animationNameList.Count)]); 
	}
}
