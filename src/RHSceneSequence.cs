/*
 * Scene-level presentation hooks for intro, retire, fever and stage clear. Each hook plays audio
 * through the shared audio source pool and/or activates and animates a sequence object. Stage
 * clear plays music and narration together, shows the clear object, and uses a coroutine to hide
 * it again after a fixed delay. Fever starts its audio and fever end stops the same clip. The
 * scene-change hooks and Update have empty bodies.
 */
using UnityEngine;
using System.Collections;


public class RHSceneSequence : MonoBehaviour {
	public AudioClip			retireAudio;
	public AudioClip			stageClearAudio;
	public AudioClip			feverAudio;
	public AudioClip 			stageClearNarrator;
	
	public GameObject			clearSeqObject;
	public GameObject			retireSeqObject;
	public GameObject			readyGoObj;
	public GameObject			feverObj;
	public USSequencer		feverSeq;
	public GameObject			feverEndObj;
	
	private bool					isPause;
	private bool					wasPlaying;
	
	public RHAudioSourcePool		audioSourcePool;
		
	public void Update() {
	}
	
	public void OnIntro() {
		// The object is activated before its animation is played, because Unity's Animation cannot
		// play on an inactive object.
		readyGoObj.SetActive(true);
		readyGoObj.animation.Play();
	}
	
	public void OnSceneChange() {
	}
	
	public void OnSceneChangeEnd() {
	}
	
	public void OnRetire() {
		Debug.Log("Retire!!!!!!!!!!!!!!!!!!!!!");
		audioSourcePool.PlayAudio(retireAudio, false, false);
		// As with the intro, the retire object must be active before its animation plays.
		retireSeqObject.SetActive(true);
		retireSeqObject.animation.Play();
	}
	
	public void OnFever() {
		audioSourcePool.PlayAudio(feverAudio, false, true);
	}
	
	public void OnFeverEnd() {
		audioSourcePool.StopAudio(feverAudio, false, 1f);
	}
	
	public void OnStageClear() {
		audioSourcePool.PlayAudio(stageClearAudio, false, false);
		audioSourcePool.PlayAudio(stageClearNarrator, false, false);
		
		clearSeqObject.SetActive(true);
		
		clearSeqObject.animation.Play();
		
		// The clear sequence object is hidden again 7 seconds after it appears.
		StartCoroutine(ChangeActiveAfter(clearSeqObject, false, 7f));
	}
	
	/// <summary>
	/// Sets an object's active state after a delay in seconds; it only works while this component's
	/// coroutines are still running.
	/// </summary>
	IEnumerator ChangeActiveAfter(GameObject obj, bool state, float delay) {
		yield return new WaitForSeconds(delay);
		
		obj.SetActive(state);
	}
}
