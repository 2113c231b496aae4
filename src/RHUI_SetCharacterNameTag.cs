/*
 * On enable, turns this mesh on only when its channel field equals the current scene's character.
 * That is the Episode channel, or the practice or ranking selection. In other scene states the
 * renderer keeps its previous enabled state.
 */
using UnityEngine;

public class RHUI_SetCharacterNameTag : MonoBehaviour 
{
	private MeshRenderer	meshRenderer;
	public USER_SELCTED_CHARCTER	channel;
	
	void OnEnable()
	{
		meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
		
		if(meshRenderer != null)
		{
			if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.Episode)
			{
				SetActiveNameTag(RHUI_ChannelInfo.CurrentChannel);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
			{
				SetActiveNameTag(RHUI_PracticeCharacterSelectInfo.CurCharacter);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
			{
				SetActiveNameTag(RHUI_RankingCharacterSelectInfo.CurCharacter);
			}
		}
		else
		{
			Debug.Log("Error!!!! MeshRenderer is NULL!!!!!");
		}	
	}
	
	void SetActiveNameTag(USER_SELCTED_CHARCTER curChannel)
	{
		if(channel == curChannel)
		{
			meshRenderer.enabled = true;
		}
		else
		{
			meshRenderer.enabled = false;
		}
	}
}
