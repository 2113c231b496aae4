/*
 * Shows this portrait only when the top-five entry at rankState, for the selected random level,
 * was set by the inspector-chosen character. An empty entry with score 0 hides it, and the played
 * score plays no part.
 */
using UnityEngine;

public class RHUI_SetTop5Portrait : MonoBehaviour
{
	UISprite portrait;
	public RANKING_TOP5 rankState;
	
	public CHARACTER character;
	void OnEnable()
	{
		portrait = this.gameObject.GetComponent<UISprite>();
		if(portrait != null)
		{
			SetPortrait();
		}
		else
		{
			Debug.Log("ERROR!!! Sprite is NULL");
		}
	}
	
	void SetPortrait()
	{
		LEVEL_OF_DIFFICULTY currentLevel = RHSMainManager.Instance.selectedStageInfo.randomLevel;
		PlayResult result = RHSMainManager.Instance.GetPlayResult();
		System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(currentLevel);
		
		BestScoreInfo bestScore = top5ScoreList[(int)rankState];
		
		if(bestScore.score == 0)
		{
			portrait.enabled = false;
			return;
		}
		
		if(bestScore.character == character)
		{
			portrait.enabled = true;
		}
		else
		{
			portrait.enabled = false;	
		}
	}
}
