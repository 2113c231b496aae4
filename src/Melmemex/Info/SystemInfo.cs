/*
 * Answers unlock questions for channels and stages from the player's saved enable lists, and
 * exposes device and build details. Both classes keep the main manager passed to their
 * constructors. They read everything through it on every call and cache nothing, so results follow
 * the player data as it changes.
 */
using UnityEngine;
using Melmemex.Item;

namespace Melmemex.Info {
public class RH_Info_StateInfo
{
	// About StageInfo
	RHSMainManager mainMgr;
	
	public RH_Info_StateInfo(RHSMainManager mainManagerInstance)
	{
		mainMgr = mainManagerInstance;
	}
	
	public int TotalStarNumber
	{
		// Counts stars as the number of earned achievements, so each earned achievement is one
		// star.
		get{ return mainMgr.dataManager.playerData.playerInformation.earnedAchievementList.Count;}
	}	

	public bool isPracticeModeEnable
	{
		get{ return true;}
	}
	
	public bool isTrackPlayModeEnable
	{
		get{ return true;}
	}
	
	public bool isPremiumPack
	{
		get{ return mainMgr.inventoryHelper.PremiumPack; }
	}
	
	public STAGE_LOCK_STATE GetChannelLockStage(int channelID)
	{
		STAGE_LOCK_STATE resultState = STAGE_LOCK_STATE.Locked;
		// A channel is Unlocked if it is in the enabled channel list or its first stage (episode
		// 1, stage 1) is in the enabled stage list; otherwise it stays Locked.
		StageID targetStageID = RHUtil.Data.RHData.GetID(channelID, 1, 1);
		
		if(mainMgr.dataManager.playerData.playerInformation.enableChannelList.Contains(channelID) ||
			mainMgr.dataManager.playerData.playerInformation.enableStageList.Contains(targetStageID))
		{
			resultState = STAGE_LOCK_STATE.Unlocked;
		}
		
		// Default and MaxValue are only used for initializing, never returned.
		if(resultState == STAGE_LOCK_STATE.Default || resultState == STAGE_LOCK_STATE.MaxValue)
		{
			throw new System.Exception("Return value could not be Default or MaxValue of STAGE_LOCK_STATE.");
		}
		
        return resultState;
	}
	
	
	public STAGE_LOCK_STATE GetStageLockState(StageID stageID)
	{
		STAGE_LOCK_STATE resultState = STAGE_LOCK_STATE.Default;
		// Checks is stage is in enabled list or targetStage is enabled next stage
		if(mainMgr.dataManager.playerData.playerInformation.enableStageList.Contains(stageID))
		{
			resultState = STAGE_LOCK_STATE.Unlocked;
		}
		else if (StageID.GetDifferenceNumber(stageID, mainMgr.dataManager.playerData.playerInformation.MaxEnableStageID)==1)
		{
			resultState = STAGE_LOCK_STATE.CouldBeUnlocked;
		}
		else
		{
			resultState = STAGE_LOCK_STATE.Locked;
		}
		
		// Default and MaxValue are only used for initializing, never returned.
		if(resultState == STAGE_LOCK_STATE.Default || resultState == STAGE_LOCK_STATE.MaxValue)
		{
			throw new System.Exception("Return value could not be Default or MaxValue of STAGE_LOCK_STATE.");	
		}
		
		return resultState;
	}
	
	public STAGE_LOCK_STATE GetStageLockState(int channel, int episode, int stage)
	{
		StageID stageID = RHUtil.Data.RHData.GetID(channel, episode, stage);
		
		return  GetStageLockState(stageID);
	}
}

public class RH_Info_SystemInfo
{
	public const string clientVersion = "1.1";
	
	public bool IsRetirevedSaveData = false;
	
	public bool IsNetworkEnable = false;
	
	RHSMainManager mainMgr;
	
	public RH_Info_SystemInfo(RHSMainManager mainManagerInstance)
	{
		mainMgr = mainManagerInstance;
	}
	
	#region Id Methods
	public string UserID
	{
		get{ return SystemInfo.deviceUniqueIdentifier; }
	}

	public string AssetDataPath
	{
		get
		{
			// Appends a fixed Android asset bundle folder under Resources to Application.dataPath.
			return Application.dataPath+ "/Resources/AssetBundleBuild/Android";
		}
	}
	#endregion
}
}
