/*
 * Shows the star sprite when the story achievement at position missionOrder in the main manager's
 * list is earned, and hides it otherwise. The enum value is used directly as the list index.
 */
using UnityEngine;

public class RHUI_SetActiveStar : MonoBehaviour
{
	UISprite starMark;
	public STORYMODE_MISSION_ORDER missionOrder;
	
	void OnEnable()
	{
		starMark = this.gameObject.GetComponent<UISprite>();
		if(starMark != null)
		{
			SetActiveStarMark();
		}
		else
		{
			Debug.Log("ERROR!!!! UISprite is NULL!!!");
		}
	}
	
	void SetActiveStarMark()
	{
		System.Collections.Generic.List<AchievementInfo> storyAchievementInfoList = RHSMainManager.Instance.GetStoryAchievementInfo();
		int index = (int)missionOrder;
		
		if(!storyAchievementInfoList[index].earned)
		{
		
			starMark.enabled = false;
		}
		else
		{
		
			starMark.enabled = true;
		}
	}
}
