using UnityEngine;
using System;
using System.Collections.Generic;
using MelmemexInfo.Game;
using MelmemexInfo.Game.Song;
using RHUtil;
using RHUtil.Data;
using Melmemex.Info;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;
using Melmemex.Managers;
using PrineTro;

public class RHSMainManager
{
    // [Mandatory] Object initialize indicator.
    public bool gameDataLoaded = false;

    public bool isDebug;

    #region Operation stated variables.
    private MAIN_STATE _mainState;
    public int selectedStage;
    public SelectedStageInfo selectedStageInfo = new SelectedStageInfo();
    public STAGE_RESULT stageResult = new STAGE_RESULT();
    public StageStatus stageStatus = new StageStatus();

    // Game state holder : use for knowing where the game currently stayed at.
    public GAME_STATE gameState = GAME_STATE.Default;
    #endregion

    // Game property
    private static string gamePropertiesXmlPath = "GameXml/GameProperties";

    public bool playAborted = false;
    public bool debug_ResetSavingData;
    public bool debug_AutoPlay;
    public bool debug_UnlockAllStages;
    public bool uiManagerLoaded;

    /// <summary>
    /// Managers - Data
    /// Will be updated manually by certain scene changing processes.
    /// </summary>
    /// 
    // Information sink
    public SceneInfo sceneInfo = new SceneInfo();
    public RHDataManager dataManager = new RHDataManager();
    public Dictionary<Melmemex.Managers.SUB_MANAGER_TYPE, RH_SubManager> subManagerDict = new Dictionary<SUB_MANAGER_TYPE, RH_SubManager>();

    public bool isInitialized = false;

    public RH_S_MaincoreHelper maincoreHelper;
    public RH_Inventory inventoryHelper;
    public RH_UserInfo userInfoHelper;
    public RHUI_PopupManager popupManager;
    public RH_SaveLoadHelper saveLoadHelper;
    public RH_PopupWindowHelper popupWindowMananger;
    public RH_PurchaseHelper purchaseHelper;
    public RH_SocialGameService socialGameService;
    public AdMobManager adMobHelper;
    public RH_AssetBundleHelper assetBundleHelper;
    public RH_NetworkHelper networkHelper;

    RH_Info_StateInfo info_State;
    RH_Info_SystemInfo info_System;


    #region Event args
    public event Action<MAIN_STATE> onMainStateChanged;
    public event Action<GAME_STATE> onGameStateChanged;

    public MAIN_STATE mainState
    {
        get { return this._mainState; }
        set
        {
            if (this.onMainStateChanged != null && _mainState != value)
                this.onMainStateChanged(value);
            Debug.Log(value);
            this._mainState = value;
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    ///  Overrides constructor
    /// 
    /// - Creates instance that receives RATIPHAMMER Proto gameplay data and information.
    /// - Well-prepared for all subclasses & functions usage.
    /// - Use this with Singleton life-cycle approach. 
    /// </summary>
    private RHSMainManager() { }    // None Public - this class can be created inside of itself.
    #endregion

    #region Properties
    private static RHSMainManager _instance;
    private static object syncRoot = new object();
    private static bool initializingNow = false;

    /// <summary>
    /// Singleton instance property.
    /// Accessor only.
    /// </summary>
    public static RHSMainManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (syncRoot)
                {
                    _instance = new RHSMainManager();
                    _instance.Initialize();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Get total star number that player earned
    /// </summary>
    public int TotalStarNumber
    {
        get { return this.dataManager.playerData.playerInformation.earnedAchievementList.Count; }
    }

    /// <summary>
    /// ObjectInformation related with the game constant data
    /// </summary>
    public Melmemex.Info.RH_Info_StateInfo Info_State
    {
        get
        {
            if (info_State == null)
                info_State = new RH_Info_StateInfo(Instance);

            return info_State;
        }
    }
    
    public Melmemex.Info.RH_Info_SystemInfo Info_System
    {
        get {
            if (info_System == null)
                info_System = new RH_Info_SystemInfo(Instance);

            return info_System;
        }
    }
    #endregion

    #region Initializer
    private void Initialize()
    {
        if (Application.isPlaying)
            InitializeHelpers();

        this.ChangeGameState(GAME_STATE.NOT_IN_GAMEPLAY);
        isInitialized = true;
    }
    #endregion

    #region In-game status alteration
    /// <summary>
    /// Alter game state
    ///     First : change GAME_STATE enumeration value as passed argument.
    ///     Second : notify attached observers by whole.
    /// </summary>
    /// <param name="state">Defines the game state that you'd like to change.</param>
    public void ChangeGameState(GAME_STATE state)
    {
        if (this.gameState != state)
            this.gameState = state;

        // Notify all the observers of this 'GameState Change'.
        if (this.onGameStateChanged != null)
            this.onGameStateChanged(state);
    }
    #endregion

    #region Game Save & Load
    /// <summary>
    /// Pack up the play result data into new object then issue it at once.
    /// </summary>
    /// <returns>PlayResult struct object.</returns>
    public PlayResult GetPlayResult()
    {
        return new PlayResult
        {
            score = this.stageResult.score,
            maxCombo = this.stageResult.maxCombo,
            perpect = this.stageResult.perpect,
            great = this.stageResult.great,
            good = this.stageResult.good,
            bad = this.stageResult.bad,
            miss = this.stageResult.miss,
            coin = this.stageResult.coin
        };
    }

    /// <summary>
    /// Go to the result scene and save user information at once.
    /// </summary>
    public void GoResult()
    {
        if (stageResult.maxCombo == 1)
            stageResult.maxCombo = 0;

        this.playAborted = false;

        this.dataManager.SaveData();
        Application.LoadLevel("Lobby_Renewal");
        Time.timeScale = 1.0f;

        this.mainState = MAIN_STATE.RESULT;
        this.ChangeGameState(GAME_STATE.NOT_IN_GAMEPLAY);
    }

    /// <summary>
    /// Go to the lobby scene and zero-off all the game states once.
    /// </summary>
    public void GoLobby()
    {
        this.playAborted = true;

        Application.LoadLevel("Lobby_Renewal");
        Time.timeScale = 1.0f;

        this.ChangeGameState(GAME_STATE.NOT_IN_GAMEPLAY);
    }

    private void ResetGameStates()
    {
        this.selectedStageInfo = new SelectedStageInfo();
        this.stageResult = new STAGE_RESULT();
    }

    public void RestartStage()
    {
        this.stageResult = new STAGE_RESULT();

        Application.LoadLevel("AssetLoad");
    }

    public void RequestToLoadLevel(string sceneType)
    {
        Application.LoadLevel(sceneType);
    }

    public AsyncOperation RequestToLoadLevelAsync(string sceneType)
    {
        return Application.LoadLevelAsync(sceneType);
    }

    /// <summary>
    /// Gets the sync info. The number of 'clapping'
    /// </summary>
    /// <returns>int value index.</returns>
    public int GetSyncInfo()
    {
        return dataManager.playerData.SyncValue;
    }

    public void SetSyncInfo(int syncValue)
    {
        dataManager.playerData.SyncValue = syncValue;
    }

    public bool GetNewJukeBoxState(int channel, int episode)
    {
        return this.dataManager.GetNewJukeBoxState(channel, episode);
    }

    public void CheckNewJukeBoxState(int channel, int episode)
    {
        this.dataManager.CheckNewJukeBoxState(channel, episode);
    }

    public VolumeInfo GetVolumeInfo()
    {
        return dataManager.GetVolumeInfo();
    }

    public void SetVolumeInfo(VolumeInfo volumeInfo)
    {
        dataManager.SetVolumeInfo(volumeInfo);
    }

    public void SetVolumeInfo(float master, float sfx)
    {
        dataManager.SetVolumeInfo(master, sfx);
    }

    /// <summary>
    /// Gets the jukebox list. Provided jukebox track play list based on channel/episode.
    /// </summary>
    /// <returns>For list.</returns>
    /// <param name="channel">Channel.</param>
    /// <param name="episode">Episode.</param>
    public List<TrackPlayListInfo> GetJukeboxList(int channel, int episode)
    {
        return GetTrackList(channel, episode);
    }

    public ACTIVE_BUTTON GetGameModeActive(UI_SCENE_STATE sceneState)
    {
        return dataManager.GetModeEnabled(sceneState) ? ACTIVE_BUTTON.Active : ACTIVE_BUTTON.InActive;
    }

    /// <summary>
    /// Gets the random tip. Load tip message string randomly.
    /// </summary>
    /// <returns>String type message.</returns>
    public string GetRandomTipString()
    {
        return dataManager.stringHandler.GetRandomTipMessage();
    }

    /// <summary>
    /// Gets the stage song info. Loads information about the number which is on the stage.
    /// </summary>
    /// <returns>The stage song info array.</returns>
    /// <param name="channel">Channel.</param>
    /// <param name="episode">Episode.</param>
    /// <param name="stage">Stage.</param>
    public SongInfo[] GetStageSongInfo(int channel, int episode, int stage)
    {
        StageID id = RHData.GetID(channel, episode, stage);
        StageInfo info = this.dataManager.stageHandler.stageInfoData[id];

        SongInfo[] infoArr = new SongInfo[info.songIds.Length];

        for (int i = 0; i < info.songIds.Length; i++)
        {
            infoArr[i] = this.GetSongInfo(info.songIds[i]);
        }

        return infoArr;
    }

    /// <summary>
    /// The entrance of the stage "gameplay". Gets default needed data for initialization.
    /// </summary>
    public void StartStage()
    {
        this.mainState = MAIN_STATE.PLAYING;
        
        this.stageResult = new STAGE_RESULT();
        this.stageStatus = new StageStatus();

        Application.LoadLevel("AssetLoad");
    }
    #endregion

    #region Songs

    /// <summary>
    /// Closure for getting song info by string type id.
    /// </summary>
    /// <returns>SongInfo object.</returns>
    /// <param name="id">ID.</param>
    public SongInfo GetSongInfo(string id)
    {
        return this.dataManager.songHandler.songInfoData[id];
    }
    #endregion

    #region Initialize method

    private void InitializeHelpers()
    {
        if (maincoreHelper == null)
            maincoreHelper = RH_S_MaincoreHelper.Instance;

            if (userInfoHelper == null)
                this.userInfoHelper = maincoreHelper.AddHelper<RH_UserInfo>();

            if (saveLoadHelper == null)
                this.saveLoadHelper = maincoreHelper.AddHelper<RH_SaveLoadHelper>();

            if (inventoryHelper == null)
                this.inventoryHelper = maincoreHelper.AddHelper<RH_Inventory>();

            if (popupWindowMananger == null)
                this.popupWindowMananger = maincoreHelper.AddHelper<RH_PopupWindowHelper>();

            if (popupManager == null)
                this.popupManager = maincoreHelper.AddHelper<RHUI_PopupManager>();

            if (purchaseHelper == null)
                this.purchaseHelper = maincoreHelper.AddHelper<RH_PurchaseHelper>();

            if (socialGameService == null)
                this.socialGameService = maincoreHelper.AddHelper<RH_SocialGameService>();

            if (adMobHelper == null)
                this.adMobHelper = maincoreHelper.AddHelper<AdMobManager>();

            if (assetBundleHelper == null)
                this.assetBundleHelper = maincoreHelper.AddHelper<RH_AssetBundleHelper>();

            if (networkHelper == null)
                this.networkHelper = maincoreHelper.AddHelper<RH_NetworkHelper>();

        maincoreHelper.Initialize(_instance);
    }
    #endregion

    #region Random
    /// <summary>
    /// Random play community
    /// </summary>
    /// <param name="level">Determines random Level : previously called random kind.</param>
    public bool GetNewRandomState(LEVEL_OF_DIFFICULTY level)
    {
        return dataManager.GetNewRandomState(level);
    }

    /// <summary>
    /// Check the new random info that saved in the Mainmanager then determines the button state.
    /// </summary>
    /// <param name="level">Level data type that handled.</param>
    public void CheckNewRandomState(LEVEL_OF_DIFFICULTY level)
    {
        dataManager.CheckNewRandomState(level);
    }

    public void StartRandomStage(CHARACTER character, LEVEL_OF_DIFFICULTY difficulty)
    {
        ResetGameStates();

        List<SongInfo> list = new List<SongInfo>();

        foreach (string songID in dataManager.randomHandler.GetRandomSongIds(difficulty))
        {
            list.Add(dataManager.songHandler.songInfoData[songID]);
        }

        BACKGROUND bg = BACKGROUND.Cherryblossom;

        switch (difficulty)
        {
            case LEVEL_OF_DIFFICULTY.Easy:
            case LEVEL_OF_DIFFICULTY.Normal:
            case LEVEL_OF_DIFFICULTY.Hard:
            case LEVEL_OF_DIFFICULTY.Shuffle:

                var bgArray = EnumUtil<BACKGROUND>.GetEnumList(new BACKGROUND[]
                    {
                        BACKGROUND.Default, BACKGROUND.MaxValue, 
                        BACKGROUND.SexyAnn, BACKGROUND.Buddahandsome, 
                        BACKGROUND.MiniAnn, BACKGROUND.RockSprit, BACKGROUND.zdragon
                    })
                    .ToArray();

                bg = bgArray[UnityEngine.Random.Range(0, bgArray.Length)];
                selectedStageInfo.startSceneNumber = 1;
                break;
        }
        
        selectedStageInfo.character = character;
        selectedStageInfo.manager = PlayerCharacterInfo.infoDict[character].defaultManager;
        selectedStageInfo.background = bg;
        selectedStageInfo.songInfo = list.ToArray();
        selectedStageInfo.sceneCount = list.Count;
        selectedStageInfo.sceneState = UI_SCENE_STATE.RandomPlay;
        selectedStageInfo.randomLevel = difficulty;

        Application.LoadLevel("AssetLoad");
    }

    /// <summary>
    /// Overload : gets random stage information
    ///     Returns RandomStageInfo based on each LEVEL_OF_DIFFICULTY
    /// </summary>
    /// <returns>The random stage info.</returns>
    /// <param name="difficulty">Determines LEVEL_OF_DIFFICULTY</param>
    public RandomStageInfo GetRandomStageInfo(LEVEL_OF_DIFFICULTY difficulty)
    {
        RandomStageInfo info = new RandomStageInfo();
        int bestScore = dataManager.GetRandomBestScores(difficulty)[0].score;
        info.bestScore = String.Format("{0:N0}", bestScore);

        switch (difficulty)
        {
            case LEVEL_OF_DIFFICULTY.Easy:
            case LEVEL_OF_DIFFICULTY.Normal:
            case LEVEL_OF_DIFFICULTY.Hard:
                info.trackCount = "3 Tracks";
                break;

            case LEVEL_OF_DIFFICULTY.Shuffle:
                info.trackCount = "5 Tracks";
                break;
        }

        return info;
    }
    #endregion

    #region Game story episode
    public void StartStoryStage(int channel, int episode, int stage)
    {
        CHARACTER character = CHARACTER.Default;
        BACKGROUND background = BACKGROUND.Default;

        StageID stageID = RHData.GetID(channel, episode, stage);
        StageInfo sInfo = dataManager.stageHandler.stageInfoData[stageID];
        SongInfo[] songInfos = new SongInfo[sInfo.songIds.Length];

        for (int i = 0; i < sInfo.songIds.Length; i++)
            songInfos[i] = dataManager.songHandler.songInfoData[sInfo.songIds[i]];

        ResetGameStates();

        switch (channel)
        {
            default:
            case 1:
                character = CHARACTER.JULY_ANN;

                if (channel == 1 && episode == 1 && stage == 5)
                    background = BACKGROUND.MiniAnn;
                else 
                    background = songInfos[0].bossStage ? BACKGROUND.MiniAnn : BACKGROUND.SexyAnn;
                break;

            case 2:
                character = CHARACTER.MC_WAYNE;
                background = songInfos[0].bossStage ? BACKGROUND.RockSprit : BACKGROUND.Buddahandsome;
                break;

            case 3:
                character = CHARACTER.SIMPLEY_LITA;
                background = songInfos[0].bossStage ? BACKGROUND.zdragon : BACKGROUND.Cherryblossom;
                break;

            case 4:
                character = CHARACTER.DJ_NUMI;
                background = songInfos[0].bossStage ? BACKGROUND.Yingyang : BACKGROUND.Shine;
                break;
        }

        selectedStageInfo.character = character;
        selectedStageInfo.manager = PlayerCharacterInfo.infoDict[character].defaultManager;
        selectedStageInfo.songInfo = songInfos;
        selectedStageInfo.background = background;
        selectedStageInfo.sceneCount = sInfo.sceneCount;
        selectedStageInfo.startSceneNumber = sInfo.startSceneNumber;
        selectedStageInfo.stageID = stageID;
        selectedStageInfo.sceneState = UI_SCENE_STATE.Episode;

        selectedStageInfo.achievementInfoList = GetStoryAchievementInfo(channel, episode, stage);
        selectedStageInfo.dialogueAtStart = sInfo.dialogueStart;
        selectedStageInfo.dialogueAtEnd = sInfo.dialogueEnd;

        if (channel == 1 && episode == 1)
            Application.LoadLevel("tutorial");
        else
            Application.LoadLevel("AssetLoad");
    }

    public StoryPlayListInfo GetStoryArchivementCount(int channel, int episode, int stage, bool markAsDisplayed)
    {
        StoryPlayListInfo info = new StoryPlayListInfo();
        info.achievementCount = dataManager.GetEarnedAchievementCount(RHData.GetID(channel, episode, stage));
        info.notDisplayedCount = dataManager.GetShouldNoticeCount(RHData.GetID(channel, episode, stage));
        return info;
    }

    public List<AchievementInfo> GetStoryAchievementInfo(int channel, int episode, int stage)
    {
        return this.dataManager.GetStoryAchievementInfo(channel, episode, stage);
    }

    /// <summary>
    /// Overload Method.
    /// 
    /// Gets story achievement information as using the selectedStageInfo without passing any arguments
    /// </summary>
    public List<AchievementInfo> GetStoryAchievementInfo()
    {
        int channel = this.selectedStageInfo.stageID.channel;
        int epiosde = this.selectedStageInfo.stageID.episode;
        int stage = this.selectedStageInfo.stageID.stage;

        return GetStoryAchievementInfo(channel, epiosde, stage);
    }

    /// <summary>
    /// Checks the story achievement info.
    /// </summary>
    /// <param name="channel">Channel.</param>
    /// <param name="episode">Episode.</param>
    /// <param name="stage">Stage.</param>
    public void CheckStoryAchievementInfo(int channel, int episode, int stage)
    {
        StageID stageID = RHData.GetID(channel, episode, stage);

        this.dataManager.CheckStoryAchievementInfo(stageID);
    }

    public void CheckStoryAchievementInfo(StageID stageID, int count)
    {
        this.dataManager.CheckStoryAchievementInfo(stageID, count);
    }

    public void CheckStoryAchievementInfo(int channel, int episode, int stage, int count)
    {
        StageID stageID = RHData.GetID(channel, episode, stage);

        CheckStoryAchievementInfo(stageID, count);
    }
    #endregion

    #region Check Stage enabling
    public bool GetStoryStageEnabled(int channel, int episode, int stage)
    {
        bool enabled = false;

        if (this.debug_UnlockAllStages)
            return true;

        enabled = this.dataManager.GetEnableStage(RHData.GetID(channel, episode, stage));
        return enabled;
    }
    #endregion

    #region Track mode community
    public void StartTrackPlay(CHARACTER character, string songID)
    {
        ResetGameStates();

        selectedStageInfo.character = character;
        selectedStageInfo.manager = PlayerCharacterInfo.infoDict[character].defaultManager;
        selectedStageInfo.songInfo = new SongInfo[] { dataManager.songHandler.songInfoData[songID] };
        selectedStageInfo.background = selectedStageInfo.songInfo[0].backGround;
        selectedStageInfo.startSceneNumber = selectedStageInfo.songInfo[0].bossStage ? 1 : UnityEngine.Random.Range(1, 6);
        selectedStageInfo.sceneCount = 1;
        selectedStageInfo.sceneState = UI_SCENE_STATE.TrackPlay;
        
        selectedStageInfo.trackPlayInfo = dataManager.trackHandler.trackInfoCache[songID];

        Application.LoadLevel("AssetLoad");
    }

    public List<TrackPlayListInfo> GetTrackList(int channel, int episode)
    {
        return this.dataManager.GetTrackList(channel, episode);
    }

    /// <summary>
    /// check the new track info that saved in the Mainmanager then determines the button state
    /// </summary>
    /// <returns><c>true</c>, if new track state was gotten, <c>false</c> otherwise.</returns>
    /// <param name="channel">Channel.</param>
    /// <param name="episode">Episode.</param>
    public bool GetNewTrackState(int channel, int episode)
    {
        return dataManager.GetNewTrackState(channel, episode);
    }

    /// <summary>
    /// Loads the new track info from the dataManager then issue
    /// 
    /// dataManager.CheckNewTrackState is the mean.
    /// </summary>
    /// <param name="channel">Channel.</param>
    /// <param name="episode">Episode.</param>
    public void CheckNewTrackState(int channel, int episode)
    {
        this.dataManager.CheckNewTrackState(channel, episode);
    }
    #endregion

    public bool GetEnableCharacter(CHARACTER character)
    {
        return dataManager.GetEnableCharacter(character);
    }
}
