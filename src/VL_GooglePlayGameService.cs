/*
 * Bridges the game to Google Play game services on Android through the current Unity activity, and
 * keeps a local copy of the leaderboard that is saved through the save helper. ConnectGPGS must
 * run first, and until it succeeds every native call returns without effect. Leaderboard rows
 * arrive as separator-joined strings. SetTopPlayerList gathers them into topPlayerGPGSList, and
 * UpdateTopPlayerList moves them into topPlayerLocalList and saves. GetPostMsg and SetValue
 * convert that list to and from a numbered string dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using Melmemex;
using Melmemex.Interfaces;
using Melmemex.Maincore.Helpers;

/// <summary>
/// Google play gameservice manager
/// </summary>
public class VL_GooglePlayGameService : IRH_Saveable
{
		
	#region Constants
	/// <summary>
	/// Initial capacity for the incoming and restored leaderboard lists; nothing limits how many
	/// rows are added beyond it.
	/// </summary>
	private const int MAX_LEADERBOARD_TOP_SCORE = 25;
	#endregion
		
	#region Native GooglePlay Service
	
	private const string ACTIVITY_OBJ_NAME = "UnitySelf";
	/// <summary>
	/// Names of the Java methods that the matching public methods below call on the current
	/// activity.
	/// </summary>
	private const string DISPLAY_ACHIEVEMENT_PAGE_FUNC_NAME	= "DisplayAchievementPage";
	private const string UNLOCK_ACHIEVEMENT_FUNC_NAME		= "UnlockAchievement";
	private const string SUBMIT_ACHIEVEMENT_SCORE_FUNC_NAME		= "SubmitAchievementScore";
	private const string DISPLAY_LEADERBOARD_PAGE_FUNC_NAME		= "DisplayLeaderboardPage";
	private const string SUBMIT_LEADERBOARD_SCORE_FUNC_NAME		= "SubmitLeaderboardScore";
	private const string REFRESH_LEADERBOARD_LIST_FUNC_NAME		= "LoadLeaderboardList";
	private const string DISPLAY_GIFT_SEND_PAGE_FUNC_NAME		= "DisplayGiftSendPage";
	private const string DISPLAY_GIFT_WISH_PAGE_FUNC_NAME		= "DisplayGiftWishPage";
	private const string DISPLAY_INBOX_PAGE_FUNC_NAME			= "DisplayGiftInboxPage";
	
	private AndroidJavaClass	mainActivityClass;
	private AndroidJavaObject 	mainActivityObj;	
	
	/// <summary>
	/// Set only after ConnectGPGS obtains the activity and calls its Initialize, and checked by
	/// every native call.
	/// </summary>
	private bool isActivityCreateSuccess = false;
	
	/// <summary>
	/// Set once a leaderboard list has been taken from the service by UpdateTopPlayerList or
	/// restored by SetValue.
	/// </summary>
	public bool isGPGSListLoadSuccess;
	#endregion
	
	#region Native service data
	/// <summary>
	/// topPlayerLocalList is the kept copy used for rank lookups and saving, while
	/// topPlayerGPGSList only collects rows between SetTopPlayerList and UpdateTopPlayerList.
	/// </summary>
	public 	List<TopPlayerFromPublicLeaderboard>	topPlayerLocalList;
	public 	List<TopPlayerFromPublicLeaderboard>	topPlayerGPGSList;
	public 	TopPlayerFromPublicLeaderboard			userInfo;
	
	/// <summary>
	/// Must match the separator that CombinePlayerInfo writes, or saved rows won't split back into
	/// their fields.
	/// </summary>
	private string[] STRING_SEPARATORS = {"!@><"};
	#endregion	
	
	#region Constructors
	public VL_GooglePlayGameService()
	{
		// Placeholder user with an empty id and rank and score "0", until SetUserInfo replaces it.
		userInfo = new TopPlayerFromPublicLeaderboard(string.Empty, "0", "0", "Player", "None");
	}
	#endregion
	
	#region IRH_Saveable implementation
	public string TargetURL
	{
		get
		{
			return string.Empty;
		}
	}
	
	public string PlayerPrefsKey
	{
		get
		{
			return "_GPGS_Leaderboard_Temp_";
		}
	}
	
	#endregion
	
	#region public methods
	public void ConnectGPGS(string packageName)
	{
		// The activity is reached through UnityPlayer's static currentActivity field, and its
		// Initialize method is called before the flag allows any other call.
		mainActivityClass 	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		if(mainActivityClass != null)
		{
			mainActivityObj 	= mainActivityClass.GetStatic<AndroidJavaObject>("currentActivity");

			if(mainActivityObj != null)
			{
				mainActivityObj.Call("Initialize");				
				isActivityCreateSuccess = true;
			}
		}
	}
	
	public void DisplayAchievementPage()
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(DISPLAY_ACHIEVEMENT_PAGE_FUNC_NAME);
	}
	
	public void UnlockAchievement(string achievementID)
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(UNLOCK_ACHIEVEMENT_FUNC_NAME, achievementID);
	}
	
	public void SubmitAchievementScore(string achievementID, int submitScore)
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(SUBMIT_ACHIEVEMENT_SCORE_FUNC_NAME, achievementID, submitScore);
	}
	
	public void DisplayLeaderboardPage()
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(DISPLAY_LEADERBOARD_PAGE_FUNC_NAME);
	}
	
	public void SubmitLeaderboardScore(string leaderboardID, int submitScore)
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(SUBMIT_LEADERBOARD_SCORE_FUNC_NAME, leaderboardID, submitScore);
	}
	
	public void RefreshLeaderboardScoreList(string leaderboardID)
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(REFRESH_LEADERBOARD_LIST_FUNC_NAME, leaderboardID);
	}
	
	public void DisplayGiftSendPage()
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(DISPLAY_GIFT_SEND_PAGE_FUNC_NAME);
	}
	
	public void DisplayGiftWishPage()
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(DISPLAY_GIFT_WISH_PAGE_FUNC_NAME);
	}
	
	public void DisplayInBoxPage()
	{
		if(!isActivityCreateSuccess)
			return;
		
		mainActivityObj.Call(DISPLAY_INBOX_PAGE_FUNC_NAME);
	}
	
	public TopPlayerFromPublicLeaderboard GetUserInfo()
	{
		return userInfo;
	}
	  
	/// <summary>
	/// Appends one row. The string must split into at least five fields in id, rank, score, name,
	/// image URL order, or else indexing throws. Rows accumulate until UpdateTopPlayerList consumes
	/// them.
	/// </summary>
	public void SetTopPlayerList(string strPlayerInfo)
	{
		if(topPlayerGPGSList == null)
		{
			topPlayerGPGSList = new List<TopPlayerFromPublicLeaderboard>(MAX_LEADERBOARD_TOP_SCORE);
		}
		
		string[] tmpPlayerInfoArray = SplitPlayerInfoString(strPlayerInfo);
		
		// create and add NodeToPlayerInformation
		TopPlayerFromPublicLeaderboard tmpTopPlayer = new TopPlayerFromPublicLeaderboard(tmpPlayerInfoArray[(int) TopPlayerInfo.id],
																						 tmpPlayerInfoArray[(int) TopPlayerInfo.Rank],
																						 tmpPlayerInfoArray[(int) TopPlayerInfo.Score], 
																						 tmpPlayerInfoArray[(int) TopPlayerInfo.Name],
																						 tmpPlayerInfoArray[(int) TopPlayerInfo.ImgURL]);
		topPlayerGPGSList.Add(tmpTopPlayer);
	}
	
	/// <summary>
	/// On success, replaces topPlayerLocalList with copies of the gathered rows and nulls the
	/// gathered list, so the next SetTopPlayerList starts a fresh one. It then saves this object
	/// through RH_SaveLoadHelper and sets isGPGSListLoadSuccess. On failure, the gathered rows are
	/// discarded and the local list is kept.
	/// </summary>
	public void UpdateTopPlayerList(bool isLoadSuccess)
	{
		if(isLoadSuccess && topPlayerGPGSList != null)
		{
			if(topPlayerLocalList == null)
			{
				topPlayerLocalList = new List<TopPlayerFromPublicLeaderboard>(topPlayerGPGSList.Count);
			}
			else 
			{
				topPlayerLocalList.Clear();
			}
		
			foreach(TopPlayerFromPublicLeaderboard _tmpTopPlayer in topPlayerGPGSList)
			{
				TopPlayerFromPublicLeaderboard tmpTopPlayer = new TopPlayerFromPublicLeaderboard(_tmpTopPlayer);
				topPlayerLocalList.Add(tmpTopPlayer);			
			}
			
			
			// delete for trash
			topPlayerGPGSList.Clear();
			topPlayerGPGSList = null;
			
			
			// save to local
			RH_SaveLoadHelper saveLoadHelper 	= RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SaveLoadHelper>();
			saveLoadHelper.Save(this);
			
			isGPGSListLoadSuccess = true;
		}
		else
		{
			topPlayerGPGSList = null;
		}
	}
	
	/// <summary>
	/// Matches by id only, and returns false when the local list is missing or empty.
	/// </summary>
	public bool IsUserInRankList()
	{
		if(topPlayerLocalList == null)
		{
			return false;
		}
		else if(topPlayerLocalList.Count == 0)
		{
			return false;
		}
		else 
		{
			foreach(TopPlayerFromPublicLeaderboard _tmpTopPlayer in topPlayerLocalList)
			{
				if(_tmpTopPlayer.id == userInfo.id)
				{
					return true;
				}
			}
			return false;
		}
	}
	
	/// <summary>
	/// Returns the matched row's rank parsed as an int, or 0 when the user isn't listed; a
	/// non-numeric rank makes int.Parse throw.
	/// </summary>
	public int getUserRank ()
	{
		if(IsUserInRankList()==true)
		{
			foreach(TopPlayerFromPublicLeaderboard _tmpTopPlayer in topPlayerLocalList)
			{
				if(_tmpTopPlayer.id == userInfo.id)
				{
					return int.Parse(_tmpTopPlayer.rank);
				}
			}
			
		}
		else
		{
			return 0;
		}
		return 0;	
	}
	
	/// <summary>
	/// Replaces the user record from the same five-field string format used for leaderboard rows.
	/// </summary>
	public void 				SetUserInfo(string info)
	{
		string[] userInfoArray = SplitPlayerInfoString(info);
		
		userInfo = new TopPlayerFromPublicLeaderboard(userInfoArray[(int) TopPlayerInfo.id],
														userInfoArray[(int) TopPlayerInfo.Rank],
														userInfoArray[(int) TopPlayerInfo.Score],
														userInfoArray[(int) TopPlayerInfo.Name],
														userInfoArray[(int) TopPlayerInfo.ImgURL]); 
	}
	#endregion
		
	#region IRH Savable Members
	/// <summary>
	/// Keys the rows "1", "2" and so on in list order, with each value a joined row string;
	/// topPlayerLocalList must be non-null here.
	/// </summary>
	public Dictionary<string, string> GetPostMsg ()
	{
		Dictionary<string, string> postMsg = new Dictionary<string, string>();
		
		foreach(TopPlayerFromPublicLeaderboard _tmptopPlayer in topPlayerLocalList)
		{
			string ValueMsg 	= CombinePlayerInfo(_tmptopPlayer.id, _tmptopPlayer.rank, _tmptopPlayer.score, _tmptopPlayer.name, _tmptopPlayer.iconImgURL);
			string KeyMsg 		= (postMsg.Count + 1).ToString();
			
			postMsg.Add(KeyMsg, ValueMsg);
		}
		
		return postMsg;
	}

	
	/// <summary>
	/// Rebuilds topPlayerLocalList from a dictionary shaped like GetPostMsg's output, but only when
	/// no list exists yet. A second call returns false and changes nothing, and a null dictionary
	/// also returns false.
	/// </summary>
	public bool SetValue (Dictionary<string, string> valueDict)
	{
		if(valueDict == null)
		{
			return false;
		}
		else
		{
			if(topPlayerLocalList == null)
			{
				topPlayerLocalList = new List<TopPlayerFromPublicLeaderboard>(MAX_LEADERBOARD_TOP_SCORE);
			}
			else
			{
				Debug.Log("Already list SET!!!!!!");
				Debug.Log("LOAD NO!!!!!!!!!!!!!!!!!!!!!!!!!!");
				return false;
			}
			
			// Probes the keys "1" through Count in order, so keys must run consecutively from "1".
			// For example, {"1","3"} has Count 2, and the row under "3" is never read.
			for (int i = 0; i < valueDict.Count; i++)
			{
				string 		_rankKeyMsg 		= (i+1).ToString();
				
				if( valueDict.ContainsKey(_rankKeyMsg) == true )
				{
					string 	strPlayerInfo 		= valueDict[_rankKeyMsg];
					
					string[] tmpPlayerInfoArray = SplitPlayerInfoString(strPlayerInfo);
		
					// create and add NodeToPlayerInformation
					TopPlayerFromPublicLeaderboard tmpTopPlayer = new TopPlayerFromPublicLeaderboard(tmpPlayerInfoArray[(int) TopPlayerInfo.id],
																									 tmpPlayerInfoArray[(int) TopPlayerInfo.Rank],
																								 	 tmpPlayerInfoArray[(int) TopPlayerInfo.Score], 
																								 	 tmpPlayerInfoArray[(int) TopPlayerInfo.Name],
																								 	 tmpPlayerInfoArray[(int) TopPlayerInfo.ImgURL]);
					topPlayerLocalList.Add(tmpTopPlayer);
					
				}
			}
			
			// A row under "0", if present, is appended after the numbered ones. Because it counts
			// toward Count, the loop above also probes one key beyond the numbered rows.
			if( valueDict.ContainsKey("0") )
			{
				string strPlayerInfo = valueDict["0"];
				
				string[] tmpPlayerInfoArray = SplitPlayerInfoString(strPlayerInfo);
	
				// create and add NodeToPlayerInformation
				TopPlayerFromPublicLeaderboard tmpTopPlayer = new TopPlayerFromPublicLeaderboard(tmpPlayerInfoArray[(int) TopPlayerInfo.id],
																								 tmpPlayerInfoArray[(int) TopPlayerInfo.Rank],
																							 	 tmpPlayerInfoArray[(int) TopPlayerInfo.Score], 
																							 	 tmpPlayerInfoArray[(int) TopPlayerInfo.Name],
																							 	 tmpPlayerInfoArray[(int) TopPlayerInfo.ImgURL]);
				topPlayerLocalList.Add(tmpTopPlayer);
			}
			
			isGPGSListLoadSuccess = true;
			return true;
		}
	}	
	#endregion

	#region Utility
	// separator with Custom parser
   	private string CombinePlayerInfo(string id, string rank, string score, string name, string url)
	{
		// Every field, including the last, is followed by the separator. A joined row therefore
		// splits into six parts with an empty sixth, and the fields stay at indexes 0 to 4.
		StringBuilder sb = new StringBuilder(100);
		sb.Append(id);
		sb.Append("!@><");
		sb.Append(rank);
		sb.Append("!@><");
		sb.Append(score);
		sb.Append("!@><");
		sb.Append(name);
		sb.Append("!@><");
		sb.Append(url);
		sb.Append("!@><");
		return sb.ToString();
	}
   
   	// divide strings of informations -> separator with !@><
   	private string[] SplitPlayerInfoString(string infoStr)
   	{
   		// StringSplitOptions.None keeps empty fields, so field positions stay fixed even when a
   		// value is empty.
   		return infoStr.Split(STRING_SEPARATORS, StringSplitOptions.None);
   	}
	#endregion
	
	#region Enums
	/// <summary>
	/// Field positions within a joined player string.
	/// </summary>
	private enum TopPlayerInfo
	{
		id		= 0,
		Rank	= 1,
		Score	= 2,
		Name	= 3,
		ImgURL	= 4,
	}
	#endregion
}
