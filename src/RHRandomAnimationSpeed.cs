/*
 * On enable, gives the default clip a random speed between minSpeed and maxSpeed. With
 * updateEveryPlay set, an event at the end of the clip rolls a new speed on each pass.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class RHRandomAnimationSpeed : MonoBehaviour {

	public bool		updateEveryPlay;
	
	public float 	minSpeed = 0.5f;
	public float	maxSpeed = 1.0f;
	
	/// <summary>
	/// When this is false, OnEnable does nothing and the clip keeps its existing speed.
	/// </summary>
	public bool		enabledFirst = true;
	
	void OnEnable() {
		if(enabledFirst) {
			SetRandomSpeed();	
			
			if(updateEveryPlay) {
				AnimationEvent newEvent = new AnimationEvent();
				// The event sits at the clip's full length, so the new speed takes effect from the
				// next pass.
				newEvent.time = animation.clip.length;
				newEvent.functionName = "SetRandomSpeed";
				
				animation.clip.AddEvent(newEvent);	
			}
		}
	}
	
	private void SetRandomSpeed() {
		animation[animation.clip.name].speed = Random.Range(minSpeed, maxSpeed);
	}
}
