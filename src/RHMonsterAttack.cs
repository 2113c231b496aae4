/*
 * Finds the GameManager object on Start and forwards Attack calls to its OnAttack.
 */
using UnityEngine;

public class RHMonsterAttack : MonoBehaviour {
	
	private RHGameManager				gameMgr;
	
	void Start() {
		if(!gameMgr) {
			gameMgr = GameObject.Find("GameManager").GetComponent<RHGameManager>();
		}
	}
	
	public void Attack() {
		gameMgr.OnAttack();
	}
}
