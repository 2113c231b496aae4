/*
 * Plays a coin-drop sound and coin animations for a given COIN_QUANTITY. Each case sets the clip
 * and activates its objects before the shared Play call. A value outside the three cases replays
 * whatever clip was set before.
 */
using UnityEngine;

public class RHCoinDrop : MonoBehaviour {
	public AudioClip minCoinDropAudio;
	public AudioClip normalCoinDropAudio;
	public AudioClip maxCoinDropAudio;

	public GameObject minCoinAniObj;
	public GameObject normalCoinAniObj1;
	public GameObject normalCoinAniObj2;

	public void OnCoinDrop(COIN_QUANTITY quantity) {
		switch(quantity) {
		case COIN_QUANTITY.MIN:
			this.audio.clip = minCoinDropAudio;
			minCoinAniObj.SetActive(true);
			minCoinAniObj.animation.Play();
			break;
		case COIN_QUANTITY.NORMAL:
			this.audio.clip = normalCoinDropAudio;
			normalCoinAniObj1.SetActive(true);
			normalCoinAniObj2.SetActive(true);
			normalCoinAniObj1.animation.Play();
			normalCoinAniObj2.animation.Play();
			break;
		case COIN_QUANTITY.MAX:
			this.audio.clip = maxCoinDropAudio;
			minCoinAniObj.SetActive(true);
			minCoinAniObj.animation.Play();
			break;
		}
		this.audio.Play();
	}
}
