/*
 * Each time the object is enabled, moves the default clip's playhead to a fixed time or to a
 * random point within the clip, and can then start playback.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class RHRandomAniStartFrame : MonoBehaviour {

	public bool			playAwake;
	public bool			isCustomFrameLocation;
	public float			customFrameLocation;
	
	void OnEnable() {
		if(isCustomFrameLocation) {
			animation[animation.clip.name].time = customFrameLocation;	
		}
		else {
			// The float Random.Range includes both ends, so a 2-second clip starts anywhere from 0
			// to 2 seconds.
			animation[animation.clip.name].time = Random.Range(0f, animation.clip.length);	
		}
		
		if(playAwake) {
			animation.Play();	
		}
	}
}
