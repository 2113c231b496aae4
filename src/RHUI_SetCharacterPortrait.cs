/*
 * On enable, shows this UISprite only when its channel field equals the current scene's character.
 * That is the Episode channel, or the practice or ranking selection. Other scene states leave the
 * sprite as it was.
 */
using UnityEngine;

public class RHUI_SetCharacterPortrait : MonoBehaviour 
{
	private UISprite		portrait;
	public USER_SELCTED_CHARCTER	channel;
	
	void OnEnable()
	{
		portrait = this.gameObject.GetComponent<UISprite>();
		
		if(portrait != null)
		{
			if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.Episode)
			{
				SetActivePortrait(RHUI_ChannelInfo.CurrentChannel);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
			{
				SetActivePortrait(RHUI_PracticeCharacterSelectInfo.CurCharacter);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
			{
				SetActivePortrait(RHUI_RankingCharacterSelectInfo.CurCharacter);
			}
		}
		else
		{
			Debug.Log("Error!!!! MeshRenderer is NULL!!!!!");
		}	
	}
	
	void SetActivePortrait(USER_SELCTED_CHARCTER curChannel)
	{
		if(channel == curChannel)
		{
			portrait.enabled = true;
		}
		else
		{
			portrait.enabled = false;
		}
	}
}
