/*
 * Holds the player's progress and settings in a UserInfo struct. The struct is stored as one
 * Base64 string of BinaryFormatter output under the PlayerPrefs key "UserInfo". The constructor
 * builds defaults and then loads; if the key is missing or empty, the defaults stay and are
 * written back at once. Because UserInfo is a struct, copying playerInfo copies its fields, but
 * its dictionaries and lists remain shared references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using MelmemexInfo.Game;
using RHUtil.Data;
using Melmemex.Managers;

/// <summary>
/// Player information handler.
/// 
/// Keeps the player's progress and settings, stored in the PlayerPrefs.
/// </summary>
public class RHPlyerInfoHandler
{
    public UserInfo playerInfo = new UserInfo();
    /// <summary>
    /// Neither SaveUserInfo nor LoadUserInfo touches this, so it lives only in memory.
    /// </summary>
    public UserInfo_Extra playerInfo_Extera = new UserInfo_Extra();

    public RHPlyerInfoHandler()
    {
        // When saved data exists, LoadUserInfo replaces these defaults completely.
        InitializeUserInfo();
        LoadUserInfo();
    }

    #region Save/Load method
    public void SaveCurrentUserInfo()
    {
        SaveUserInfo(playerInfo);
    }

    /// <summary>
    /// Gets the achievement list of the story stage. Creates an empty one when there is none yet.
    /// </summary>
    /// <param name="stageID">Stage ID.</param>
    public List<StageAchievementInfo> GetStoryAchievement(StageID stageID)
    {
        // Returns the stored list itself, so a caller's edits change playerInfo but are only
        // persisted on the next save.
        if (playerInfo.AchievementInfo_Story.ContainsKey(stageID))
            return playerInfo.AchievementInfo_Story[stageID];

        playerInfo.AchievementInfo_Story[stageID] = new List<StageAchievementInfo>();

        // A new stage always gets a list of exactly three default entries.
        for (int i = 0; i < 3; i++)
            playerInfo.AchievementInfo_Story[stageID].Add(default(StageAchievementInfo));

        // The new entry is saved immediately, so reading an unseen stage writes to PlayerPrefs.
        SaveCurrentUserInfo();

        return playerInfo.AchievementInfo_Story[stageID];
    }

    protected void SaveUserInfo(UserInfo userInfo)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();

        formatter.Serialize(stream, userInfo);
        // GetBuffer returns the stream's whole internal array, which can be longer than
        // stream.Length, so the encoded text may include unused trailing bytes.
        PlayerPrefs.SetString("UserInfo", Convert.ToBase64String(stream.GetBuffer()));
    }

    protected void LoadUserInfo()
    {
        // GetString returns an empty string when the key is missing, and that empty result leads
        // to the else branch.
        string data = PlayerPrefs.GetString("UserInfo");

        if (!string.IsNullOrEmpty(data))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // A stored string that is not valid Base64 makes FromBase64String throw, and the
            // exception propagates out of the constructor.
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));

            playerInfo = (UserInfo)formatter.Deserialize(stream);
        }
        else
        {
            InitializeUserInfo();
            // The fresh defaults are saved right away, so the next load finds data.
            SaveCurrentUserInfo();
        }
    }

    protected void InitializeUserInfo()
    {
        // Replaces the whole struct, which discards any progress that was loaded.
        playerInfo = new UserInfo();

        playerInfo.lastPlayedMode = UI_SCENE_STATE.Episode;
        playerInfo.lastPlayedStoryStage = new StageID { channel = 1, episode = 1, stage = 1 };
        playerInfo.lastPlayedTrackSongID = "0101";
        playerInfo.lastPlayedJukeBoxSongID = "0101";
        playerInfo.lastSelectedStoryEpisode = new EpisodeID { channel = 1, episode = 1 };
        playerInfo.lastPlayedCharacter_Track = CHARACTER.JULY_ANN;
        playerInfo.lastPlayedCharacter_Random = CHARACTER.JULY_ANN;

        // The collections are created empty so that code such as GetStoryAchievement can call
        // ContainsKey without a null check.
        playerInfo.AchievementInfo_Story = new Dictionary<StageID, List<StageAchievementInfo>>();
        playerInfo.AchievementInfo_Track = new Dictionary<string, TRACK_ACHIEVEMENT>();
        playerInfo.randomLevelBestScoreInfo = new Dictionary<LEVEL_OF_DIFFICULTY, List<int>>();

        playerInfo.shouldNotice_Notice = new List<NOTICE_MESSAGE>();
        playerInfo.shouldNotice_ModeOpen = new List<NOTICE_MESSAGE>();
        playerInfo.shouldNoticeNew_Track = new List<EpisodeID>();
        playerInfo.shouldNoticeNew_Random = new List<EpisodeID>();
        playerInfo.shouldNoticeNew_JukeBox = new List<EpisodeID>();

        // Both volumes default to 1.0.
        playerInfo.volumeSettingInfo = new VolumeInfo { master = 1.0f, sfx = 1.0f };
    }
    #endregion

    #region Data structures
    /// <summary>
    /// BinaryFormatter requires this attribute, and it requires every field type to be serializable
    /// too, or Serialize throws.
    /// </summary>
    [Serializable]
    public struct UserInfo
    {
        public UI_SCENE_STATE lastPlayedMode;
        public StageID lastPlayedStoryStage;
        public string lastPlayedTrackSongID;
        public string lastPlayedJukeBoxSongID;
        public EpisodeID lastSelectedStoryEpisode;
        public CHARACTER lastPlayedCharacter_Track;
        public CHARACTER lastPlayedCharacter_Random;

        public Dictionary<StageID, List<StageAchievementInfo>> AchievementInfo_Story;
        public Dictionary<string, TRACK_ACHIEVEMENT> AchievementInfo_Track;
        public Dictionary<LEVEL_OF_DIFFICULTY, List<int>> randomLevelBestScoreInfo;

        public List<NOTICE_MESSAGE> shouldNotice_ModeOpen;
        public List<NOTICE_MESSAGE> shouldNotice_Notice;
        public List<EpisodeID> shouldNoticeNew_Track;
        public List<EpisodeID> shouldNoticeNew_Random;
        public List<EpisodeID> shouldNoticeNew_JukeBox;

        public VolumeInfo volumeSettingInfo;
    }

    /// <summary>
    /// Has no Serializable attribute and is never passed to the formatter.
    /// </summary>
    public struct UserInfo_Extra
    {
        public UI_SCENE_STATE playableMode;
        public EpisodeID playableEpisode_Story;
        public EpisodeID playableEpisode_Track;
        public LEVEL_OF_DIFFICULTY playableLevel_Random;
    }

    /// <summary>
    /// Marked Serializable because UserInfo holds it as a field and is serialized whole.
    /// </summary>
    [Serializable]
    public struct VolumeInfo
    {
        public float master;
        public float sfx;
    }
    #endregion
}
