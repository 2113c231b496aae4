/*
 * When the stage background is Buddahandsome, moves this sequence manager under the ManagerSpawn
 * object and drops its intro animation.
 */
using UnityEngine;

public class RH_BurnningHeart : RHUSequenceManager {
	
	bool isBuddaHandsome=false;

	void OnLevelWasLoaded() {
		
	}
	
	// Use this for initialization
	new void Start () {
		base.Start();
		if(mainMgr.selectedStageInfo.background == BACKGROUND.Buddahandsome) {
			Transform ManagerSpawnPoint = GameObject.FindGameObjectWithTag("ManagerSpawn").transform;
			transform.parent = ManagerSpawnPoint;
			introAni = null;
		}
	}
}
