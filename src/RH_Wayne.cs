/*
 * Player character that, on SexyAnn, Buddahandsome or RockSprit backgrounds, again puts itself
 * under PlayerSpawn and clears the first sequence animation after the base start.
 */
using UnityEngine;

public class RH_Wayne : RHUSequencerPlayer {
	
	bool isBuddaHandsome = false;

	// Use this for initialization
	new void Start () {
		base.Start();
		switch (mainMgr.selectedStageInfo.background)
		{
		    case BACKGROUND.SexyAnn :
		    case BACKGROUND.Buddahandsome :
				case BACKGROUND.RockSprit :
		    {
				   	
		        Transform PlayerSpawnPoint = GameObject.FindGameObjectWithTag("PlayerSpawn").transform;
		        transform.parent = PlayerSpawnPoint;
		        sequenceAni[0] = null;
		        break;
		    }
		}
	}
}
