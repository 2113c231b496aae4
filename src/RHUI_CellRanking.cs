/*
 * Fills one row of the ranking list with a rank label, player name, score and an optional
 * downloaded avatar. The list view sets CurRanking right after instantiating the cell, before
 * Start runs; 0 means the user's own row and 1..N index the loaded top-player list. When the
 * leaderboard has not loaded, the row shows the best local score for the selected random level
 * instead.
 */
using UnityEngine;
using System.Collections;

public class RHUI_CellRanking : MonoBehaviour {


	public RHUI_SetRankingCellLabel ranking;
	public RHUI_SetRankingCellLabel player;
	public RHUI_SetRankingCellLabel score;
	
	public UISprite iconImgSprite;
	public UISprite userHighlightSprite;


	/// <summary>
	/// Rank shown by this row: 0 for the user's own row, otherwise 1-based.
	/// </summary>
	int curRanking;
	public int CurRanking
	{
		get
		{
			return curRanking;
		}
		set 
		{
			curRanking = value;
		}
	}
	
	public void SetCellRankingInfo(int rank)
	{
		curRanking = rank;		
	}
	
	public void SetCellHighlight(bool enabled)
	{
		userHighlightSprite.enabled = enabled;
	}
	
	
	IEnumerator Start()
	{
		RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		if(socialService.googlePlayGameService.isGPGSListLoadSuccess == true)
		{			
			
			TopPlayerFromPublicLeaderboard playerInfo;
			if(CurRanking > 0)
			{
				// Ranks are 1-based, so rank 3 reads index 2 of the top list.
				playerInfo = socialService.googlePlayGameService.topPlayerLocalList[CurRanking-1];
			}
			else 
			{
				playerInfo = socialService.googlePlayGameService.GetUserInfo();
			}
			
			if(playerInfo.iconImgURL != "None")
			{
				// Start waits here until the avatar download finishes, then builds a material from
				// the texture and hides the placeholder sprite.
				WWW www = new WWW(playerInfo.iconImgURL);
				yield return www;
				
				UITexture uiTexture = iconImgSprite.gameObject.AddComponent<UITexture>();
			    Material mat = new Material(Shader.Find("Unlit/Transparent Colored")); 
			
		    	mat.mainTexture = www.texture;
			    uiTexture.material = mat;	
	
				Vector3 localPos = uiTexture.transform.localPosition;
				uiTexture.transform.localPosition = new Vector3(localPos.x, localPos.y, -10); 
				iconImgSprite.enabled = false;
			}
		
			if(curRanking == 0)
			{
				ranking.SetRankingModeLabel("-");
			}
			else
			{
				string strRank = string.Empty;
				// Ranks 1 to 3 get fixed labels; every lower rank uses the rank text carried by
				// the leaderboard entry.
				if(curRanking == 1)
				{	
					strRank = "a";	
				}
				else if (curRanking == 2)
				{	
					strRank = "b";	
				}
				else if (curRanking == 3)
				{
					strRank = "c";	
				}
				else
				{
					strRank = playerInfo.rank;
				}
				
				ranking.SetRankingModeLabel(strRank);
			}
			
			score.SetRankingModeLabel(playerInfo.score);
			player.SetRankingModeLabel(playerInfo.name);
			
		}
		else	// 로그인이 되면 위에 로직을 타게 된다.
		{
			LEVEL_OF_DIFFICULTY level = RHSMainManager.Instance.selectedStageInfo.randomLevel;
			System.Collections.Generic.List<BestScoreInfo> top5ScoreList = RHSMainManager.Instance.dataManager.GetRandomBestScores(level);
			
			// Only the first entry of the local best-score list is used, shown as an unranked row
			// named Player.
			BestScoreInfo bestScore = top5ScoreList[0];
			
			ranking.SetRankingModeLabel("-");
			player.SetRankingModeLabel("Player");
			score.SetRankingModeLabel(bestScore.score.ToString());
			iconImgSprite.enabled = true;
		}
	}
}
