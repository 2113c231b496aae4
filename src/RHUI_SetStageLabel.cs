/*
 * On enable, writes a stage caption into the UILabel for the current scene. Episode gets an
 * episode and stage line, and TrackPlay and RandomPlay get a fixed mode name. Other states leave
 * the text unchanged.
 */
using UnityEngine;

public class RHUI_SetStageLabel : MonoBehaviour 
{
	private	UILabel stageLevelLabel;
	
	void OnEnable()
	{
		stageLevelLabel = this.gameObject.GetComponent<UILabel>();
		
		if(stageLevelLabel != null)
		{
			if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.Episode)
			{
				SetStageInfo(RHUI_Episode.curEpState, RHUI_StageInfo.CurrentStage);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
			{
				SetStageInfo(UI_SCENE_STATE.TrackPlay);
			}
			else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
			{
				SetStageInfo(UI_SCENE_STATE.RandomPlay);
			}
		}
		else
		{
			Debug.Log("Error!!!! Label is NULL!!!!!");
		}
	}
	
	void SetStageInfo(EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
	{
		// This single episode and stage pair is labelled BOSS instead of numbered.
		if(episodeNumber == EPISODE_STATE.Episode3 && stageLevel == STAGE_STATE.Stage5)
		{
			stageLevelLabel.text = "BOSS";
		}		
		else
		{
			// Enum values are shown plus one: values 1 and 2 give "Ep. 2  Stage 3", with two
			// spaces before Stage.
			System.Text.StringBuilder str = new System.Text.StringBuilder("Ep. ");
			
			str.Append((int)episodeNumber + 1);
			str.Append("  Stage ");
			str.Append((int)stageLevel + 1);
			
			stageLevelLabel.text = str.ToString();
		}
	}
	
	void SetStageInfo(UI_SCENE_STATE gameMode)
	{
		switch(gameMode)
		{
			case UI_SCENE_STATE.TrackPlay:
				stageLevelLabel.text = "Practice";
			break;
			case UI_SCENE_STATE.RandomPlay:
				stageLevelLabel.text = "Ranking";
			break;	
		}
	}
}
