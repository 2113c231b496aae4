/*
 * Switches a top-five row's Animation and RHUI_AnimationDelay on together when that row, chosen by
 * rankState for the selected random level, holds the score just played. Otherwise both are
 * switched off. Without an Animation component it only logs.
 */
using UnityEngine;

public class RHUI_SetActiveHighlightAnimation : MonoBehaviour
{
	public RANKING_TOP5 rankState;
	void OnEnable()
	{
		if(this.gameObject.GetComponent<Animation>() != null)
		{
			SetHighlightAnimation();
		}
		else
		{
			Debug.Log("ERROR!!!!!!!!!1Animation is NULL");
		}
	}
	
	
	void SetHighlightAnimation()
	{
		LEVEL_OF_DIFFICULTY currentLevel = RHSMainManager.Instance.selectedStageInfo.randomLevel;
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(currentLevel);
		
		BestScoreInfo bestScore = top5ScoreList[(int)rankState];
		
		Animation highlightAni = this.gameObject.GetComponent<Animation>();
		RHUI_AnimationDelay delayComp = this.gameObject.GetComponent<RHUI_AnimationDelay>();
		
		// Empty rows with score 0 turn off both components before any score comparison.
		if(bestScore.score == 0)
		{
			this.gameObject.GetComponent<Animation>().enabled = false;
			this.gameObject.GetComponent<RHUI_AnimationDelay>().enabled = false;
			return;
		}
		
		if(bestScore.score == result.score)
		{
			if(rankState == RANKING_TOP5.first)
			{
				highlightAni.enabled = true;
				delayComp.enabled = true;
			}
			else
			{
				// Ties go to the highest matching row: with scores 900, 800, 800 and a played 800,
				// index 1 animates while index 2 finds the match at i=1 and turns off.
				for(int i = 0;i < (int)rankState;i++)
				{
					if(top5ScoreList[i].score == result.score)
					{
						highlightAni.enabled = false;
						delayComp.enabled = false;
						return;
					}
				}
				highlightAni.enabled = true;
				delayComp.enabled = true;
			}
		}
		else
		{
			highlightAni.enabled = false;
			delayComp.enabled = false;
		}
	}
}
