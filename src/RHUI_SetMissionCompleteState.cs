/*
 * On enable, looks up the story achievements for the current channel, episode and stage. It shows
 * the second star object if the mission at missionOrder is earned, and the first one otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_SetMissionCompleteState : MonoBehaviour 
{
	public List<GameObject>		starObjList;
	public STORYMODE_MISSION_ORDER		missionOrder;
	
	void OnEnable()
	{
		SetMissionCompleteState(RHUI_ChannelInfo.CurrentChannel, RHUI_Episode.curEpState, RHUI_StageInfo.CurrentStage);
	}
	
	void SetMissionCompleteState(USER_SELCTED_CHARCTER curChannel, EPISODE_STATE episodeNumber, STAGE_STATE stageLevel)
	{
		// Each enum value is passed plus one, so a value of 0 becomes 1; missionOrder must be a
		// valid index into the returned list or the indexer throws.
		int characterIndex = (int)curChannel + 1;
		int ep_index = (int)episodeNumber + 1;
		int stageIndex = (int)stageLevel + 1;
		
		List<AchievementInfo> infoList = RHSMainManager.Instance.GetStoryAchievementInfo(characterIndex, ep_index, stageIndex);
		AchievementInfo info = infoList[(int)missionOrder];
		
		bool misstionEarned = info.earned;
		
		// activate star object or deactivate star object
		if(misstionEarned)
		{
			starObjList[0].SetActive(false);
			starObjList[1].SetActive(true);
		}
		else
		{
			starObjList[0].SetActive(true);
			starObjList[1].SetActive(false);
		}
	}
}
