/*
 * Each time the object is enabled, turns its BoxCollider on outside TrackPlay and off during
 * TrackPlay. Without the collider, NGUI cannot deliver clicks to the button.
 */
using UnityEngine;
using Melmemex;

public class RHUI_SetActiveItemButtonCollider : MonoBehaviour {
	
	BoxCollider boxCollider;

	void OnEnable ()
	{
		boxCollider = gameObject.GetComponent<BoxCollider>();
		
		if(boxCollider != null) {
			SetActiveBoxCollider();
		}
		else {
			Debug.Log("ERROR!!! BoxCollider is NULL");
		}
	}
	
	void SetActiveBoxCollider()
	{
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.TrackPlay)
		{
			boxCollider.enabled = true;
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			boxCollider.enabled = false;
		}
	}
}
