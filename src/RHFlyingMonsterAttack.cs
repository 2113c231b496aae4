/*
 * Forwards ChangeColor to the assigned overlay colour component.
 */
using UnityEngine;

public class RHFlyingMonsterAttack : MonoBehaviour {

	public RHChageOverlayColor		targetObj;
	
	public void ChangeColor() {
		targetObj.ChangeColor();
	}
}
