/*
 * Shows the necklace sprite whenever the selected track's stored medal is anything other than None
 * and hides it otherwise. The check runs each time the object is enabled.
 */
using UnityEngine;

public class RHUI_SetActiveMedalNecklace : MonoBehaviour
{
	UISprite medalNecklace;
	
	void OnEnable()
	{
		medalNecklace = this.gameObject.GetComponent<UISprite>();
		if(medalNecklace != null)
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
		if(curAchievement != TRACK_ACHIEVEMENT.None)
		{
			medalNecklace.enabled = true;
		}
		else
		{
			medalNecklace.enabled = false;
		}

	}
}
