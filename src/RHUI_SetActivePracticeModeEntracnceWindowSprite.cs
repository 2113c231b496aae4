/*
 * Each time the object is enabled, hides its UISprite in the TrackPlay scene state and shows it in
 * every other state.
 */
using UnityEngine;

public class RHUI_SetActivePracticeModeEntracnceWindowSprite : MonoBehaviour
{
	private UISprite sprite;
	
	void OnEnable()
	{
		sprite = this.gameObject.GetComponent<UISprite>();
		
		if(sprite != null)
		{
			SetActiveSprite();
		}
	}
	
	void SetActiveSprite()
	{
		if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			sprite.enabled = false;
		}
		else
		{
			sprite.enabled = true;
		}
	}
}
