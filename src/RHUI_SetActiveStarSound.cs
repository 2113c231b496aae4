/*
 * Decides whether this star's AudioSource and RHUI_SFXSound are enabled, using the story
 * achievement counts for the currently selected channel, episode and stage. The missionOrder of
 * each star instance decides whether that star is among the ones whose sound is switched on.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Maincore;

public class RHUI_SetActiveStarSound : MonoBehaviour {
	
	public STORYMODE_MISSION_ORDER missionOrder;
	
	public RHUI_SetActiveStarSound()
	{
		
	}
	void OnEnable()
	{
		if(gameObject.animation != null) {
			SetActiveStarMarkAnimation();
		}
		else {
			Debug.Log("ERROR!!!! Animation is NULL!!!");
		}
	}
	
	void SetActiveStarMarkAnimation() 
	{
		USER_SELCTED_CHARCTER curChannel = RHUI_ChannelInfo.CurrentChannel;
		EPISODE_STATE curEpisode = RHUI_Episode.curEpState;
		STAGE_STATE curStage = RHUI_StageInfo.CurrentStage;
		
		// The enum values are zero-based and this call takes them plus one, so enum values of 0
		// are passed as 1.
		StoryPlayListInfo archivementCount = RHSMainManager.Instance.GetStoryArchivementCount((int)curChannel+1, (int)curEpisode+1, (int)curStage+1, true);
		
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		RHUI_SFXSound soundEffect = gameObject.GetComponent<RHUI_SFXSound>();
		
		int index = (int)missionOrder;
		
		// The branches below work as follows. A notDisplayedCount of 3 turns on every star. A
		// count of 2 with 2 earned turns on Mission1 and Mission2, and with 3 earned turns on
		// Mission2 and Mission3. A count of 1 turns on only the last earned star. Count 0 and any
		// other count turn both components off. In the 2 and 1 cases, a star that does not match
		// is left as it was rather than turned off.
		if(archivementCount.notDisplayedCount != 0) {
			
			if(archivementCount.notDisplayedCount == 3) {
				audioSource.enabled = true;
				soundEffect.enabled = true;
			}
			else if(archivementCount.notDisplayedCount == 2) {
				if(archivementCount.achievementCount == 2) {
					if(missionOrder == STORYMODE_MISSION_ORDER.Mission1 || missionOrder == STORYMODE_MISSION_ORDER.Mission2) {
						audioSource.enabled = true;
						soundEffect.enabled = true;
					}
				}
				else if(archivementCount.achievementCount == 3) {
					if(missionOrder == STORYMODE_MISSION_ORDER.Mission2 || missionOrder == STORYMODE_MISSION_ORDER.Mission3) {
						audioSource.enabled = true;
						soundEffect.enabled = true;
					}
				}
			}
			else if(archivementCount.notDisplayedCount == 1) {
				
				int earnedCount = archivementCount.achievementCount;
				// For example, an achievementCount of 3 gives achieveIndex 2, which matches only
				// the star whose missionOrder has integer value 2.
				int achieveIndex = earnedCount - 1;
				
				if(achieveIndex == index) {
					audioSource.enabled = true;
					soundEffect.enabled = true;
				}
			} else {
				audioSource.enabled = false;
				soundEffect.enabled = false;
			}
		} else {
			audioSource.enabled = false;
			soundEffect.enabled = false;
		}
	}
	
}
