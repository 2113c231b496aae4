using UnityEngine;
using Melmemex.Maincore.Helpers;

using GameCenter;
using PrineTro.IAP;

#if UNITY_ANDROID && !UNITY_EDITOR

using UHopeCrash;

#endif

public class RH_SocialGameService : MonoBehaviour 
{
	const string GOOGLE_PREFIX = "YOUR_GPGS_ID_PREFIX"; 
	const string ANDROID_PACKAGE_NAME = "com.melveno.melmemexStation.GPGMainActivity";

	public RHGameCenterAchievement achievementFunc { get; private set; }
	
	public VL_GooglePlayGameService googlePlayGameService = new VL_GooglePlayGameService();
	

	void Start()
	{
		// For achievement
		CreateAchievementObj();
				
		// Saving loading after service loading.
		RH_SaveLoadHelper saveLoader = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SaveLoadHelper>();
		saveLoader.Load(googlePlayGameService);
	}
	
	void CreateAchievementObj()
	{
		if (achievementFunc != null)
			return;
		
		achievementFunc = gameObject.AddComponent<RHGameCenterAchievement>();
	}
	
	#region [Common Function]

	public void Authenticate()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.ConnectGPGS(ANDROID_PACKAGE_NAME);
	}


	/// <summary>
	/// Callback function. Because the C# data type is dependent on the platform, communicate through String.
	/// </summary>
	/// <param name='userInfo'>
	/// User info.
	/// </param>
	public void FROMJAVA_SetUserInfo(string userInfo)
	{
		googlePlayGameService.SetUserInfo(userInfo);
	}
	
	/// <summary>
	/// Callback function. Because the C# data type is dependent on the platform, communicate through String.
	/// </summary>
	/// <param name='strPlayerInfo'>
	/// Top player information from public leader board.
	/// </param>
	public void FROMJAVA_SetTopPlayerList(string strPlayerInfo)
	{
		googlePlayGameService.SetTopPlayerList(strPlayerInfo);
	}
	
	/// <summary>
	/// Callback function. Because the C# data type is dependent on the platform, communicate through String.
	/// </summary>
	/// <param name='state'>
	/// System boolean bype.
	/// </param>
	public void FROMJAVA_LoadLeaderboardState(string state)
	{
		bool isSuccess = false;
		if(string.Compare(state, "Y") == 0)
		{
			isSuccess = true;
		}
		
		googlePlayGameService.UpdateTopPlayerList(isSuccess);
		
	}
	
	#endregion
	
	// ------------------- Call function ------------------------
	
	#region [Achievement]
	
	public void DisplayAchievementPage()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.DisplayAchievementPage();
	}
	
	public void UnlockAchievement(ACHIEVEMENT_ID achievementID)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		string achvID = GetAchievementID(achievementID);
		googlePlayGameService.UnlockAchievement(achvID);
	}
	
	public void SubmitAchievementScore(ACHIEVEMENT_ID achievementID, int submitScore)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		string achvID = GetAchievementID(achievementID);
		googlePlayGameService.SubmitAchievementScore(achvID, submitScore);
	}
	
	#endregion
	
	#region [LeaderBoard]
	
	public void DisplayLeaderboardPage()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.DisplayLeaderboardPage();
	}
	
	public void SubmitLeaderboardScore(LEADERBOARD_ID leaderboardID, int submitScore)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}

		string lbID = GetLeaderboardID(leaderboardID);
	
		googlePlayGameService.SubmitLeaderboardScore(lbID, submitScore);
	}
	
	public void RefreshLeaderBoardRankList(LEADERBOARD_ID leaderboardID)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}

		string lbID = GetLeaderboardID(leaderboardID);
		
		googlePlayGameService.RefreshLeaderboardScoreList(lbID);
	}
	
	#endregion
		
	#region [Gift]
	
	public void DisplayGiftSendPage()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.DisplayGiftSendPage();
	}
	
	public void DisplayGiftWishPage()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.DisplayGiftWishPage();
	}
	
	public void DisplayInBoxPage()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		googlePlayGameService.DisplayInBoxPage();
	}
	
	public void FROMJAVA_ReceiveGift(string result)
	{
		if(result.CompareTo("Y") == 0)
		{
			RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
			inventory.EarnCoin(10);			
		}
		else
		{
		}
	}
	
	public void FROMJAVA_WishSend(string result)
	{
		if(result.CompareTo("Y") == 0)
		{
		}
		else
		{			
		}
	}
	
	#endregion
	
	private string GetAchievementID(ACHIEVEMENT_ID achievementID)
	{
		return GOOGLE_PREFIX + achievementID.ToString();
	}
	
	private string GetLeaderboardID(LEADERBOARD_ID leaderboardID)
	{
		return GOOGLE_PREFIX + leaderboardID.ToString();
	}
	
}
