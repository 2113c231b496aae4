/*
 * On enable, shows the first Shuffle-difficulty random best score in the label, formatted with
 * comma grouping by RHUtil_NumberComma.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_SetRankingModeHighScoreLabel : MonoBehaviour 
{
	private UILabel highScoreLabel;
	
	void OnEnable()
	{
		highScoreLabel = this.gameObject.GetComponent<UILabel>();
		
		if(highScoreLabel != null)
		{
			SetHighScore();
		}
		else
		{
			Debug.Log("ERROR!!!! UILabel is NULL");
		}

	}
	
	void SetHighScore()
	{
		LEVEL_OF_DIFFICULTY diff = LEVEL_OF_DIFFICULTY.Shuffle;
		List<BestScoreInfo> infoList = RHSMainManager.Instance.dataManager.GetRandomBestScores(diff);
		
		// An empty list makes this index throw.
		BestScoreInfo info = infoList[0];
		highScoreLabel.text = RHUtil_NumberComma.AddCommaToNumber(info.score);
	}
}
