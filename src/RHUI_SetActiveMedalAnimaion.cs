/*
 * Switches the medal Animation and RHUI_AnimationDelay on when the selected track has any medal
 * and the data manager still flags that medal for notice. It switches them off when the flag is
 * clear.
 */
using UnityEngine;

public class RHUI_SetActiveMedalAnimaion : MonoBehaviour
{
	void OnEnable()
	{
		if(this.gameObject.GetComponent<Animation>() != null)
		{
			SetMedalAnimtaion();
		}
		else
		{
			Debug.Log("ERROR!!!!!!!!!1Animation is NULL");
		}
	}
	
	
	void SetMedalAnimtaion()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		bool enableNotice = RHSMainManager.Instance.dataManager.ShouldNoticeTrackMedal(infoTrackPlayInfo.id);
		
		// With no medal neither component is touched, so both keep whatever state they already
		// had.
		if(curAchievement != TRACK_ACHIEVEMENT.None)
		{
			Animation medalAni = this.gameObject.GetComponent<Animation>();
			RHUI_AnimationDelay delayComp = this.gameObject.GetComponent<RHUI_AnimationDelay>();
						
			if(enableNotice == true)
			{
				medalAni.enabled = true;
				delayComp.enabled = true;
				
				// for disable play animation(sound too)
				RHSMainManager.Instance.dataManager.CheckNoticeTrackMedal(infoTrackPlayInfo.id);
			}
			else
			{
				medalAni.enabled = false;
				delayComp.enabled = false;
			}
		}
	}
}
