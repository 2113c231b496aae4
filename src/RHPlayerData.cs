/*
 * Holds the player's saved progress (PlayerInfo) and a sync value kept in PlayerPrefs. It saves
 * through the main manager's save helper and serializes PlayerInfo under the "gameStatement" key.
 * The parameterless constructor sets default progress and then replaces it with saved data when
 * some is found. PlayerInfo carries the unlock lists, medals, scores and notice lists, along with
 * small serializable value types used inside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Melmemex.Item;
using Melmemex.Interfaces;

public class RHPlayerData : IRH_Saveable
{
    private const string PLAYER_DATA_KEY = "PLAYER_DATA";
    private const string PLAYER_GAME_CENTER_ACHIVEMENT = "GAME_CENTER_ACHIVEMENET";

	private int _syncValue = 0;
	public int SyncValue
	{
		// The getter reads PlayerPrefs and stores the value through the setter, which writes the
		// same value back, before returning the cached field.
		get
		{
			SyncValue = PlayerPrefs.GetInt(RHPlayerPrefsKeys.SyncValue, 0);
			return _syncValue;
		}
		set
		{
			_syncValue = value;
			PlayerPrefs.SetInt(RHPlayerPrefsKeys.SyncValue, _syncValue);
		}
	}

	public float SyncFloatValue
	{
		get
		{
			// Scales the stored integer by -0.025, so a stored value of 4 gives -0.1.
			return SyncValue * -0.025f;
		}
	}

	private static class RHPlayerPrefsKeys
	{
		public const string SyncValue = "SyncValue";
		
	}

    /// <summary>
    /// Defaults are set first, so a player with no saved data keeps them and Load only overwrites
    /// them when saved data exists.
    /// </summary>
    public RHPlayerData()
    {
        InitializePlayerInfo();
        Load();
    }

    /// <summary>
    /// With false, playerInformation stays as the field initializer built it, in which only the
    /// lists set by the PlayerInfo constructor are non-null.
    /// </summary>
    public RHPlayerData(bool resetData)
    {
        if (resetData)
        {
            this.Reset();
        }
    }

    public List<ACHIEVEMENT_NAME> SocialAchievementList = new List<ACHIEVEMENT_NAME>();

    public PlayerInfo playerInformation = new PlayerInfo();

    protected void Reset()
    {
        InitializePlayerInfo();
        // Persists the fresh defaults at once, so an earlier save is overwritten.
        Save();
    }

    #region Save_Load

    public void Save()
    {
        RHSMainManager.Instance.saveLoadHelper.Save(this);
    }


    public void Load()
    {
        // The storage key joins the user ID with PlayerPrefsKey, which keeps data for different
        // users apart.
        Dictionary<string, string> dict = RHUtil.IO.RHDataIO.LoadData<Dictionary<string, string>>(Melmemex.Maincore.Helpers.RH_UserInfo.UserID + PlayerPrefsKey);
        if (dict != null)
        {
            SetValue(dict);
        }
    }

    #endregion Save_Load


    // When you add new field at PlayerInfo , reset value (probably null)
    public void InitializePlayerInfo()
    {
        // Reset

        playerInformation = new PlayerInfo()
        {
			// Reward
			reward_Item = ITEM_EFFECT_TYPE.Default,
			reward_BossStage = new List<string>(),
			
			// ShouldNotice
			shouldNotice_Notice = new List<NOTICE_MESSAGE>(),
			shouldNoticeNew_Track = new List<EpisodeID>(),
			shouldNoticeNew_Random = new List<LEVEL_OF_DIFFICULTY>(),    
			shouldNoticeNew_JukeBox = new List<EpisodeID>(),
			
			// Noticed			
			noticedNew_Track = new List<EpisodeID>(),
			noticedNew_Random = new List<LEVEL_OF_DIFFICULTY>(),
			noticedNew_JukeBox = new List<EpisodeID>(),
			
			
			medalInfo = new Dictionary<string, TRACK_ACHIEVEMENT>(),
			randomLevelBestScoreInfo = new Dictionary<LEVEL_OF_DIFFICULTY, List<BestScoreInfo>>(),
			noticeMessageNoticed = new List<NOTICE_MESSAGE>(),
			noticedAchievementList = new List<AchievementID>(),
			earnedAchievementList = new List<AchievementID>(),
			shouldNoticeAchievementList = new List<AchievementID>(),
           	 
			enableStageList = new List<StageID>(),
            enableGameModeList = new List<UI_SCENE_STATE>(),
            clearedStageList = new List<StageID>(),
            enableCharacterList = new List<CHARACTER>(),
            
          	enableRandomLevel = new List<LEVEL_OF_DIFFICULTY>(),
            enableTrackEpisode = new List<EpisodeID>(),
			enableHiddenTrack = new List<EpisodeID>(),
			
			lastClearedStage = RHUtil.Data.RHData.GetID(1, 1, 1),
			
			shouldNoticeTrackAchievement  = new Dictionary<string, bool>()
		};
		

		// This default progress unlocks channel 1, stage (1,1,1), the Episode and TrackPlay modes,
		// JULY_ANN and track episode (1,1), and marks track episodes (1,1) through (1,3) for
		// new-item notices.
		playerInformation.enableChannelList = new List<int> { 1 };
		

        playerInformation.enableStageList.Add(RHUtil.Data.RHData.GetID(1, 1, 1));
        
        playerInformation.enableGameModeList.Add(UI_SCENE_STATE.Episode);
        playerInformation.enableGameModeList.Add(UI_SCENE_STATE.TrackPlay);
        
        playerInformation.enableCharacterList.Add(CHARACTER.JULY_ANN);
        
        playerInformation.enableTrackEpisode.Add(RHUtil.Data.RHData.GetID(1, 1));
        
        //새롭게 업데이트 된 항목에대한 노티스
        playerInformation.shouldNoticeNew_Track.Add(RHUtil.Data.RHData.GetID(1, 1));

        playerInformation.shouldNoticeNew_Track.Add(RHUtil.Data.RHData.GetID(1, 2));
        playerInformation.shouldNoticeNew_Track.Add(RHUtil.Data.RHData.GetID(1, 3));

        playerInformation.volumeSettingInfo = new VolumeInfo()
        {
            master = 1.0f,
            sfx = 0.75f
        };
    }

    #region POST
    public string TargetURL
    {
        get
        {
            return null;
        }
    }

    public string PlayerPrefsKey
    {
        get
        {
            return "_PLAYER_DATA_";
        }
    }

    public Dictionary<string, string> GetPostMsg()
    {
        Dictionary<string, string> msgDict = new Dictionary<string, string>();

        // GetPostMsg and SetValue form a round trip: the whole PlayerInfo goes into one serialized
        // string under "gameStatement".
        msgDict.Add("gameStatement", RHUtil.IO.RHDataIO.GetSerializedStrin<PlayerInfo>(playerInformation));

        return msgDict;
    }

    public bool SetValue(Dictionary<string, string> valueDict)
    {
        // Replaces playerInformation entirely. A dictionary without "gameStatement" makes the
        // indexer throw a KeyNotFoundException.
        playerInformation = RHUtil.IO.RHDataIO.LoadFromSerializedString<PlayerInfo>(valueDict["gameStatement"]);

        return true;
    }
    #endregion POST
}

[System.Serializable]
public class PlayerInfo
{
    public PlayerInfo()
    {
		shouldNotice_Notice  = new List<NOTICE_MESSAGE>();
		
		enableStageList = new List<StageID>();
		
		shouldNoticeTrackAchievement = new Dictionary<string, bool>();
		enableChannelList = new List<int> { 1 };
	}
	
    /// <summary>
    /// Sorts clearedStageList in place, so reading this changes the list's order, and returns the
    /// last, highest element. An empty list yields stage (1,1,1).
    /// </summary>
    public StageID FinalProgressOnStageClear
    {
        get
        {
            if (clearedStageList.Count > 0)
            {
                clearedStageList.Sort();

                return clearedStageList[clearedStageList.Count - 1];
            }
            else
            {
                return RHUtil.Data.RHData.GetID(1, 1, 1);
            }
        }
    }

    public StageID MaxEnableStageID
    {
        get
        {
            // Also sorts in place. With an empty enableStageList the index is -1 and the indexer
            // throws an ArgumentOutOfRangeException.
            enableStageList.Sort();

            return enableStageList[enableStageList.Count - 1];
        }
    }


	#region Items 
	public int itemUsedCount = 0;
	#endregion Items
					   
	public int rankingModeClearedCount = 0;


    //CheckList
    //아이템에 대한 체크(추가되면, UpdateNoticeCheck에 추가 필요)     
    public ITEM_EFFECT_TYPE reward_Item;
    public int reward_Coin;
    public int reward_LP;

    public bool reward_AllStar;
	
	//OneMoreTimes에서의 보스스테이지리스트
	public List<string> reward_BossStage;

    //마지막 클리어한 스테이지
    public StageID lastClearedStage;
	

	
	public List<NOTICE_MESSAGE>		shouldNotice_Notice;
	public List<EpisodeID>			shouldNoticeNew_Track;
    public List<LEVEL_OF_DIFFICULTY> shouldNoticeNew_Random;
	public List<EpisodeID>			shouldNoticeNew_JukeBox;
	
	public List<EpisodeID>			noticedNew_Track;
    public List<LEVEL_OF_DIFFICULTY> noticedNew_Random;
	public List<EpisodeID>			noticedNew_JukeBox;

	
	//Settings
    public VolumeInfo volumeSettingInfo;


    //Track Play
    //각곡에 대한 메달
    public Dictionary<string, TRACK_ACHIEVEMENT> medalInfo;


    //Random Play
	//각 난이도에 대한점수
	public Dictionary<LEVEL_OF_DIFFICULTY, List<BestScoreInfo>> randomLevelBestScoreInfo;

    public List<NOTICE_MESSAGE> noticeMessageNoticed;

    //획득했으나 확인하지 않은 업적
    public List<AchievementID> noticedAchievementList;

    //획득한 업적
    public List<AchievementID> earnedAchievementList;

    //추가획득하여 확인이 필요한 업적
    public List<AchievementID> shouldNoticeAchievementList;
    

    //Game Content
    //획득한 스테이지에 대한 목록
    //Clear 여부와 관계없이 활성화된 스테이지
    public List<StageID> enableStageList;

    //클리어한 스테이지에 대한 기록
    public List<StageID> clearedStageList;
     

    //게임 모드
    //락해제 최초 플레이 -> 타이틀(커튼)/타이틀 다이얼로그(버블)/튜토리얼 다이얼로그(버블)의 분기점들을 활성화/블럭해야한다
    public List<UI_SCENE_STATE> enableGameModeList;

    //캐릭터 목록
    public List<CHARACTER> enableCharacterList;

    //해금된 특수 난이도
    //표시는 "?"(락 아이콘) 활성화는 "랭킹모드"와 연동
    public List<LEVEL_OF_DIFFICULTY> enableRandomLevel;
	
	//진행한 에피소드에 대한 기록
    //트랙플레이
    public List<EpisodeID> enableTrackEpisode;
	
	// 각 에피소드의 히든트랙
	// 해당 스테이지 클리어 및 트랙플레이 dialog starJump 스킬 일때문에 기록
	public List<EpisodeID> enableHiddenTrack;

    public Dictionary<string, bool> shouldNoticeTrackAchievement; //해당 트랙이 플레이할수 있으면 노티스 여부(true면 있음)

    //채널
    public List<int> enableChannelList;
}

[System.Serializable]
public struct BestScoreInfo : System.IComparable<BestScoreInfo>
{
    public int score;
    public CHARACTER character;


	#region IComparable[BestScoreInfo] Members

	/// <summary>
	/// Orders by score alone, so two entries with equal scores but different characters compare as
	/// 0. For example, 900 against 700 returns 1.
	/// </summary>
	public int CompareTo(BestScoreInfo toCompare)
	{
		if (this.score > toCompare.score)
		{
			return 1;
		}
		else if (this.score < toCompare.score)
		{
            return -1;
        }
        else
        {
           return 0;
        }
	}

	#endregion // IComparable[BestScoreInfo]
}

[Serializable]
public class VolumeInfo
{
    public float master;
    public float sfx;
}

[Serializable]
public struct StageAchievementInfo
{
    public bool earned;
    public bool shouldNotice;
}
