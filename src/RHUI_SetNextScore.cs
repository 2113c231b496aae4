/*
 * Writes the score needed for the next medal into this label: the gold target after Silver, the
 * silver target after Bronze and the bronze goal with no medal. It shows a dash once Gold is held.
 * Scores are comma-formatted, and the label is re-enabled first in case an earlier state disabled
 * it.
 */
using UnityEngine;

public class RHUI_SetNextScore : MonoBehaviour
{
	UILabel nextScoreLabel;
	
	void OnEnable()
	{
		nextScoreLabel = this.gameObject.GetComponent<UILabel>();
		if(nextScoreLabel != null)
		{
			SetNextScoreLabel();
		}
		else
		{
			Debug.Log("Error!!! UILabel is NULL!!");
		}
	}
	
	void SetNextScoreLabel()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		string nextScore = string.Empty;
		
		// 다음 점수를 표시하는 NextScore Label이 비활성화 돼 있을 때 활성화 시켜줌
		if(nextScoreLabel.enabled == false)
		{	
			nextScoreLabel.enabled = true;	
		}
		
		switch (curAchievement)
		{
			// 골드 메달을 모두 획득 했을 때 
			case TRACK_ACHIEVEMENT.Gold:
			{
				// Returning here skips the shared assignment at the end, so the dash stays.
				nextScoreLabel.text = "-";
				return;
			}
			
			// 은메달만 획득 시 
			case TRACK_ACHIEVEMENT.Silver:
			{
				nextScore = RHUtil_NumberComma.AddCommaToNumber(infoTrackPlayInfo.goldScore);
			}
			break;
			
			// 동메달만 획득 시 
			case TRACK_ACHIEVEMENT.Bronze:
			{
				nextScore = RHUtil_NumberComma.AddCommaToNumber(infoTrackPlayInfo.silverScore);
			}
			break;
			
			// 메달 미획득 시 
			case TRACK_ACHIEVEMENT.None:
			{
				nextScore = RHUtil_NumberComma.AddCommaToNumber(infoTrackPlayInfo.bronzeGoal);
			}
			break;
			
			// Any other medal value keeps nextScore as string.Empty, which is not null, so the
			// label is set blank.
			default:
				break;				
		}
		
		
		if(nextScore != null)
		{
			nextScoreLabel.text = nextScore;
		}
	}
}
