/*
 * Each time the object is enabled, shows its UISprite only when the scene state is TrackPlay and
 * hides it in every other state. Logs when no UISprite is attached.
 */
using UnityEngine;
using Melmemex;

public class RHUI_SetActiveDisableItemIcon : MonoBehaviour {
	
	UISprite disableItemIcon;

	void OnEnable ()
	{
		disableItemIcon = gameObject.GetComponent<UISprite>();
		
		if(disableItemIcon != null) {
			SetActiveDisableItemIcon();
		}
		else {
			Debug.Log("ERROR!! UISprite is NULL");
		}
	}
	
	void SetActiveDisableItemIcon()
	{
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.TrackPlay)
		{
			disableItemIcon.enabled = false;
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			disableItemIcon.enabled = true;
		}
	}
}
