/*
 * Writes the comma-formatted score of the top-five row at rankState for the selected random level.
 * It then colours the score white when it equals the score just played, and among tied rows only
 * the highest is coloured.
 */
using UnityEngine;

public class RHUI_SetTop5ScoreLabel : MonoBehaviour
{
	UILabel scoreLabel;
	public RANKING_TOP5 rankState;
	
	void OnEnable()
	{
		scoreLabel = this.gameObject.GetComponent<UILabel>();
		if(scoreLabel != null)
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
		LEVEL_OF_DIFFICULTY currentLevel = RHSMainManager.Instance.selectedStageInfo.randomLevel;
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(currentLevel);
		
		BestScoreInfo bestScore = top5ScoreList[(int)rankState];
		// The text is set before the empty-row check, so rows with score 0 still get their text
		// while skipping the colour step.
		scoreLabel.text = RHUtil_NumberComma.AddCommaToNumber(bestScore.score);
		
		if(bestScore.score == 0)
		{
			return;
		}
		

		
		if(bestScore.score == result.score)
		{
			if(rankState == RANKING_TOP5.first)
			{
				scoreLabel.color = Color.white;
			}
			else
			{
				// Any higher row with the same score means that row owns the highlight, so this
				// one keeps its colour.
				for(int i = 0;i < (int)rankState;i++)
				{
					if(top5ScoreList[i].score == result.score)
					{
						return;
					}
				}
				scoreLabel.color = Color.white;
			}
		}
	}
}
