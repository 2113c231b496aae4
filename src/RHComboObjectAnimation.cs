/*
 * Slides a combo object in when a combo above 1 begins and out when the combo drops back to 1 or
 * less. isShowing makes each clip play once per transition rather than on every combo event.
 */
using UnityEngine;

public class RHComboObjectAnimation : MonoBehaviour {
	public AnimationClip 		incommingAni;
	public AnimationClip 		outgoingAni;
	public RH_GameLogic 		logicMgr;
	public Cani						aniMgr;
	
	private bool						isShowing;
	
	private void Start() {
		if(logicMgr == null) {
			logicMgr = GameObject.Find("GameLogicManager").GetComponent<RH_GameLogic>();
		}
		
		if(aniMgr == null) {
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}
		
		aniMgr.ComboDelegate += new Cani.PlayMotion(OnCombo);
	}
	
	private void OnCombo(int combo) {
		if(combo > 1) {
			if(!isShowing) {
				animation.Play(incommingAni.name);
				isShowing = true;
			}
		}
		else {
			if(isShowing) {
				animation.Play(outgoingAni.name);
				isShowing = false;
			}
		}
	}
}
