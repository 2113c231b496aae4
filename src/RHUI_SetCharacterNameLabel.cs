/*
 * On enable, fills the UILabel with the display name of the character for the current scene.
 * Episode uses the current channel, while TrackPlay and RandomPlay use the practice or ranking
 * selection.
 */
using UnityEngine;

public class RHUI_SetCharacterNameLabel : MonoBehaviour 
{
	private	UILabel nameLabel;
	
	void OnEnable()
	{
		nameLabel = this.gameObject.GetComponent<UILabel>();
		
		if(nameLabel != null)
		{
			if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.Episode)
			{
				SetCharacterNameLabel(RHUI_ChannelInfo.CurrentChannel);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
			{
				SetCharacterNameLabel(RHUI_PracticeCharacterSelectInfo.CurCharacter);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
			{
				SetCharacterNameLabel(RHUI_RankingCharacterSelectInfo.CurCharacter);
			}
		}
		else
		{
			Debug.Log("Error!!!! Label is NULL!!!!!");
		}
	}
	
	void SetCharacterNameLabel(USER_SELCTED_CHARCTER curChannel)
	{
		// Enum values without a case, and scene states other than the three above, leave the label
		// text as it was.
		switch(curChannel)
		{
			case USER_SELCTED_CHARCTER.Ann:
			{
				nameLabel.text = "JULY ANN";
			}
			break;
			case USER_SELCTED_CHARCTER.Wayne:
			{
				nameLabel.text = "MC WAYNE";
			}
			break;
			case USER_SELCTED_CHARCTER.Lita:
			{
				nameLabel.text = "SIMPLY LITA";
			}
			break;
			case USER_SELCTED_CHARCTER.Numi:
			{
				nameLabel.text = "DJ NUMI";
			}
			break;
		}
	}
}
