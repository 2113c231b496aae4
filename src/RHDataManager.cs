/*
 * Holds the game's static data handlers and the player's saved progress, and applies the rules for
 * what each clear unlocks and rewards. Construction creates the handlers, then loads a resource
 * XML that names the song, stage, track and random data files plus two resource paths, and
 * InitializeHandlers passes these to the handlers. Story stages, tracks and random levels report a
 * clear through StageCleared, TrackCleared or RandomCleared. These consult the fixed dictionaries
 * below and write unlocks, rewards and pending notices into playerData.playerInformation. UI code
 * reads those lists through the Get methods and marks entries as seen through the Check methods,
 * which move them from pending lists to noticed lists.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using GameCenter;
using Melmemex.Item;
using Melmemex.UI;
using RHUtil;
using RHUtil.Data;

/// <summary>
/// ゲームデータ管理
/// </summary>
public class RHDataManager {
	/// <summary>
	/// デフォルトで取得するゲームのデータが格納されているファイルのパス
	/// </summary>
	private const string GameXmlPath = "GameXml/GameProperties";

	/// <summary>
	/// 曲情報を管理するハンドラ
	/// </summary>
	public RHSongHandler songHandler;
	/// <summary>
	/// ステージ情報を管理するハンドラ
	/// </summary>
	public RHStageHandler stageHandler;
	/// <summary>
	/// トラック情報を管理するハンドラ
	/// </summary>
	public RHTrackHandler trackHandler;
	/// <summary>
	/// ランダムレベル情報を管理するハンドラ
	/// </summary>
	public RHRandomHandler randomHandler;
	/// <summary>
	/// 文字列情報を管理するハンドラ
	/// </summary>
    public RHStringHandler stringHandler;
	/// <summary>
	/// プレイヤーデータを管理するハンドラ
	/// </summary>
	public RHPlayerData playerData;

	/// <summary>
	/// 現在プレイ可能なステージのID
	/// </summary>
	public StageID avableStageID;

	/// <summary>
	/// 文字列情報が格納されているファイルのパス
	/// </summary>
	private string stringXmlFileName;

	/// <summary>
	/// ゲームのデータが格納されているファイル名のリスト
	/// </summary>
	private string[] InfoElementNameList = new string[] {
		"SongInfo",
		"StageInfo",
		"TrackInfo",
		"RandomInfo"
	};

    /// <summary>
    /// Keys are four-character strings paired with episode IDs built from (channel, episode) by
    /// RHData.GetID; the table is fixed at construction.
    /// </summary>
    private Dictionary<string, EpisodeID> hiddenSongUnlock = new Dictionary<string, EpisodeID>() {
		{ "0115", RHData.GetID(1, 3) },
		{ "0215", RHData.GetID(2, 3) },
		{ "0315", RHData.GetID(3, 3) },
    };
	// 非表示PracticeModeを解放した時の通知メッセージ
	private Dictionary<string, NOTICE_MESSAGE> hiddenSongUnlockMsg = new Dictionary<string, NOTICE_MESSAGE>() {
	};


	#region チュートリアル解放、ゲームモード解放、トラックエピソード解放、ランダムレベル解放

	// チュートリアルを解放するTrack16-5クリア時
    private Dictionary<StageID, NOTICE_MESSAGE> tutorialUnlockStage = new Dictionary<StageID, NOTICE_MESSAGE>() {
    };
	// ゲームモードを解放するTrack16-5クリア時
    private Dictionary<StageID, UI_SCENE_STATE> modeUnlockStage = new Dictionary<StageID, UI_SCENE_STATE>() {
        { RHData.GetID(2, 3, 5), UI_SCENE_STATE.RandomPlay},
    };
	// ゲームモード解放時の通知メッセージ
    private Dictionary<UI_SCENE_STATE, NOTICE_MESSAGE> modeUnlockMessageEnum = new Dictionary<UI_SCENE_STATE, NOTICE_MESSAGE>() {
        { UI_SCENE_STATE.RandomPlay, NOTICE_MESSAGE.rankingModeOpened},
    };
	// トラックエピソードを解放するストーリートラッククリア時
    private Dictionary<StageID, EpisodeID> trackEpisodeUnlockStage = new Dictionary<StageID, EpisodeID>() {
        { RHData.GetID(1, 1, 5), RHData.GetID(1, 2)},
        { RHData.GetID(1, 2, 5), RHData.GetID(1, 3)},
        { RHData.GetID(1, 3, 5), RHData.GetID(2, 1)},
        { RHData.GetID(2, 1, 5), RHData.GetID(2, 2)},
        { RHData.GetID(2, 2, 5), RHData.GetID(2, 3)},
        { RHData.GetID(2, 3, 5), RHData.GetID(3, 1)},
        { RHData.GetID(3, 1, 5), RHData.GetID(3, 2)},
        { RHData.GetID(3, 2, 5), RHData.GetID(3, 3)},
        { RHData.GetID(3, 3, 5), RHData.GetID(4, 1)},
        { RHData.GetID(4, 1, 5), RHData.GetID(4, 2)},
        { RHData.GetID(4, 2, 5), RHData.GetID(4, 3)},
	};
	// トラックエピソード解放時の通知メッセージ
	private Dictionary<EpisodeID, NOTICE_MESSAGE> trackEpisodeUnlockMessageEnum = new Dictionary<EpisodeID, NOTICE_MESSAGE>() {
        { RHData.GetID(1, 2), NOTICE_MESSAGE.practiceMode_AnnOpened},
        { RHData.GetID(1, 3), NOTICE_MESSAGE.practiceMode_AnnOpened},
        { RHData.GetID(2, 1), NOTICE_MESSAGE.practiceMode_WayneOpened},
        { RHData.GetID(2, 2), NOTICE_MESSAGE.practiceMode_WayneOpened},
        { RHData.GetID(2, 3), NOTICE_MESSAGE.practiceMode_WayneOpened},
        { RHData.GetID(3, 1), NOTICE_MESSAGE.practiceMode_LitaOpened},
        { RHData.GetID(3, 2), NOTICE_MESSAGE.practiceMode_LitaOpened},
        { RHData.GetID(3, 3), NOTICE_MESSAGE.practiceMode_LitaOpened},
        { RHData.GetID(4, 1), NOTICE_MESSAGE.practiceMode_NumiOpened},
        { RHData.GetID(4, 2), NOTICE_MESSAGE.practiceMode_NumiOpened},
        { RHData.GetID(4, 3), NOTICE_MESSAGE.practiceMode_NumiOpened},
	};
	// ランダムレベルを解放するストーリートラッククリア時
    private Dictionary<StageID, List<LEVEL_OF_DIFFICULTY>> randomLevelUnlockStage = new Dictionary<StageID, List<LEVEL_OF_DIFFICULTY>>() {
        { RHData.GetID(2, 3, 5), new List<LEVEL_OF_DIFFICULTY>(){LEVEL_OF_DIFFICULTY.Normal, LEVEL_OF_DIFFICULTY.Easy}},
        { RHData.GetID(3, 3, 5), new List<LEVEL_OF_DIFFICULTY>(){LEVEL_OF_DIFFICULTY.Hard, LEVEL_OF_DIFFICULTY.Shuffle}},
    };
	// ランダムレベル解放時の通知メッセージ
    private Dictionary<LEVEL_OF_DIFFICULTY, NOTICE_MESSAGE> randomLevelUnlockMessageEnum = new Dictionary<LEVEL_OF_DIFFICULTY, NOTICE_MESSAGE>() {
        { LEVEL_OF_DIFFICULTY.Hard, NOTICE_MESSAGE.rankingModeOpened},
    };

	/// <summary>
	/// チャンネル開放時の通知メッセージ
	/// </summary>
	public Dictionary<int, NOTICE_MESSAGE> ChannelOpenMessageDict = new Dictionary<int, NOTICE_MESSAGE>() {
		{ 2, NOTICE_MESSAGE.channelOpened_2 },
		{ 3, NOTICE_MESSAGE.channelOpened_3 },
		{ 4, NOTICE_MESSAGE.channelOpened_4 },		
	};

	#endregion


	#region 報酬

	/// <summary>
    /// 報酬のチケットの枚数(ストーリートラック)
    /// </summary>
    private Dictionary<TRACK_ACHIEVEMENT, int> Reward_TrackPlayMedal = new Dictionary<TRACK_ACHIEVEMENT, int>() {
        { TRACK_ACHIEVEMENT.Bronze, 50},
        { TRACK_ACHIEVEMENT.Silver, 150},
        { TRACK_ACHIEVEMENT.Gold, 300},
    };
	// トラック報酬を獲得した時の通知メッセージ
	private Dictionary<TRACK_ACHIEVEMENT, NOTICE_MESSAGE> NoticeMsgTrackPlayReward = new Dictionary<TRACK_ACHIEVEMENT, NOTICE_MESSAGE>() {
		{ TRACK_ACHIEVEMENT.Bronze, NOTICE_MESSAGE.medalReward_Bronze},
		{ TRACK_ACHIEVEMENT.Silver, NOTICE_MESSAGE.medalReward_Silver},
        { TRACK_ACHIEVEMENT.Gold, NOTICE_MESSAGE.medalReward_Gold},
    };

    /// <summary>
    /// Items handed out by UpdateReward_Item on a stage's first clear; each listed stage yields two
    /// units of its item, because that method calls EarnItem twice.
    /// </summary>
    private Dictionary<StageID, ITEM_EFFECT_TYPE> Reward_ItemPresent = new Dictionary<StageID, ITEM_EFFECT_TYPE>() {
        { new StageID(1, 1, 1), ITEM_EFFECT_TYPE.PerfectLife},
        { new StageID(1, 1, 2), ITEM_EFFECT_TYPE.HammersHigh},
        { new StageID(1, 1, 3), ITEM_EFFECT_TYPE.ComboShield},
        { new StageID(1, 1, 4), ITEM_EFFECT_TYPE.EasyListening},
    };

    /// <summary>
    /// Coins granted by UpdateReward_Coin on a stage's first clear, keyed by (channel, episode,
    /// stage); for example, first clearing (2,3,5) earns 2000 and queues Get_Coin.
    /// </summary>
    private Dictionary<StageID, int> Reward_CoinPresent = new Dictionary<StageID, int>() {
        { new StageID(1, 2, 5), 500},
        { new StageID(2, 1, 5), 1000},
        { new StageID(2, 2, 5), 1000},
        { new StageID(2, 3, 5), 2000},
        { new StageID(3, 1, 5), 1500},
        { new StageID(3, 2, 5), 1500},
        { new StageID(3, 3, 5), 3000},
        { new StageID(4, 1, 5), 2000},
        { new StageID(4, 2, 5), 2000},
    };
    /// <summary>
    /// LP granted by UpdateReward_LP on a first clear; reward_LP then holds the latest amount, for
    /// example 3 after first clearing (4,3,5).
    /// </summary>
    private Dictionary<StageID, int> Reward_LpPresent = new Dictionary<StageID, int>() {
        { new StageID(1, 1, 5), 2},
        { new StageID(1, 3, 5), 1},
        { new StageID(4, 3, 5), 3},
    };

    /// <summary>
    /// Characters that UpdateCharacterState unlocks once the key stage is in clearedStageList; each
    /// character's notice is looked up in characterUnlockMessageEnum, so every value here needs an
    /// entry there.
    /// </summary>
    private Dictionary<StageID, CHARACTER> Reward_Character = new Dictionary<StageID, CHARACTER>() {
        { new StageID(2, 3, 5), CHARACTER.MC_WAYNE},
        { new StageID(3, 3, 5), CHARACTER.SIMPLEY_LITA},
        { new StageID(4, 3, 5), CHARACTER.DJ_NUMI},
    };
    // キャラクター解放時の通知メッセージ
    private Dictionary<CHARACTER, NOTICE_MESSAGE> characterUnlockMessageEnum = new Dictionary<CHARACTER, NOTICE_MESSAGE>() {
        { CHARACTER.MC_WAYNE, NOTICE_MESSAGE.characterOpened_Wayne},
        { CHARACTER.SIMPLEY_LITA, NOTICE_MESSAGE.characterOpened_Lita},
        { CHARACTER.DJ_NUMI, NOTICE_MESSAGE.characterOpened_Numi},
    };

	/// <summary>
	/// Maps a total star count threshold to the channel it opens, read by UpdateChannelOpen; each
	/// channel value must also be a key in ChannelOpenMessageDict. Example: 75 stars meets the 30
	/// and 70 thresholds, so channels 2 and 3 open.
	/// </summary>
	public Dictionary<int, int> ChannelOpenStarCountDict = new Dictionary<int, int>() {
		{ 30, 2 },
		{ 70, 3 },
		{ 120, 4 },		
	};
	
	#endregion


	#region コンストラクタ

	/// <summary>
	/// 各種ハンドラを生成してゲームデータを読み込む
	/// </summary>
	public RHDataManager() {
		// Every handler and playerData is created before LoadXml, because InitializeHandlers
		// writes paths into songHandler and calls each handler's load method.
		songHandler = new RHSongHandler();
		stageHandler = new RHStageHandler();
		trackHandler = new RHTrackHandler();
		randomHandler = new RHRandomHandler();
		stringHandler = new RHStringHandler();
		playerData = new RHPlayerData();
		avableStageID = new StageID();
		stringXmlFileName = string.Empty;
		LoadXml(GameXmlPath);
	}

	/// <summary>
	/// 各種ハンドラを生成してゲームデータを読み込む（言語指定）
	/// </summary>
	/// <param name="language"></param>
	public RHDataManager(SYSTEM_LANGUAGE language) {
		// Same steps in the same order as the parameterless constructor, loading the same
		// GameXmlPath resource.
		songHandler = new RHSongHandler();
		stageHandler = new RHStageHandler();
		trackHandler = new RHTrackHandler();
		randomHandler = new RHRandomHandler();
		stringHandler = new RHStringHandler();
		playerData = new RHPlayerData();
		avableStageID = new StageID();
		stringXmlFileName = string.Empty;
		LoadXml(GameXmlPath);
	}

	#endregion

	
	#region ゲーム設定関係

	/// <summary>
	/// プレイヤーがゲームモード開放が開放されているか
	/// </summary>
	/// <returns></returns>
	public bool GetModeEnabled(UI_SCENE_STATE sceneState) {
		// The list is filled by UpdateModeState once a stage in modeUnlockStage has been cleared.
		return playerData.playerInformation.enableGameModeList.Contains(sceneState);
    }
    	

	/// <summary>
	/// チュートリアル通知を更新する
	/// </summary>
	protected void UpdateTutorialState() {
        // Scans every tutorial-unlocking stage; a notice is queued when its stage is cleared and
        // the message has not been marked seen through CheckNoticeMessage_Noticed.
        foreach (StageID stageID in tutorialUnlockStage.Keys) {
            if (playerData.playerInformation.clearedStageList.Contains(stageID) && !playerData.playerInformation.noticeMessageNoticed.Contains(tutorialUnlockStage[stageID])) {
                NOTICE_MESSAGE noticeEnum = tutorialUnlockStage[stageID];
                playerData.playerInformation.shouldNotice_Notice.Add(noticeEnum);
            }
        }
    }
    /**
	 * チュートリアル通知を更新する
     */
	protected void UpdateTutorialState(StageID stageID) {
        // Runs the full scan only when the given stage is one that unlocks a tutorial, so ordinary
        // clears skip the loop.
        if (tutorialUnlockStage.ContainsKey(stageID)) {
			UpdateTutorialState();
        }
    }


	/// <summary>
	/// ゲームモード通知を更新する
	/// </summary>
	protected void UpdateModeState() {
        // For each unlocking stage that is cleared and whose mode is not yet enabled, enables the
        // mode and queues its message; the enabled check keeps a mode from being added or
        // announced twice. Example: once (2,3,5) is cleared, RandomPlay is enabled and
        // rankingModeOpened is queued. Every mode value needs an entry in modeUnlockMessageEnum
        // for the lookup to succeed.
        foreach (StageID stageID in modeUnlockStage.Keys) {
            if (playerData.playerInformation.clearedStageList.Contains(stageID) && !playerData.playerInformation.enableGameModeList.Contains(modeUnlockStage[stageID])) {
                UI_SCENE_STATE modeEnum = modeUnlockStage[stageID];
                playerData.playerInformation.enableGameModeList.Add(modeEnum);
				playerData.playerInformation.shouldNotice_Notice.Add(modeUnlockMessageEnum[modeEnum]);
            }
        }
    }
	/// <summary>
	/// ゲームモード通知を更新する
	/// </summary>
	/// <param name="stageID"></param>
	protected void UpdateModeState(StageID stageID) {
        // Runs the full mode scan only when the given stage is a key of modeUnlockStage.
        if (modeUnlockStage.ContainsKey(stageID)) {
			UpdateModeState();
        }
    }
	

	/// <summary>
	/// トラックエピソードのアンロック状態を更新する
	/// </summary>
	/// <param name="id"></param>
	public void UpdateTrackEpisode(StageID id, Action<NOTICE_MESSAGE> result = null) {
        // Walks every story-end stage that unlocks a track episode. An episode unlocks only when
        // its key stage is cleared, the channel of the following stage ID is enabled, and the
        // episode is not already enabled.
        foreach (StageID stageID in trackEpisodeUnlockStage.Keys) {
            // Takes the channel of the stage one step after the key in StageID's integer encoding,
            // so the unlock also waits on that channel having been opened by stars.
            int nextChannelID = StageID.EncodeIntToStageID(stageID.DecodeStageIDToInt() + 1).channel;
            if (nextChannelID == 5) {
				// Channel4のエピソードは全部開放されたので、Channel4がOpenしているかどううかでチェックする
                nextChannelID = 4;
            }
            if (playerData.playerInformation.clearedStageList.Contains(stageID) && playerData.playerInformation.enableChannelList.Contains(nextChannelID) && !playerData.playerInformation.enableTrackEpisode.Contains(trackEpisodeUnlockStage[stageID])) {
                EpisodeID episodeID = trackEpisodeUnlockStage[stageID];
                playerData.playerInformation.enableTrackEpisode.Add(episodeID);
                NOTICE_MESSAGE noticeEnum = trackEpisodeUnlockMessageEnum[episodeID];
                // メッセージが渡されたときは、そのメッセージを通知する
                if (result != null) {
                    // With a callback, the first newly unlocked episode is reported and the method
                    // returns at once, so one call unlocks at most one episode and queues neither
                    // the notice nor the New flag.
                    result(noticeEnum);
                    return;
                } else {
					// Without a callback, every qualifying episode is unlocked in this pass, its
					// notice is queued for the message box, and the episode is flagged New for the
					// track list.
					playerData.playerInformation.shouldNotice_Notice.Add(noticeEnum);
					playerData.playerInformation.shouldNoticeNew_Track.Add(trackEpisodeUnlockStage[stageID]);
				}
            }
        }
        // 渡されたメッセージがない場合はデフォルトのメッセージを通知する
        if (result != null) { result(NOTICE_MESSAGE.Default); }
    }
	

	/// <summary>
	/// 前回プレイしたステージを取得する
	/// </summary>
	/// <returns></returns>
	public StageID GetLastPlayedStage() {
		// lastClearedStage is written by SetLastPlayedStage, which StageCleared calls on every
		// story clear.
		return playerData.playerInformation.lastClearedStage;
	}

    /// <summary>
    /// 前回プレイしたステージを保存する
    /// </summary>
    /// <param name="stageID">Stage I.</param>
    public void SetLastPlayedStage(StageID stageID) {
        playerData.playerInformation.lastClearedStage = stageID;
    }


	/// <summary>
	/// ボリュームの情報を取得する
	/// </summary>
	/// <returns></returns>
	public VolumeInfo GetVolumeInfo() {
		return playerData.playerInformation.volumeSettingInfo;
	}
	/// <summary>
	/// ボリュームの情報を保存する
	/// </summary>
	/// <param name="volumeInfo"></param>
	public void SetVolumeInfo(VolumeInfo volumeInfo) {
		// Copies only master and sfx into the stored settings instead of replacing them, so any
		// other stored volume fields are kept.
		playerData.playerInformation.volumeSettingInfo.master = volumeInfo.master;
		playerData.playerInformation.volumeSettingInfo.sfx = volumeInfo.sfx;
	}
	/// <summary>
	/// ボリュームの情報を保存する
	/// </summary>
	public void SetVolumeInfo(float masterVolume, float sfxVolume) {
		// Wraps the two floats in a new VolumeInfo and reuses the overload above, so only those
		// two values reach the saved settings.
		VolumeInfo volumeInfo = new VolumeInfo();
		volumeInfo.master = masterVolume;
		volumeInfo.sfx = sfxVolume;
		SetVolumeInfo(volumeInfo);
	}


	/// <summary>
	/// 通知一覧(MessageBox)から通知を削除する
	/// </summary>
	/// <param name="messageType"></param>
	public void CheckNoticeMessage_Noticed(NOTICE_MESSAGE messageType) {
		// Moves a message from the pending list to the noticed list only if it is pending.
		// UpdateTutorialState, CheckReview, UpdateAllAchievementGet, UpdateReward_AllStageClear
		// and UpdateAllTrackGold consult the noticed list to avoid queuing a message again.
		if (playerData.playerInformation.shouldNotice_Notice.Contains(messageType)) {
			playerData.playerInformation.noticeMessageNoticed.Add(messageType);
			playerData.playerInformation.shouldNotice_Notice.Remove(messageType);
		}
	}
	/// <summary>
	/// 通知一覧(MessageBox)を取得する
	/// </summary>
	/// <returns></returns>
	public List<NOTICE_MESSAGE> GetNoticeList() {
		// Returns the stored list itself, not a copy, so changes the caller makes alter the
		// pending notices.
		return playerData.playerInformation.shouldNotice_Notice;
	}
	/// <summary>
	/// NOTICE_MESSAGEから表示文字列ぼ取得する
	/// </summary>
	/// <param name="messageType"></param>
	/// <returns></returns>
	public string GetNoticeMessage(NOTICE_MESSAGE messageType) {
		// Falls back to the enum's name when the string table has no text for the message, so a
		// missing entry shows its identifier.
		if (stringHandler.noticeMessageDict.ContainsKey(messageType)) {
			return stringHandler.noticeMessageDict[messageType];
		}
		else { return messageType.ToString(); }
	}


	/// <summary>
	/// キャラクター開放状態を取得する
	/// </summary>
	/// <param name="character"></param>
	/// <returns></returns>
	public bool GetEnableCharacter(CHARACTER character) {
		return playerData.playerInformation.enableCharacterList.Contains(character);
	}


	/// <summary>
	/// JUKEBOXの新曲で表示されているかを返す
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	/// <returns></returns>
	public bool GetNewJukeBoxState(int channel, int episode) {
		// New flags are keyed by the episode ID built from channel and episode.
		return playerData.playerInformation.shouldNoticeNew_JukeBox.Contains(RHData.GetID(channel, episode));
	}
	/// <summary>
	/// JUKEBOXの新曲の表示を削除する
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	public void CheckNewJukeBoxState(int channel, int episode) {
		// Clears the jukebox New flag for that episode; unlike CheckNewTrackState, nothing here
		// records the episode in a noticed list.
		playerData.playerInformation.shouldNoticeNew_JukeBox.Remove(RHData.GetID(channel, episode));
	}


	/// <summary>
	/// PlayerInformationの保存をリクエストする
	/// </summary>
	public void SaveData() {
		// Delegates persistence to RHPlayerData. StageCleared also saves at its end, but
		// TrackCleared and RandomCleared do not, so their changes persist only when a save runs
		// later.
		playerData.Save();
	}
	
	#endregion
	#region データ読み込み関係
	/// <summary>
	/// XMLファイルからDataを読み込む
	/// </summary>
	/// <param name="gamePropertiesXml"></param>
	protected void LoadXml(TextAsset gamePropertiesXml) {
		// Parses the asset text as XML, reads the four data file names and the two resource paths,
		// then hands both to InitializeHandlers; a missing element or attribute fails here, before
		// any handler loads.
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(gamePropertiesXml.text);

		Dictionary<string, string> InfoElementNameDict = new Dictionary<string, string>();
		Dictionary<string, string> ResourcesPath = new Dictionary<string, string>();

		InfoElementNameDict = ParseHandlerInfo(xml);
		ResourcesPath = ParseResourcesPath(xml);

		InitializeHandlers(InfoElementNameDict, ResourcesPath);
	}

	/// <summary>
	/// 指定のファイルパスパスからDataを読み込む
	/// </summary>
	/// <param name="Path"></param>
	protected void LoadXml(string Path) {
		// Loads the named asset from a Resources folder; the path is given without a file
		// extension, as Unity's Resources.Load expects.
		TextAsset asset = Resources.Load<TextAsset>(Path);
		LoadXml(asset);
	}
	
	/// <summary>
	/// 言語ファイルからメッセージを読み込む
	/// </summary>
	/// <param name="xml"></param>
	protected void LoadLocale(XmlDocument xml) {      
	}

	/// <summary>
	/// ゲーム内でのリソースファイルのパスを記載したXMLをパースする
	/// </summary>
	/// <param name="xml"></param>
	/// <returns></returns>
	protected Dictionary<string, string> ParseResourcesPath(XmlDocument xml) {
		// Reads the Note and MRSound attributes of the first ResourcesPath element; a missing
		// attribute makes the collection indexer return null, and reading .Value then throws.
		Dictionary<string, string> ResourcesPath = new Dictionary<string, string>();
		XmlNode resourceCollectionNode = xml.GetElementsByTagName("ResourcesPath")[0];
		ResourcesPath["Note"] = resourceCollectionNode.Attributes["Note"].Value;
		ResourcesPath["MRSound"] = resourceCollectionNode.Attributes["MRSound"].Value;
		return ResourcesPath;
	}
	/// <summary>
	/// ゲームで扱うデータの記載があるXMLファイルのパスをパースする
	/// </summary>
	/// <param name="xml"></param>
	/// <returns></returns>
	protected Dictionary<string, string> ParseHandlerInfo(XmlDocument xml) {
		Dictionary<string, string> InfoElementNameDict = new Dictionary<string, string>();
		// For each name in InfoElementNameList, takes the first element with that tag and stores
		// its File attribute, which produces the keys SongInfo, StageInfo, TrackInfo and
		// RandomInfo that InitializeHandlers reads.
		foreach (string infoFieldName in InfoElementNameList) {
			XmlNode infoNodes = xml.GetElementsByTagName(infoFieldName)[0];
			InfoElementNameDict[infoFieldName] = infoNodes.Attributes["File"].Value;
		}
		
		return InfoElementNameDict;
	}

	/// <summary>
	/// 各種ハンドラを初期化する
	/// </summary>
	/// <param name="infoDict"></param>
	/// <param name="ResourcePath"></param>
	protected void InitializeHandlers(Dictionary<string, string> infoDict, Dictionary<string, string> ResourcePath) {
		// The Note and MRSound paths are set on songHandler first; then each handler loads its own
		// data file named in the XML.
		songHandler.notePath = ResourcePath["Note"];
		songHandler.mrPath = ResourcePath["MRSound"];

		songHandler.LoadSongInfo(infoDict["SongInfo"]);
		stageHandler.LoadStageInfo(infoDict["StageInfo"]);
		trackHandler.LoadTrackInfo(infoDict["TrackInfo"]);
		randomHandler.LoadRandomInfo(infoDict["RandomInfo"]);
	}
	#endregion



	#region ランダム・ボス・隠し楽曲関係
	/// <summary>
	/// 再生データを初期化
	/// </summary>
	public void ReloadData()
	{
		// Replaces the player data object with a new RHPlayerData; any PlayerInfo reference taken
		// from the old object still points at the old data.
		playerData = new RHPlayerData();
	}

	/// <summary>
	/// ランダムレベル再生にを完了した場合に記録する
	/// </summary>
	/// <param name="level"></param>
	/// <param name="score"></param>
	/// <param name="character"></param>
	/// <param name="clear"></param>
	public void RandomCleared(LEVEL_OF_DIFFICULTY level,int score , CHARACTER character , bool clear) {
		
		// GetRandomBestScores returns the stored list itself, filled with five placeholder entries
		// if it was empty, so the new score is added to that stored list directly.
		List<BestScoreInfo> scoreList = GetRandomBestScores(level);
		scoreList.Add(new BestScoreInfo()
					  {
						  score=score,
						  character=character
					  });
		// Sorting by BestScoreInfo's own ordering and then dropping index 0 keeps the list at its
		// previous length: five entries plus the new one makes six, and minus one makes five. The
		// list is then reversed, so it is stored in the opposite order to the sort.
		scoreList.Sort();
		scoreList.RemoveAt(0);
		scoreList.Reverse();
		playerData.playerInformation.randomLevelBestScoreInfo[level]=scoreList;
		
		// The count grows on every call, whether or not clear is true, and feeds the ranking-mode
		// achievement check.
		playerData.playerInformation.rankingModeClearedCount+=1;

		// The combo and score checks read the main manager's last stageResult, not the score
		// argument.
		RHGameCenterAchievement achievementFunc = RHSMainManager.Instance.socialGameService.achievementFunc;
		
		achievementFunc.CheckCombo(RHSMainManager.Instance.stageResult.maxCombo, this);
		achievementFunc.CheckScore(RHSMainManager.Instance.stageResult.score, this);
		achievementFunc.CheckItemUseCount(playerData.playerInformation.itemUsedCount, this);
		achievementFunc.CheckRankingModeClear(playerData.playerInformation.rankingModeClearedCount, this);
		
		
		// A score of zero is not submitted to the leaderboard.
		if (score != 0) {
			RH_SocialGameService sgs = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
			sgs.SubmitLeaderboardScore(LEADERBOARD_ID.Ox8EaEAIQIw,score);
		}

		//ボス曲報酬
		if (!clear)
			return ;

		// Boss rewards are considered only for a cleared run.
		UpdateReward_Random_Boss();
	}
	
	/// <summary>
	/// Looks at every song of the selected stage. isBoss is set if any song is a boss song,
	/// targetBossId keeps the last such song's id, and isExist is set if any song of the stage has
	/// already paid out. The 2 LP reward is therefore given at most once per stage and is recorded
	/// under the boss song's id.
	/// </summary>
	private void UpdateReward_Random_Boss() {
		PlayerInfo playerInfo = playerData.playerInformation;

		string targetBossId = string.Empty;
		bool isExist        = false;
		bool isBoss         = false;
		
		foreach(SongInfo song in RHSMainManager.Instance.selectedStageInfo.songInfo) {
			if (song.bossStage) {
				isBoss = true;
				targetBossId = song.id;
			}
			
			if (playerInfo.reward_BossStage.Contains(song.id))
				isExist = true;
		}
		
		// Example: a stage whose boss song has never paid out earns 2 LP, queues Get_LP and adds
		// that id to reward_BossStage, so the next clear of the same stage finds the id and pays
		// nothing.
		if (!isExist && isBoss) {
			RHSMainManager.Instance.inventoryHelper.EarnLP(2);
			playerInfo.shouldNotice_Notice.Add(NOTICE_MESSAGE.Get_LP);
			playerInfo.reward_LP = 2;
			playerInfo.reward_BossStage.Add(targetBossId);
		}
	}

	/// <summary>
	/// ランダムレベルのハイスコアを取得する
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public List<BestScoreInfo> GetRandomBestScores(LEVEL_OF_DIFFICULTY level) {
		// Creates the level's entry on first access, so the indexing below always finds a key.
		if (!playerData.playerInformation.randomLevelBestScoreInfo.ContainsKey(level)) {
			playerData.playerInformation.randomLevelBestScoreInfo[level] = new List<BestScoreInfo>();
		}
		List<BestScoreInfo> scoreInfo =  playerData.playerInformation.randomLevelBestScoreInfo[level];

		// An empty list is replaced by five default-character placeholders and the method calls
		// itself once more; the second call finds five entries and returns the stored list. This
		// gives RandomCleared a fixed-size table to insert into.
		if(scoreInfo.Count<=0){
			List<BestScoreInfo> bscList = new List<BestScoreInfo>();
			for (int i=0; i<5; i++) {
				bscList.Add(new BestScoreInfo(){character=CHARACTER.Default});
			}
			playerData.playerInformation.randomLevelBestScoreInfo[level] = bscList;
			return GetRandomBestScores(level);     
		}
		
		return scoreInfo;
	}


	/// <summary>
	/// ランダムレベル一覧(RandomScene)での新規フラグ状態を取得する
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public bool GetNewRandomState(LEVEL_OF_DIFFICULTY level) {
		return playerData.playerInformation.shouldNoticeNew_Random.Contains(level);
	}
	/// <summary>
	/// ランダムレベルの利用可能状態を取得する
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public bool GetRandomEnabled(LEVEL_OF_DIFFICULTY level) {
		return playerData.playerInformation.enableRandomLevel.Contains(level);
	}
	/// <summary>
	/// 新規フラグを削除して通知済みにする（引数付き）
	/// </summary>
	/// <param name="level"></param>
	public void CheckNewRandomState(LEVEL_OF_DIFFICULTY level) {
		// Moves the level from the pending New set to the noticed set; both checks keep repeated
		// calls from adding anything twice.
		if (playerData.playerInformation.shouldNoticeNew_Random.Contains(level)) {
			playerData.playerInformation.shouldNoticeNew_Random.Remove(level);
		}
		if (!playerData.playerInformation.noticedNew_Random.Contains(level)) {
			playerData.playerInformation.noticedNew_Random.Add(level);
		}
	}
	/// <summary>
	/// 新規フラグを削除して通知済みにする（引数なし）
	/// </summary>
	public void CheckNewRandomState() {
		// Iterates over a ToList snapshot because the loop removes entries from the list it would
		// otherwise be enumerating, which would invalidate the enumerator.
		foreach (LEVEL_OF_DIFFICULTY level in playerData.playerInformation.shouldNoticeNew_Random.ToList()) {
			playerData.playerInformation.shouldNoticeNew_Random.Remove(level);
			playerData.playerInformation.noticedNew_Random.Add(level);
		}
	}


	/// <summary>
	/// ステージをクリアした時の処理
	/// </summary>
	/// <param name="id"></param>
	/// <param name="achieveEarned"></param>
	public void StageCleared(StageID id, bool[] achieveEarned) {
		// Order matters here. The three reward methods run before UpdateStageState adds id to
		// clearedStageList, and each skips stages already cleared, so item, coin and LP rewards
		// come only on the first clear.
		UpdateReward_Item(id);
		UpdateReward_Coin(id);
		UpdateReward_LP(id);
		UpdateAchievementState(id, achieveEarned);
		// From here on the stage counts as cleared, which UpdateReward_Character, UpdateModeState
		// and UpdateTrackEpisode rely on when they scan clearedStageList.
		UpdateStageState(id);
		UpdateReward_Character(id);
		UpdateTutorialState(id);
		UpdateModeState(id);
		UnlockRandomLevel(id);
		CheckReview(id);
		SetLastPlayedStage(id);
		UpdateReward_AllStar(id);
		UpdateReward_AllStageClear();

		// Channels are opened by star total before UpdateTrackEpisode runs, because an episode
		// unlock also requires the following channel to be enabled; with no callback, every
		// qualifying episode is queued.
		UpdateChannelOpen(id);
		UpdateTrackEpisode(id);

		RHGameCenterAchievement achievementFunc = RHSMainManager.Instance.socialGameService.achievementFunc;

		achievementFunc.StroyAchievementCheck(this);
		achievementFunc.CheckCombo(RHSMainManager.Instance.stageResult.maxCombo, this);
		achievementFunc.CheckScore(RHSMainManager.Instance.stageResult.score, this);
		achievementFunc.CheckItemUseCount(RHSMainManager.Instance.dataManager.playerData.playerInformation.itemUsedCount, this);

		// Saves once, after all updates, so the unlocks and rewards persist together.
		playerData.Save();
	}
    
	/// <summary>
	/// チャンネル開放のチェック
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateChannelOpen(StageID id) {

		// Reads the star total from the main manager's state. Each threshold that is met and whose
		// channel is not yet enabled opens that channel and queues the matching
		// ChannelOpenMessageDict notice. Example: going from 65 to 125 stars with channel 2
		// already open opens channels 3 and 4 in one call.
		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;
		int nSumStarNum = RHSMainManager.Instance.Info_State.TotalStarNumber;
		
		foreach (int nStarNum in ChannelOpenStarCountDict.Keys) {
			if ((nSumStarNum >= nStarNum) && !playerInfo.enableChannelList.Contains(ChannelOpenStarCountDict[nStarNum])) {
				playerInfo.enableChannelList.Add(ChannelOpenStarCountDict[nStarNum]);
				// チャンネル開放の通知をキューに入れる
				NOTICE_MESSAGE noticeMessage = ChannelOpenMessageDict[ChannelOpenStarCountDict[nStarNum]];
				playerInfo.shouldNotice_Notice.Add(noticeMessage);
			}
		}
	}

	/// <summary>
	/// キャラクター報酬
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateReward_Character(StageID id) {
		// Runs the full character scan only when this stage is one of the reward stages.
		if (Reward_Character.ContainsKey(id)) {
			UpdateCharacterState();
		}
	}

    /// <summary>
    /// キャラクター開放状態を更新する
    /// </summary>
    public void UpdateCharacterState(Action<NOTICE_MESSAGE> result = null) {
        // Same pattern as UpdateTrackEpisode. With a callback, the first newly enabled character
        // is reported and the method returns; without one, every newly enabled character's notice
        // is queued. A call that unlocks nothing reports Default to a callback.
        foreach (StageID stageID in Reward_Character.Keys) {
            if (playerData.playerInformation.clearedStageList.Contains(stageID) && !playerData.playerInformation.enableCharacterList.Contains(Reward_Character[stageID])) {
                CHARACTER charaEnum = Reward_Character[stageID];
                playerData.playerInformation.enableCharacterList.Add(charaEnum);
                NOTICE_MESSAGE noticeEnum = characterUnlockMessageEnum[charaEnum];
                if (result != null) {
                    result(noticeEnum);
                    return;
                } else {
                    playerData.playerInformation.shouldNotice_Notice.Add(noticeEnum);
                }
            }
        }
        // 渡されたメッセージがない場合はデフォルトのメッセージを通知する
        if (result != null) { result(NOTICE_MESSAGE.Default); }
    }

	/// <summary>
	/// EarnLP if all achievement cleared (ストーリー)
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateReward_AllStar(StageID id) {

		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;
		
		// reward_AllStar makes the 5 LP payout happen at most once.
		if (playerInfo.reward_AllStar)
			return;
		
		// Pays only when the star total is exactly 180.
		if (RHSMainManager.Instance.Info_State.TotalStarNumber==180) {
			RHSMainManager.Instance.inventoryHelper.EarnLP(5);
			playerInfo.shouldNotice_Notice.Add(NOTICE_MESSAGE.allAchievementClear);
			playerInfo.reward_AllStar = true;
		}
	}
	/// <summary>
	/// EarnLP ストーリートラッククリア時にLPを返す
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateReward_LP(StageID id) {

		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;

		// Returns for a stage already in clearedStageList, so replays earn nothing.
		if (playerInfo.clearedStageList.Contains(id))
			return;

		// reward_LP keeps the amount just earned, for example 2 after first clearing (1,1,5).
		if (Reward_LpPresent.ContainsKey(id)) {
			int lp = Reward_LpPresent[id];
			RHSMainManager.Instance.inventoryHelper.EarnLP(lp);
			playerInfo.shouldNotice_Notice.Add(NOTICE_MESSAGE.Get_LP);
			playerInfo.reward_LP = lp;
		}
	}
	/// <summary>
	/// EarnCoin ストーリートラッククリア時にCoinを返す
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateReward_Coin(StageID id) {

		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;

		// Same first-clear guard as UpdateReward_LP.
		if(playerInfo.clearedStageList.Contains(id))
			return;
		
		if (Reward_CoinPresent.ContainsKey(id)) {
			int coin = Reward_CoinPresent[id];
			RHSMainManager.Instance.inventoryHelper.EarnCoin(coin);
			playerInfo.shouldNotice_Notice.Add(NOTICE_MESSAGE.Get_Coin);
			playerInfo.reward_Coin = coin;
		}
	}
	
	/// <summary>
	/// EarnItem ストーリートラッククリア時にアイテムを返す
	/// </summary>
	/// <param name="id"></param>
    protected void UpdateReward_Item(StageID id) {

		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;
		
		if (playerInfo.clearedStageList.Contains(id))
			return;
		
		if (Reward_ItemPresent.ContainsKey(id)) {
			ITEM_EFFECT_TYPE effect = Reward_ItemPresent[id];
			// EarnItem is called twice, so each first clear of a listed stage gives two of its
			// item; reward_Item records which effect was given.
			RHSMainManager.Instance.inventoryHelper.EarnItem(effect);
			RHSMainManager.Instance.inventoryHelper.EarnItem(effect);
			playerInfo.shouldNotice_Notice.Add(NOTICE_MESSAGE.Get_Item);
			playerInfo.reward_Item = effect;
		}
    }
	/// <summary>
	/// レビュー報酬
	/// </summary>
	/// <param name="id"></param>
	protected void CheckReview(StageID id) {
		// Queues the review request on clearing (2,3,5) unless that notice has already been marked
		// seen.
		if (IsSameStage(id, RHData.GetID(2, 3, 5)) && !playerData.playerInformation.noticeMessageNoticed.Contains(NOTICE_MESSAGE.requestReview)) {
			playerData.playerInformation.shouldNotice_Notice.Add(NOTICE_MESSAGE.requestReview);
		}
	}

	/// <summary>
	/// ランダムレベル解放メッセージ追加
	/// </summary>
	/// <param name="stageID"></param>
	protected void UnlockRandomLevel(StageID stageID) {
		// The Shuffle check alone guards this unlock: at (3,3,5) Hard and Shuffle are both added
		// and one rankingModeOpened notice is queued, and once Shuffle is present, later clears do
		// nothing here.
		if (IsSameStage(stageID, RHData.GetID(3, 3, 5)) && !playerData.playerInformation.enableRandomLevel.Contains(LEVEL_OF_DIFFICULTY.Shuffle)) {
			playerData.playerInformation.enableRandomLevel.Add(LEVEL_OF_DIFFICULTY.Hard);
			playerData.playerInformation.enableRandomLevel.Add(LEVEL_OF_DIFFICULTY.Shuffle);
			playerData.playerInformation.shouldNotice_Notice.Add(NOTICE_MESSAGE.rankingModeOpened);
		}
	}
	/// <summary>
	/// StageResultSceneでのDisplayの情報を取得する
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	/// <param name="stage"></param>
	/// <returns></returns>
	public List<AchievementInfo> GetStoryAchievementInfo(int channel, int episode, int stage) {
		// Builds one entry per achievement defined for the stage; index i becomes the last part of
		// the AchievementID, so the order of stageInfo.achievements decides which saved IDs match.
		// earned reflects earnedAchievementList, and notDisplayed stays true until the ID reaches
		// noticedAchievementList.
		List<AchievementInfo> catalog = new List<AchievementInfo>();
		StageID id = RHData.GetID(channel, episode, stage);
		StageInfo stageInfo = stageHandler.stageInfoData[id];

		for (int i=0; i < stageInfo.achievements.Length; i++) {
			ACHIEVEMENT_TYPE category = stageInfo.achievements[i].category;
			int value = stageInfo.achievements[i].value;

			AchievementInfo achievement = new AchievementInfo();
			AchievementID achievementID = RHData.GetID(channel, episode, stage, i);
			string title = stringHandler.GetAchievementString(category, value);
			achievement.title = title;
			achievement.category = category;
			achievement.value = value;
			achievement.earned = (playerData.playerInformation.earnedAchievementList.Contains(achievementID)) ? true : false;
			achievement.notDisplayed = (playerData.playerInformation.noticedAchievementList.Contains(achievementID)) ? false : true;
			catalog.Add(achievement);
		}
		return catalog;
	}

	/// <summary>
	/// ステージの独自達成度の取得
	/// </summary>
	/// <param name="stageID"></param>
	/// <returns></returns>
	public int GetEarnedAchievementCount(StageID stageID) {
		int value = 0;
		// Counts which of indices 0 to 3 of the stage's achievement IDs are in
		// earnedAchievementList, giving a result from 0 to 4.
		for (int i=0; i<4; i++) {
			AchievementID achievementID = RHData.GetID(stageID, i);
			value += (playerData.playerInformation.earnedAchievementList.Contains(achievementID)) ? 1 : 0;
		}
		return value;
	}


	/// <summary>
	/// NewAchievementとしてカウントする必要があるかの取得
	/// </summary>
	/// <param name="stageID"></param>
	/// <returns></returns>
	public int GetShouldNoticeCount(StageID stageID) {
		int value = 0;
		// Counts which of indices 0 to 2 are still waiting in shouldNoticeAchievementList, giving
		// a result from 0 to 3.
		for (int i=0; i<3; i++) {
			AchievementID achievementID = RHData.GetID(stageID, i);
			value += (playerData.playerInformation.shouldNoticeAchievementList.Contains(achievementID)) ? 1 : 0;
		}
		return value;
	}


	/// <summary>
	/// ステージの独自達成度を更新する
	/// </summary>
	/// <param name="stageID"></param>
	/// <param name="achieveEarned"></param>
	protected void UpdateAchievementState(StageID stageID, bool[] achieveEarned ) {

		// achieveEarned needs at least three elements, and index i matches achievement ID index i.
		// A new achievement is recorded and queued for display; one already earned but never shown
		// is queued again. Example: flags {true,false,true}, with index 0 new and index 2 earned
		// but unseen, queues both.
		for (int i=0; i<3; i++) {
			if (achieveEarned[i]) {
				AchievementID achievementID = RHData.GetID(stageID, i);
				if (!playerData.playerInformation.earnedAchievementList.Contains(achievementID)) {
					AddNewAchievement(achievementID);
				} else if (!playerData.playerInformation.noticedAchievementList.Contains(achievementID)) {
					// 獲得済みだがNEW表示が必要かチェックする
					NoticeAchievement(achievementID);
				}
			}
		}
	}
	/// <summary>
	/// ステージ独自達成度を全て獲得している場合に通知を追加？
	/// </summary>
	protected void UpdateAllAchievementGet() {
		// allGet stays true only if every stage in stageList has achievements 0 to 2 earned; the
		// breaks stop at the first miss. The notice is skipped once it has been marked seen.
		bool allGet = true;
		foreach (StageID stageID in stageHandler.stageList) {
			for (int i=0; i<3; i++) {
				AchievementID achievementID = RHData.GetID(stageID, i);
				if (!playerData.playerInformation.earnedAchievementList.Contains(achievementID)) {
					allGet = false;
					break;
				}
			}
			if (!allGet) { break; }
		}
		if (allGet && !playerData.playerInformation.noticeMessageNoticed.Contains(NOTICE_MESSAGE.allAchievementClear)) {
			// 通知を追加
			playerData.playerInformation.shouldNotice_Notice.Add(NOTICE_MESSAGE.allAchievementClear);
		}
	}


	/// <summary>
	/// ステージマップにおいてStageが利用可能状態かを取得する
	/// </summary>
	/// <param name="stageID"></param>
	/// <returns></returns>
	public bool GetEnableStage(StageID stageID) {
		return playerData.playerInformation.enableStageList.Contains(stageID);
	}


	/// <summary>
	/// ステージにおけるダイアログ表示状態を更新する
	/// </summary>
	/// <param name="stageID"></param>
	public void CheckStoryAchievementInfo(StageID stageID) {
		// Moves each pending achievement of the stage to the noticed list, which makes
		// GetStoryAchievementInfo report it as displayed.
		for (int i=0; i<3; i++) {
			AchievementID achievementID = RHData.GetID(stageID, i);
			if (playerData.playerInformation.shouldNoticeAchievementList.Contains(achievementID)) {
				playerData.playerInformation.shouldNoticeAchievementList.Remove(achievementID);
				playerData.playerInformation.noticedAchievementList.Add(achievementID);
			}
		}
	}
	/// <summary>
	/// ステージにおけるダイアログ表示状態を指定した個数分更新する
	/// </summary>
	/// <param name="stageID"></param>
	/// <param name="count"></param>
	public void CheckStoryAchievementInfo(StageID stageID, int count) {
		// A count of 3 clears all three indices through the overload above.
		if (count == 3) {
			CheckStoryAchievementInfo(stageID);
			return;
		}

		// Collects pending IDs in index order, then moves at most count of them. Example: pending
		// indices 0 and 2 with count 1 moves only index 0; a count larger than the number pending
		// stops when the list runs out.
		List<AchievementID> noticeID = new List<AchievementID>();
		for (int i=0; i<3; i++) {
			AchievementID achievementID = RHData.GetID(stageID, i);
			if (playerData.playerInformation.shouldNoticeAchievementList.Contains(achievementID)) {
				noticeID.Add(achievementID);
			}
		}
		if (noticeID.Count > 0) {
			for (int i=0; i<count; i++) {
				if (noticeID.Count > 0) {
					playerData.playerInformation.shouldNoticeAchievementList.Remove(noticeID[0]);
					playerData.playerInformation.noticedAchievementList.Add(noticeID[0]);
					noticeID.RemoveAt(0);
				}
			}
		}
	}

	/// <summary>
	/// ステージ独自達成度への分を新規追加する
	/// </summary>
	/// <param name="achieveID"></param>
	protected void AddNewAchievement(AchievementID achieveID) {
		// Records the achievement as earned and queues it for the NEW display in one step.
		playerData.playerInformation.earnedAchievementList.Add(achieveID);
		NoticeAchievement(achieveID);
	}
	/// <summary>
	/// ステージ独自達成度への分を追加する
	/// </summary>
	/// <param name="achieveID"></param>
	protected void NoticeAchievement(AchievementID achieveID) {
		playerData.playerInformation.shouldNoticeAchievementList.Add(achieveID);
	}


	/// <summary>
	/// クリアしたステージの状態を保存する
	/// </summary>
	/// <param name="id"></param>
	protected void UpdateStageState(StageID id) {

		// Enables the following stage and records this one as cleared, each only if absent. At the
		// very last stage, GetNextStage returns the same ID, which is already enabled by then.
		if(!playerData.playerInformation.enableStageList.Contains(GetNextStage(id)))
			playerData.playerInformation.enableStageList.Add(GetNextStage(id));

		if(!playerData.playerInformation.clearedStageList.Contains(id))
			playerData.playerInformation.clearedStageList.Add(id);
	}

	/// <summary>
	/// EarnLP if all story cleared
	/// </summary>
	protected void UpdateReward_AllStageClear() {
		
		// Uses the stage handler held by the main manager's data manager. The method runs only
		// once (4,3,5) is cleared and StoryModeClear has not been marked seen; it then requires
		// every stage in stageList to be cleared.
		RHStageHandler stageHandler = RHSMainManager.Instance.dataManager.stageHandler;

		if (!playerData.playerInformation.clearedStageList.Contains(new StageID(4, 3, 5)))
			return;
		
		if(playerData.playerInformation.noticeMessageNoticed.Contains(NOTICE_MESSAGE.StoryModeClear))
			return;
		
		bool allClear = true;
		foreach(StageID stageID in stageHandler.stageList) {
			if (!playerData.playerInformation.clearedStageList.Contains(stageID)) {
				allClear = false;
				break;
			}
		}
		
		if (allClear) {
			playerData.playerInformation.shouldNotice_Notice.Add(NOTICE_MESSAGE.StoryModeClear);
		}
	}
	
	
	/// <summary>
	/// 指定したステージが指定したステージより後のステージかどうかの確認
	/// </summary>
	/// <param name="source"></param>
	/// <param name="target"></param>
	/// <returns></returns>
	protected bool isLaterStage(StageID source, StageID target) {
		// Compares channel, then episode, then stage, so (2,1,1) counts as later than (1,3,5).
		if (source.channel != target.channel) { return source.channel > target.channel; }
		if (source.episode != target.episode) { return source.episode > target.episode; }
		return source.stage > target.stage;
	}
	
	
	/// <summary>
	/// 指定したステージが同じステージかどうかの確認
	/// </summary>
	/// <param name="source"></param>
	/// <param name="target"></param>
	/// <returns></returns>
	protected bool IsSameStage(StageID source, StageID target) {
		// Compares the three parts field by field rather than relying on StageID equality.
		if (source.channel == target.channel && source.episode == target.episode && source.stage == target.stage) {
			return true;
		}
		else {
			return false;
		}
	}
	
	
	/// <summary>
	/// 次のステージのIDを取得する
	/// </summary>
	/// <param name="stageID"></param>
	/// <returns></returns>
	protected StageID GetNextStage(StageID stageID) {
		// Copies the fields into a new StageID, so incrementing below never touches the argument.
		StageID nextStage = new StageID();
		nextStage = new StageID(
			stageID.channel,
			stageID.episode,
			stageID.stage
		);
		
		// Advances within the episode first, then rolls over to stage 1 of the next episode, then
		// to episode 1, stage 1 of the next channel; at the last stage of the last channel nothing
		// changes and the same ID comes back. Example: at stage == stageCount with episode below
		// episodeCount, (1,2,stageCount) gives (1,3,1).
		if (nextStage.stage < MELMEMEX_INFO.stageCount) { nextStage.stage++; }
		else if (nextStage.episode < MELMEMEX_INFO.episodeCount) { nextStage.episode++; nextStage.stage = 1; }
		else if (nextStage.channel < MELMEMEX_INFO.channelCount) { nextStage.channel++; nextStage.episode = 1; nextStage.stage = 1; }
		
		return nextStage;
	}
	
	#endregion
    
	
	#region Track16実行～リザルト
	/// <summary>
	/// トラックをクリアした時の処理
	/// </summary>
	/// <param name="songID"></param>
	/// <param name="state"></param>
	public void TrackCleared(string songID, TRACK_ACHIEVEMENT state)
	{
		// Missing entries start at None and false, so the reads below always find a key.
		if (!playerData.playerInformation.medalInfo.ContainsKey(songID)) {
			playerData.playerInformation.medalInfo[songID] = TRACK_ACHIEVEMENT.None;
		}
		if (!playerData.playerInformation.shouldNoticeTrackAchievement.ContainsKey(songID)) {
			playerData.playerInformation.shouldNoticeTrackAchievement[songID] = false;
		}
		
		// This call must run before medalInfo is raised, because UpdateTrackReward pays for the
		// steps between the stored medal and the new one.
		UpdateTrackReward(songID, state);
		
		// Only an improvement replaces the stored medal and sets the New flag; an equal or lower
		// result leaves both as they are.
		if (state > playerData.playerInformation.medalInfo[songID]) {
			playerData.playerInformation.medalInfo[songID] = state;
			playerData.playerInformation.shouldNoticeTrackAchievement[songID] = true;
		}
		
		// Runs after the medal update, so the current song's new medal counts toward all gold.
		UpdateAllTrackGold();

		RHGameCenterAchievement achievementFunc = RHSMainManager.Instance.socialGameService.achievementFunc;
		achievementFunc.TrackCheck(this);
		achievementFunc.CheckCombo(RHSMainManager.Instance.stageResult.maxCombo, this);
		achievementFunc.CheckScore(RHSMainManager.Instance.stageResult.score, this);
	}

	/// <summary>
	/// トラック16クリア時の報酬
	/// </summary>
	/// <param name="songID"></param>
	/// <param name="currentState"></param>
	private void UpdateTrackReward(string songID, TRACK_ACHIEVEMENT currentState) {

		// Reads the medal stored before this play; nothing is paid if it is already at or above
		// the new one.
		PlayerInfo playerInfo = RHSMainManager.Instance.dataManager.playerData.playerInformation;
		TRACK_ACHIEVEMENT Achievement = playerInfo.medalInfo[songID];

		if(Achievement >= currentState)
			return;

		// Counts down from the new medal's integer value to just above the stored one, paying the
		// Reward_TrackPlayMedal amount for each step and queuing a reward popup for the lobby.
		// Each stepped value must be a key of that dictionary. Example: if the steps from None to
		// Gold are Bronze, Silver and Gold, jumping straight to Gold pays 300, 150 and 50, which
		// is 500 in all, with three popups.
		for (int i =(int)currentState;i-(int)Achievement!=0;i--){

			int tickets = Reward_TrackPlayMedal[(TRACK_ACHIEVEMENT)i];
			RHSMainManager.Instance.inventoryHelper.EarnCoin(tickets);
			
			NOTICE_MESSAGE noticeEnum = NOTICE_MESSAGE.Default;
			if(NoticeMsgTrackPlayReward.ContainsKey((TRACK_ACHIEVEMENT)i)) {
				noticeEnum = NoticeMsgTrackPlayReward[(TRACK_ACHIEVEMENT)i];
			}
			
			// The popup text is read directly from noticeMessageDict, so the message chosen above
			// must have a string entry.
			PopupWindowContentsInfo info = new PopupWindowContentsInfo() { 
				message    = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[noticeEnum], 
				type       = PopupWindowType.RewardMessage 
			};
			
			RHSMainManager.Instance.popupWindowMananger.Enqueue(info,PopupWindowQueueType.OnLobby);
		}
	}

	/// <summary>
	/// エピソードに含まれるトラック情報を取得する
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	/// <returns></returns>
	public List<TrackPlayListInfo> GetTrackList(int channel, int episode) {
		List<TrackPlayListInfo> trackPlayCatalog = new List<TrackPlayListInfo>();
		EpisodeID id = RHData.GetID(channel, episode);

		if (playerData.playerInformation.enableTrackEpisode.Contains(id)) {
			// Copies the handler's list before filtering, because GetHiddenRemovedList removes
			// items from the list it is given; this keeps the handler's data intact. An episode
			// that is not enabled returns an empty list.
			List<TrackPlayInfo> trackInfoList = new List<TrackPlayInfo>(trackHandler.trackInfoData[id]);

			// Hidden songs are dropped unless the episode's hidden tracks are enabled.
			if (!playerData.playerInformation.enableHiddenTrack.Contains(id)) {
				trackInfoList = GetHiddenRemovedList(trackInfoList);
			}

			trackPlayCatalog = GetTrackPlayListInfo(trackInfoList);
		}
		return trackPlayCatalog;
	}


	/// <summary>
	/// トラック一覧(SelectList)での新規のエピソードかどうかを取得する
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	/// <returns></returns>
	public bool GetNewTrackState(int channel, int episode) {
		return playerData.playerInformation.shouldNoticeNew_Track.Contains(RHData.GetID(channel, episode));
	}
	/// <summary>
	/// トラック一覧のNew状態を削除する
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="episode"></param>
	public void CheckNewTrackState(int channel, int episode) {
		EpisodeID id = RHData.GetID(channel, episode);
		// Moves the episode from the New list to the noticed list.
		playerData.playerInformation.shouldNoticeNew_Track.Remove(id);
		playerData.playerInformation.noticedNew_Track.Add(id);
	}
	/// <summary>
	/// トラック16の新曲リストをクリアする
	/// </summary>
	public void CheckNewTrackState() {
		// Takes a ToList snapshot so entries can be removed while looping.
		foreach (EpisodeID episodeID in playerData.playerInformation.shouldNoticeNew_Track.ToList()) {
			playerData.playerInformation.shouldNoticeNew_Track.Remove(episodeID);
			playerData.playerInformation.noticedNew_Track.Add(episodeID);
		}
	}

	/// <summary>
	/// トラック16獲得状態を取得する
	/// </summary>
	/// <param name="songID"></param>
	/// <returns></returns>
	public TRACK_ACHIEVEMENT GetTrackMedal(string songID)
	{
		// Reading a medal also stores None for songs not seen before, so this getter adds entries
		// to medalInfo.
		if (!playerData.playerInformation.medalInfo.ContainsKey(songID)) {
			playerData.playerInformation.medalInfo[songID] = TRACK_ACHIEVEMENT.None;
		}
		return playerData.playerInformation.medalInfo[songID];
	}
	/// <summary>
	/// トラック16獲得状態を更新する
	/// </summary>
	/// <param name="songID"></param>
	/// <returns></returns>
	public bool ShouldNoticeTrackMedal(string songID) {
		// Like GetTrackMedal, this stores a false entry for unknown songs before reading.
		if (!playerData.playerInformation.shouldNoticeTrackAchievement.ContainsKey(songID)) {
			playerData.playerInformation.shouldNoticeTrackAchievement[songID] = false;
		}
		return playerData.playerInformation.shouldNoticeTrackAchievement[songID];
	}
	/// <summary>
	/// トラック16獲得状態を更新済みにする
	/// </summary>
	/// <param name="songID"></param>
	/// <returns></returns>
	public void CheckNoticeTrackMedal(string songID) {
		// Only clears an existing flag; unknown songs are left without an entry.
		if (playerData.playerInformation.shouldNoticeTrackAchievement.ContainsKey(songID)) {
			playerData.playerInformation.shouldNoticeTrackAchievement[songID] = false;
		}
	}


	/// <summary>
	/// 隠し楽曲開放チェック
	/// </summary>
	/// <param name="songID"></param>
	/// <param name="state"></param>
	protected void UpdateReward_Hidden(string songID, TRACK_ACHIEVEMENT state) {
    }
	/// <summary>
	/// EarnLP if track all gold
	/// </summary>
	protected void UpdateAllTrackGold() {
		RHTrackHandler trackHandler = RHSMainManager.Instance.dataManager.trackHandler;
		
		bool allGold = true;
		// allGold needs every song in trackInfoCache to hold a Gold medal, and a song with no
		// entry counts as not gold. The notice is queued unless it has already been marked seen.
		foreach (string songID in trackHandler.trackInfoCache.Keys) {
			if (!playerData.playerInformation.medalInfo.ContainsKey(songID)) {
				allGold = false;	break;
			}
			if (playerData.playerInformation.medalInfo[songID] != TRACK_ACHIEVEMENT.Gold) {
				allGold = false;	break;
			}
		}
		
		if (allGold && !playerData.playerInformation.noticeMessageNoticed.Contains(NOTICE_MESSAGE.allClear_practiceMode)) {
			playerData.playerInformation.shouldNotice_Notice.Add(NOTICE_MESSAGE.allClear_practiceMode);
		}
	}
	
	/// <summary>
	/// 非公開楽曲を完全に削除したリストを返す
	/// </summary>
	/// <param name="trackInfoList"></param>
	protected List<TrackPlayInfo> GetHiddenRemovedList(List<TrackPlayInfo> trackInfoList) {
		List<TrackPlayInfo> tracks = trackInfoList;
		// Walks backward so RemoveAt does not shift the indices still to be visited; the list
		// passed in is modified and returned.
		for (int i = tracks.Count - 1 ; i >= 0 ; i--) {
			string songID = tracks[i].id;
			// Looks up the song record by the track's id to read its hiddenSong flag.
			if (songHandler.songInfoData[songID].hiddenSong) {
				tracks.RemoveAt(i);
			}
		}
		return tracks;
	}

	/// <summary>
	/// 曲情報を取得する
	/// </summary>
	/// <param name="trackPlayInfo"></param>
	protected List<TrackPlayListInfo> GetTrackPlayListInfo(List<TrackPlayInfo> trackPlayInfo) {
		List<TrackPlayListInfo> trackPlayCatalog = new List<TrackPlayListInfo>();
		foreach(TrackPlayInfo info in trackPlayInfo) {
			// Each row takes its title from songHandler and its medal from GetTrackMedal, which
			// also stores None for songs never played.
			TrackPlayListInfo playInfo = new TrackPlayListInfo() {
				songID         = info.id,
				title          = songHandler.songInfoData[info.id].title,
				achievement    = GetTrackMedal(info.id)
			};
			trackPlayCatalog.Add(playInfo);
		}
		return trackPlayCatalog;
	}
	#endregion
}
