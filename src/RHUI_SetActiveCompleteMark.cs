/*
 * Shows this sprite when the selected track's stored medal is Gold and hides it for None, Bronze
 * or Silver. The check runs each time the object is enabled, and without a UISprite it only logs.
 */
using UnityEngine;

public class RHUI_SetActiveCompleteMark : MonoBehaviour
{
	private UISprite completeMark;
	
	void OnEnable()
	{
		completeMark = this.gameObject.GetComponent<UISprite>();
		if(completeMark != null)
		{
			SetNextMark();
		}
		else
		{
			Debug.Log("ERROR!!!! UISprite is NULL!!!");
		}
	}
	
	
	void SetNextMark()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		// A medal value outside these four cases leaves the sprite's enabled state unchanged.
		switch (curAchievement)
		{
			// 골드 메달을 모두 획득 했을 때 
			case TRACK_ACHIEVEMENT.Gold:
			{
				completeMark.enabled = true;
			}
			break;
			
			// 은메달, 동메달, 메달 미획득 시 
			case TRACK_ACHIEVEMENT.None:
			case TRACK_ACHIEVEMENT.Bronze:
			case TRACK_ACHIEVEMENT.Silver:
				{
				    completeMark.enabled = false;
				}
			break;				
		}
	}
}
