/*
 * Subscribes to the animation manager's sequence event on Start; its handler DoSequenceAct has an
 * empty body.
 */
using UnityEngine;

public class RHSequenceRceiverObject : MonoBehaviour {
	public Cani 			aniMgr;
	
	void Start () {
		if(!aniMgr) {
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}
		
		aniMgr.SequenceDelegate += new Cani.SequenceEvent(DoSequenceAct);
	}
	
	protected void DoSequenceAct(SEQUENCE sequence) {
	}
}
