/*
 * Debug menu actions that unlock or reset saved progress through the save-data utility, or switch
 * autoplay on the main manager. Each content-changing handler ends in ReInitLobby, so the lobby is
 * rebuilt from the data just written. The private methods follow the same path: build a fresh
 * player data object, fill it or leave it fresh, save it, then reload.
 */
using UnityEngine;

public class RHUtil_Debug : MonoBehaviour {

    public bool debugBuildOnly;

    #region CORE

    /// <summary>
    /// When debugBuildOnly is set, the whole object is switched off in non-debug builds. Otherwise
    /// it stays active in every build.
    /// </summary>
    private void Awake() {
        if (debugBuildOnly) {
            if (!Debug.isDebugBuild) {
                gameObject.SetActive(false);
            }
        }
    }

    public void OnUnlockAllContentsMessage() {
        PrineTro.SaveDataUtil.UnlockAll();
        ReInitLobby();
    }

    public void OnResetContentsMessage() {
        PrineTro.SaveDataUtil.ResetAll();
        ReInitLobby();
    }

    /// <summary>
    /// The false default lets the message arrive without an argument, which turns autoplay off.
    /// </summary>
    public void OnAutoPlayCheckboxMessage(bool isChecked = false) {
        RHSMainManager.Instance.debug_AutoPlay = isChecked;
    }


    // Reset all saved data.
    private void ResetAll() {
        RHPlayerData playerData = new RHPlayerData(true);
        // The UI data is reset along with the fresh player data before saving and reloading.
        RHUI_UIData.Instance.InitState();

        playerData.Save();
        ReInitLobby();
    }

    private void UnlockAll() {
        RHPlayerData playerData = new RHPlayerData(true);

        System.Collections.Generic.List<StageID> enableStageList = new System.Collections.Generic.List<StageID>();
        System.Collections.Generic.List<EpisodeID> enableEpisodeTrack = new System.Collections.Generic.List<EpisodeID>();
        System.Collections.Generic.List<AchievementID> enableAchievements = new System.Collections.Generic.List<AchievementID>();

        Melmemex.Maincore.Helpers.RH_Inventory InventoryManager = Singleton<Melmemex.Maincore.RH_S_MaincoreHelper>.Instance.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();
        InventoryManager.EarnCoin(9000);

        playerData.playerInformation.enableCharacterList = new System.Collections.Generic.List<CHARACTER>() {
            CHARACTER.JULY_ANN,
            CHARACTER.MC_WAYNE,
            CHARACTER.SIMPLEY_LITA,
        };

        playerData.playerInformation.enableGameModeList = new System.Collections.Generic.List<UI_SCENE_STATE>() {
            UI_SCENE_STATE.Episode,
            UI_SCENE_STATE.TrackPlay,
            UI_SCENE_STATE.RandomPlay,
        };

        playerData.playerInformation.enableRandomLevel = new System.Collections.Generic.List<LEVEL_OF_DIFFICULTY>() {
            LEVEL_OF_DIFFICULTY.Easy,
            LEVEL_OF_DIFFICULTY.Normal,
            LEVEL_OF_DIFFICULTY.Hard,
            LEVEL_OF_DIFFICULTY.Shuffle,
        };

        // Track, episode, stage and level numbers all start at 1. Three tracks times three
        // episodes give 9 episode IDs, times five stages give 45 stage IDs, and times three levels
        // give 135 achievement IDs.
        for (int ITrack = 1; ITrack <= 3; ++ITrack) {
            for (int IEpisode = 1; IEpisode <= 3; ++IEpisode) {
                enableEpisodeTrack.Add(RHUtil.Data.RHData.GetID(ITrack, IEpisode));
                for (int IStage = 1; IStage <= 5; ++IStage) {
                    enableStageList.Add(RHUtil.Data.RHData.GetID(ITrack, IEpisode, IStage));
                    for (int ILevel = 1; ILevel <= 3; ++ILevel) {
                        enableAchievements.Add(RHUtil.Data.RHData.GetID(ITrack, IEpisode, IStage, ILevel));
                    }
                }
            }
        }

        playerData.playerInformation.enableStageList = enableStageList;
        playerData.playerInformation.clearedStageList = enableStageList;
        // One episode list fills both the hidden-track and track-episode fields.
        playerData.playerInformation.enableHiddenTrack = enableEpisodeTrack;
        playerData.playerInformation.enableTrackEpisode = enableEpisodeTrack;

        playerData.Save();
        ReInitLobby();
    }

    private void ReInitLobby() {
        // Data is reloaded before the scene loads, so the lobby reads the state just saved.
        RHSMainManager.Instance.dataManager.ReloadData();
        Application.LoadLevel("Lobby_Renewal");
    }

    #endregion  // @ #region CORE
}
