/*
 * Shows this sprite only when the selected track's stored medal equals the inspector-set
 * medalColor, so each medal sprite can name its own colour. The check runs on each enable.
 */
using UnityEngine;

public class RHUI_SetActiveMedal : MonoBehaviour
{
	UISprite medal;
	
	public TRACK_ACHIEVEMENT medalColor;
	
	void OnEnable()
	{
		medal = this.gameObject.GetComponent<UISprite>();
		if(medal != null)
		{
			SetMedalSprite();
		}
		else
		{
			Debug.Log("ERROR!!!! UISprite is NULL!!!");
		}
	}
	
	
	void SetMedalSprite()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		if(curAchievement == medalColor)
		{
			medal.enabled = true;
		}
		else
		{
			medal.enabled = false;
		}

	}
}
