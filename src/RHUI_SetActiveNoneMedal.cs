/*
 * Shows this sprite only when the selected track has no stored medal and hides it for every other
 * medal value. The check runs each time the object is enabled.
 */
using UnityEngine;

public class RHUI_SetActiveNoneMedal : MonoBehaviour
{
	UISprite noneMedal;

	void OnEnable()
	{
		noneMedal = this.gameObject.GetComponent<UISprite>();
		if(noneMedal != null)
		{
			SetNoneMedalSprite();
		}
		else
		{
			Debug.Log("ERROR!!!! UISprite is NULL!!!");
		}
	}
	
	
	void SetNoneMedalSprite()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		if(curAchievement == TRACK_ACHIEVEMENT.None)
		{
			noneMedal.enabled = true;
		}
		else
		{
			noneMedal.enabled = false;
		}

	}
}
