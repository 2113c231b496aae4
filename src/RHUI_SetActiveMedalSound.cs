/*
 * Enables the AudioSource and its RHUI_SFXSound only when the selected track has a medal and the
 * data manager flags it for notice; every other case disables both. Unlike the medal animation,
 * this component reads the notice flag without calling CheckNoticeTrackMedal.
 */
using UnityEngine;

public class RHUI_SetActiveMedalSound : MonoBehaviour
{
	void OnEnable()
	{		
		SetMedalSound();
	}
	
	void SetMedalSound()
	{
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		TrackPlayInfo infoTrackPlayInfo = RHSMainManager.Instance.selectedStageInfo.trackPlayInfo;
		TRACK_ACHIEVEMENT curAchievement = RHSMainManager.Instance.dataManager.GetTrackMedal(infoTrackPlayInfo.id);
		bool enableNotice = RHSMainManager.Instance.dataManager.ShouldNoticeTrackMedal(infoTrackPlayInfo.id);
						
		AudioSource medalJingle = this.gameObject.GetComponent<AudioSource>();
		RHUI_SFXSound delayComp = this.gameObject.GetComponent<RHUI_SFXSound>();	

		
		if(curAchievement != TRACK_ACHIEVEMENT.None)
		{
			if(enableNotice == true)
			{
				medalJingle.enabled = true;
				delayComp.enabled = true;
			}
			else
			{
				medalJingle.enabled = false;
				delayComp.enabled = false;
			}
		}
		else
		{
				medalJingle.enabled = false;
				delayComp.enabled = false;			
		}

		
	}

}
