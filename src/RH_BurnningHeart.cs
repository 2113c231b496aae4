using UnityEngine;

public class RH_BurnningHeart : RHUSequenceManager {
	
	bool isBuddaHandsome=false;

	void OnLevelWasLoaded() {
		
	}
	
	// Use this for initialization
	new void Start () {
		base.Start();
		if(mainMgr.selectedStageInfo.background == BACKGROUND.Buddahandsome) {
			Transform ManagerPointPoint = GameObject.FindGameObjectWithTag("ManagerSpawn").transform;
			transform.parent = ManagerPointPoint;
			introAni = null;
		}
	}
}
