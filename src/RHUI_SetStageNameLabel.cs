/*
 * On enable, writes the current episode and stage, read from RHUI_Episode and RHUI_StageInfo, into
 * this object's UILabel.
 */
using System.Text;
using UnityEngine;
using Melmemex.Maincore;

public class RHUI_SetStageNameLabel : MonoBehaviour {
	
	UILabel stageLevelLabel;

	// Use this for initialization
	void OnEnable () 
	{
		stageLevelLabel = gameObject.GetComponent<UILabel>();
		
		if(stageLevelLabel != null) {
			SetStageInfo(RHUI_Episode.curEpState, RHUI_StageInfo.CurrentStage);
		}
		else {
			Debug.Log("Error!!!! Label is NULL!!!!!");
		}
	}
	
	void SetStageInfo (EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
	{
		// Episode3 combined with Stage5 shows "BOSS" in place of the numbered text.
		if( episodeNumber == EPISODE_STATE.Episode3 &&
			stageLevel == STAGE_STATE.Stage5 ) 
		{
			stageLevelLabel.text = "BOSS";
		}
		else {
			// The zero-based enum values are shown plus one, with two spaces before "Stage", so an
			// episode value of 1 and a stage value of 3 give "Ep. 2  Stage 4".
			StringBuilder stageText = new StringBuilder ("Ep. ");
			stageText.Append ((int)episodeNumber+1);
			stageText.Append ("  Stage ");
			stageText.Append ((int)stageLevel+1);
			
			stageLevelLabel.text = stageText.ToString ();
		}
		
		
	}
}
