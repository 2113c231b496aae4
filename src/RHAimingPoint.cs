/*
 * Drives an aiming-point animation in time with the music. Awake subscribes to the animation
 * manager's note and BPM events and to the game manager's state event. Update loops a beat clip
 * while playing, and each note triggers a delayed hit clip. A BPM change rescales both the clip
 * speeds and the note delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHAimingPoint : MonoBehaviour {
	public Cani aniMgr;
	public AnimationClip onNoteAni;
	public AnimationClip onNoteHalfAni;
	public AnimationClip beatAni;

	public AnimationClip onEnable;
	public AnimationClip onDisable; 

	public float originBPM = 120;
	public float currentBPM = 120;

	public float currentRate = 1;
	public float currentRateToTime = 0;

	private RHGameManager gameMgr;

	public bool isEnabled = true;
	public bool elaryEnabled = true;

	private void Awake() {
		if (!aniMgr) {
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}
		gameMgr = GameObject.Find("GameManager").GetComponent<RHGameManager>();
		aniMgr.NoteDelegate += OnNote;
		aniMgr.BPMChangeDelegate += OnBpmChanged;
		gameMgr.StateChangeDelegate += OnGameStateChange;
	}

	private void Update() {
		if(!this.animation.isPlaying && RHSMainManager.Instance.gameState == GAME_STATE.PLAYING) {
			this.animation.clip = beatAni;
			// Starts the beat clip at the current beat position, scaled by the tempo ratio, so a
			// restarted loop stays in phase with the music.
			this.animation[beatAni.name].time =  aniMgr.getBeatInfo().beatTime * RHAniUtil.BpmToRate(originBPM, currentBPM);
			this.animation.Play();
		}
	}

	void OnGameStateChange(GAME_STATE state) {
		switch(state) {
		case GAME_STATE.PLAYING:
			this.animation.Stop();
			this.animation.clip = onEnable;
			this.animation.Play();
			break;
		case GAME_STATE.SEQUENCE:
			this.animation.Stop();
			this.animation.clip = onDisable;
			this.animation.Play();
			break;
		}
	}

	void OnNote(int pattern) {
		if(isEnabled) {
			switch(pattern) {
			case 4:
			case 6:
			case 5:
			case 7:
				// Patterns 4 to 7 fire sooner. The delay scales with originBPM/targetBpm: at 120
				// and 150 that ratio is 0.8, giving 0.176 s here and 0.376 s below. Before any BPM
				// change the ratio is 0, so both delays are 0.
				StartCoroutine(PlayAniAfter(currentRateToTime * 0.22f));
				break;
			default:
				StartCoroutine(PlayAniAfter(currentRateToTime * 0.47f));
				break;
			}
			this.animation.Play();
		}
	}

	void OnBpmChanged(float targetBpm) {
		currentBPM = targetBpm;
		currentRateToTime = originBPM / targetBpm;
		currentRate = RHAniUtil.BpmToRate(originBPM, targetBpm);
		foreach(AnimationState ani in animation) {
			ani.speed = currentRate;
		}
	}

	IEnumerator PlayAniAfter(float delay) {
		yield return new WaitForSeconds(delay);
		if(RHSMainManager.Instance.gameState != GAME_STATE.SEQUENCE) {
			this.animation.Stop();
			this.animation.clip = onNoteAni;
			this.animation.Play();
		}
	}
}
