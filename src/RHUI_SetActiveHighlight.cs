using UnityEngine;

/// <summary>
/// Shows this highlight sprite on the top-five row chosen by rankState when that row holds the
/// score just played, for the selected random level. A row with score 0 counts as empty and stays
/// hidden.
/// </summary>
public class RHUI_SetActiveHighlight : MonoBehaviour
{
	UISprite highlight;
	public RANKING_TOP5 rankState;
	
	void OnEnable()
	{
		highlight = this.gameObject.GetComponent<UISprite>();
		if(highlight != null)
		{
			SetHighlightSprite();
		}
		else
		{
			Debug.Log("ERROR!!!! UISprite is NULL!!!");
		}
	}
	
	void SetHighlightSprite()
	{
		LEVEL_OF_DIFFICULTY currentLevel = RHSMainManager.Instance.selectedStageInfo.randomLevel;
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(currentLevel);
		
		BestScoreInfo bestScore = top5ScoreList[(int)rankState];
		
		if(bestScore.score == 0)
		{
			this.gameObject.GetComponent<UISprite>().enabled = false;
			return;
		}
		
		if(bestScore.score == result.score)
		{
			if(rankState == RANKING_TOP5.first)
			{
				this.gameObject.GetComponent<UISprite>().enabled = true;
			}
			else
			{
				// When several rows tie with the played score, only the highest of them lights up.
				// With scores 900, 800, 800 and a played 800, index 1 is highlighted and index 2
				// is not.
				for(int i = 0;i < (int)rankState;i++)
				{
					if(top5ScoreList[i].score == result.score)
					{
						this.gameObject.GetComponent<UISprite>().enabled = false;	
						return;
					}
				}
				this.gameObject.GetComponent<UISprite>().enabled = true;
			}
		}
		else
		{
			this.gameObject.GetComponent<UISprite>().enabled = false;	
		}
	}
}
