/*
 * Turns the rank label white when the top-five row at rankState holds the score just played, with
 * ties going to the highest matching row. The list is always read for the Shuffle level, not the
 * selected one. The colour is only set to white, never changed back.
 */
using UnityEngine;

public class RHUI_SetTop5RankLabel : MonoBehaviour
{
	UILabel rankLabel;
	public RANKING_TOP5 rankState;
	
	void OnEnable()
	{
		rankLabel = this.gameObject.GetComponent<UILabel>();
		if(rankLabel != null)
		{
			SetScoreLabel();
		}
		else
		{
			Debug.Log("ERROR!!!!!!!!!1Animation is NULL");
		}
	}
	
	void SetScoreLabel()
	{
		LEVEL_OF_DIFFICULTY currentLevel = LEVEL_OF_DIFFICULTY.Shuffle;
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(currentLevel);
		
		BestScoreInfo bestScore = top5ScoreList[(int)rankState];
		
		// A row with score 0 counts as empty and keeps its existing colour.
		if(bestScore.score == 0)
		{
			return;
		}
		

		
		if(bestScore.score == result.score)
		{
			if(rankState == RANKING_TOP5.first)
			{
				rankLabel.color = Color.white;
			}
			else
			{
				for(int i = 0;i < (int)rankState;i++)
				{
					if(top5ScoreList[i].score == result.score)
					{
						return;
					}
				}
				rankLabel.color = Color.white;
			}
		}
	}	
}
