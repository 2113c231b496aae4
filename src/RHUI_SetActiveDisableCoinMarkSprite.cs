/*
 * Each time the object is enabled, shows its UISprite only when the scene state is RandomPlay and
 * hides it in every other state. Logs when no UISprite is attached.
 */
using UnityEngine;
using Melmemex;

public class RHUI_SetActiveDisableCoinMarkSprite : MonoBehaviour {
	
	UISprite coinMark;

	void OnEnable () {
		coinMark = gameObject.GetComponent<UISprite>();
		
		if(coinMark != null) {
			SetActiveDisableCoinMarkSprite();
		}
		else {
			Debug.Log("ERROR!!! UISprite is NULL");
		}
		
	}
	
	void SetActiveDisableCoinMarkSprite()
	{
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.RandomPlay)
		{
			coinMark.enabled = false;
		}
		else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
		{
			coinMark.enabled = true;
		}
	}
}
