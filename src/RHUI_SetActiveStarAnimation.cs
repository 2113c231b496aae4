/*
 * On enable, looks up the story achievement at missionOrder's integer value. For an earned
 * achievement, it turns this object's Animation and RHUI_AnimationDelay on when notDisplayed is
 * set and off when it is not. For an unearned one, both components are left as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex;
using Melmemex.Maincore;

public class RHUI_SetActiveStarAnimation : MonoBehaviour {
	
	public STORYMODE_MISSION_ORDER missionOrder;
	
	public RHUI_SetActiveStarAnimation()
	{
		
	}
	
	void OnEnable()
	{
		// The legacy animation shortcut is only a presence check. The components are then fetched
		// by type.
		if(gameObject.animation != null) {
			SetActiveStarMarkAnimation();
		}
		else {
			Debug.Log("ERROR!!!! Animation is NULL!!!");
		}
	}
	
	void SetActiveStarMarkAnimation() 
	{
		List<AchievementInfo> achievementInfo = RHSMainManager.Instance.GetStoryAchievementInfo();
		int index = (int)missionOrder;
		// The list is indexed directly, so it needs an entry at missionOrder's integer value.
		AchievementInfo achievement = achievementInfo[index];
		
		if(achievement.earned == true) {
			Animation animaion = gameObject.GetComponent<Animation>();
			RHUI_AnimationDelay animationDelay = gameObject.GetComponent<RHUI_AnimationDelay>();
			
			if(achievement.notDisplayed == true) {
				animaion.enabled = true;
				animationDelay.enabled = true;
			} else {
				animaion.enabled = false;
				animationDelay.enabled = false;
			}
		}
		
	}
	
}
