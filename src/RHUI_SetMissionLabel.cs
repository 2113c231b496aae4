/*
 * Caches the UILabel once in Awake. On each enable, sets it to the title of the story achievement
 * at missionOrder for the current channel, episode and stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_SetMissionLabel : MonoBehaviour 
{
	private UILabel			missionLabel;
	public STORYMODE_MISSION_ORDER	missionOrder;
	
	void Awake()
	{
		missionLabel = this.gameObject.GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		if(missionLabel != null)
		{	
			SetMissionList(RHUI_ChannelInfo.CurrentChannel, RHUI_Episode.curEpState, RHUI_StageInfo.CurrentStage);
		}
		else
		{
			Debug.Log("Error! Label is NULL!!!");
		}
	}
	
	void SetMissionList(USER_SELCTED_CHARCTER curChannel, EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
	{
		// Enum values are passed plus one, e.g. 0 becomes 1; the list index below throws if
		// missionOrder is out of range.
		int characterIndex = (int)curChannel + 1;
		int ep_index = (int)episodeNumber + 1;
		int stageIndex = (int)stageLevel + 1;
		
		List<AchievementInfo> infoList = RHSMainManager.Instance.GetStoryAchievementInfo(characterIndex, ep_index, stageIndex);
		
		AchievementInfo info = infoList[(int)missionOrder];
		missionLabel.text = info.title;
	}
}
