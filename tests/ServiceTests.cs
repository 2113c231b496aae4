// Jobs 20, 22-25: options, the social service, ads, asset-bundle download and the dev tools.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmemex.AssetBundle;
using Melmemex.Data;
using Melmemex.Maincore.Helpers;
using Melmemex.Network;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game through the engine host, then checks options, sign-in service, ads, bundle and
/// dev-tool behaviour through state and the exact lines the services write to the log.
/// </summary>
public class ServiceTests : GameTest
{
    public ServiceTests()
    {
        // A restarted game starts with the lobby's static state at its first values.
        typeof(RHUI_UIData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // isGamePlay and the scene state are static, so values from a previous test would
        // otherwise carry into this one.
        typeof(RHUI_UIManager).GetField("isGamePlay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        RHUI_UIManager.CurrentSceneState = UI_SCENE_STATE.Default;
    }

    // The game's helpers up and their popup windows made, as after the first loading.
    static RHSMainManager StartGame()
    {
        RHSMainManager main = RHSMainManager.Instance;
        // Both helpers must report that they are initialized within 10. The 15 further frames are
        // the time given for the popup windows to be made.
        Assert.True(StepUntil(() => main.maincoreHelper.isInitialized && main.assetBundleHelper.isInitialized, 10));
        EngineHost.Step(15);
        return main;
    }

    static int Count(string line)
    {
        // Counts only lines equal to 'line', so a line with extra text does not match.
        return EngineHost.Log.Count(l => l == line);
    }

    static RH_CP_PopupOption OpenOptions()
    {
        // The button is clicked and given two frames. The popup must then be active in the
        // hierarchy, or the test fails here.
        EngineHost.Click(Add<RHUI_OptionButton>().gameObject);
        EngineHost.Step(2);
        RH_CP_PopupOption option = UnityEngine.Object.FindObjectOfType<RH_CP_PopupOption>();
        Assert.True(option.gameObject.activeInHierarchy);
        return option;
    }

    // ---- Options

    [Fact]
    public void VolumesSetInTheOptionPopupAreKept()
    {
        RHSMainManager main = StartGame();
        RH_CP_PopupOption option = OpenOptions();
        // The sync slider maps to step round(value × 10) − 5, so 0.8 is stored as step 3.
        option.masterVolume.slider.sliderValue = 0.4f;
        option.sfxVolume.slider.sliderValue = 0.3f;
        option.syncValue.slider.sliderValue = 0.8f;
        EngineHost.Click(option.transform.Find("Close").gameObject);
        EngineHost.Step(2);

        Assert.False(option.gameObject.activeInHierarchy);
        Assert.Equal(0.4f, main.GetVolumeInfo().master);
        Assert.Equal(0.3f, main.GetVolumeInfo().sfx);
        Assert.Equal(3, main.GetSyncInfo());
        Assert.Equal(0.4f, AudioListener.volume);
        // A source created after the change takes the SFX volume of 0.3. The relative source
        // scales its own 0.8 by 0.3, giving 0.24.
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<Melmemex.Audio.RH_CP_VolumeOptionApply>();
        Assert.Equal(0.3f, sound.GetComponent<AudioSource>().volume);
        GameObject relative = new GameObject("RelativeSound");
        relative.SetActive(false);
        relative.AddComponent<AudioSource>().volume = 0.8f;
        relative.AddComponent<Melmemex.Audio.RH_CP_VolumeOptionApply>().relativeVolumeApply = true;
        // The value stays at 0.24 over three enable cycles, which shows the scaling starts from
        // the source's own value each time and does not compound.
        for (int i = 0; i < 3; i++)
        {
            relative.SetActive(true);
            Assert.Equal(0.24f, relative.GetComponent<AudioSource>().volume, 4);
            relative.SetActive(false);
        }

        // Quitting and restarting must read back what the popup stored. The slider is compared to
        // 3 digits because 0.8 comes back through step 3.
        EngineHost.ApplicationQuit();
        Restart();
        main = StartGame();
        Assert.Equal(0.4f, main.GetVolumeInfo().master);
        Assert.Equal(3, main.GetSyncInfo());
        option = OpenOptions();
        Assert.Equal(0.4f, option.masterVolume.slider.sliderValue);
        Assert.Equal(0.3f, option.sfxVolume.slider.sliderValue);
        Assert.Equal(0.8f, option.syncValue.slider.sliderValue, 3);
        AssertNoException();
    }

    // The sync slider has 11 steps, -5..5; a stored step beyond them is shown at the end.
    [Theory]
    [InlineData(-2, 0.3f, -2)]
    [InlineData(9, 1f, 5)]
    [InlineData(-9, 0f, -5)]
    public void SyncStepIsShownOnTheSlider(int stored, float slider, int step)
    {
        RHSMainManager main = StartGame();
        // A stored 9 is limited to step 5, shown as 1. A stored −9 becomes −5, shown as 0. −2
        // gives (−2 + 5) / 10 = 0.3.
        main.SetSyncInfo(stored);
        RH_CP_PopupOption option = OpenOptions();
        Assert.Equal(slider, option.syncValue.slider.sliderValue, 3);
        Assert.Equal(step, RHUI_Sync.nowStep);
    }

    [Theory]
    [InlineData(LABEL_TYPE.commons, 224f)]
    [InlineData(LABEL_TYPE.MessagePopup, 32f)]
    public void LabelTakesTheFontOfTheDeviceLanguage(LABEL_TYPE type, float scale)
    {
        StartGame();
        GameObject go = new GameObject("Label");
        // The label type is set while the object is inactive, so the component sees it when it
        // starts on activation.
        go.SetActive(false);
        UILabel label = go.AddComponent<UILabel>();
        go.AddComponent<RHUtil_FontChangeFromNation>().labelType = type;
        go.SetActive(true);

        SYSTEM_LANGUAGE language = Melmemex.DeviceSystem.RHLocale.SystemLocale;
        // The chosen font must be the one named for the device's system language. Each label type
        // also gets its own scale.
        Assert.EndsWith("FontHolder_" + label.font.name, Melmemex.DeviceSystem.RHLocale.fontHolderResourceName[language]);
        Assert.Equal(scale, go.transform.localScale.x);
    }

    // ---- Social

    [Fact]
    public void AchievementReachedIsSentToTheSignInService()
    {
        RHSMainManager main = StartGame();
        main.socialGameService.Authenticate();
        // The score and max combo are set before the unscored RandomCleared call. Exactly three
        // unlock lines must appear, one for each named achievement.
        main.stageResult.score = 150000;
        main.stageResult.maxCombo = 12;
        main.dataManager.RandomCleared(LEVEL_OF_DIFFICULTY.Shuffle, 150000, CHARACTER.JULY_ANN, false);

        foreach (ACHIEVEMENT_NAME name in new[] { ACHIEVEMENT_NAME.RunRabbitRun, ACHIEVEMENT_NAME.AlienNation, ACHIEVEMENT_NAME.InstantCrush })
        {
            string id = RH_SocialGameServiceDefines.SocialAchieveDict[name].ToString();
            Assert.Single(EngineHost.Log, l => l.StartsWith("GPGS: unlock ") && l.EndsWith(id));
        }
        Assert.Equal(3, EngineHost.Log.Count(l => l.StartsWith("GPGS: unlock ")));
        Assert.Contains(ACHIEVEMENT_NAME.RunRabbitRun, main.dataManager.playerData.SocialAchievementList);
        AssertNoException();
    }

    [Fact]
    public void OptionPopupSocialButtonsOpenTheServicePages()
    {
        StartGame().socialGameService.Authenticate();
        RH_CP_PopupOption option = OpenOptions();
        // Each social button under the options popup must open its page exactly once.
        EngineHost.Click(option.transform.Find("Social/Achievements").gameObject);
        EngineHost.Click(option.transform.Find("Social/Leaderboards").gameObject);

        Assert.Equal(1, Count("GPGS: achievement page"));
        Assert.Equal(1, Count("GPGS: leaderboard page"));
        AssertNoException();
    }

    [Fact]
    public void TopPlayerListIsKeptAndReadBackAfterARestart()
    {
        RHSMainManager main = StartGame();
        main.socialGameService.Authenticate();
        // The score is submitted, the rank list refreshed, and the test waits for the load, after
        // which the player is rank 1.
        main.socialGameService.SubmitLeaderboardScore(LEADERBOARD_ID.Ox8EaEAIQIw, 150000);
        main.socialGameService.RefreshLeaderBoardRankList(LEADERBOARD_ID.Ox8EaEAIQIw);
        Assert.True(StepUntil(() => main.socialGameService.googlePlayGameService.isGPGSListLoadSuccess, 2));
        Assert.Equal(1, main.socialGameService.googlePlayGameService.getUserRank());

        Restart();
        // No refresh happens after the restart, so the single entry is the list kept from before.
        VL_GooglePlayGameService service = StartGame().socialGameService.googlePlayGameService;
        Assert.True(service.isGPGSListLoadSuccess);
        TopPlayerFromPublicLeaderboard top = Assert.Single(service.topPlayerLocalList);
        Assert.Equal("1", top.rank);
        Assert.Equal("150000", top.score);
        Assert.Equal("Player", top.name);
    }

    [Fact]
    public void TiedPlayersAreAllKeptAndASecondLoadAddsNoneTwice()
    {
        RH_SocialGameService social = StartGame().socialGameService;
        string[] ranks = { "1", "1", "3" };
        for (int i = 0; i < ranks.Length; i++)
        {
            // Each call passes one player as fields joined by the separator string: id, rank,
            // score, name and a final "None". Two players share rank 1.
            social.FROMJAVA_SetTopPlayerList(string.Join("!@><", "p" + i, ranks[i], "100", "P" + i, "None"));
        }
        // Marks the list load as done, with "Y" as the state.
        social.FROMJAVA_LoadLeaderboardState("Y");

        Restart();
        RHSMainManager main = StartGame();
        VL_GooglePlayGameService service = main.socialGameService.googlePlayGameService;
        // Loads the saved list once more on top of the start's own load. Three ids, each once,
        // show that the tie keeps both players and that the reload adds no duplicates.
        main.maincoreHelper.GetHelperComponent<RH_SaveLoadHelper>().Load(service);
        Assert.Equal(new[] { "p0", "p1", "p2" }, service.topPlayerLocalList.Select(p => p.id));
        AssertNoException();
    }

    [Theory]
    [InlineData(GOOGLE_GIFTING_TYPE.Inbox, 10)]
    [InlineData(GOOGLE_GIFTING_TYPE.Wish, 0)]
    public void GiftPagesOfTheSignInService(GOOGLE_GIFTING_TYPE type, int coins)
    {
        RHSMainManager main = StartGame();
        // Coins are read from the inventory's post message before sign-in, so the difference is
        // only what the gift page added. Inbox adds 10 and Wish adds none.
        int before = int.Parse(main.inventoryHelper.GetPostMsg()["coin"]);
        main.socialGameService.Authenticate();
        RHUI_OpenGoogleGiftingService button = Add<RHUI_OpenGoogleGiftingService>();
        button.type = type;
        EngineHost.Click(button.gameObject);
        EngineHost.Step(60);

        Assert.Equal(before + coins, int.Parse(main.inventoryHelper.GetPostMsg()["coin"]));
        AssertNoException();
    }

    // ---- Ads

    static RHUI_UIManager Lobby()
    {
        // Looked up by name each time, because every scene load builds a new lobby.
        return GameObject.Find("UIManager").GetComponent<RHUI_UIManager>();
    }

    // Five practice plays from the lobby, each ended by its result screen's close button.
    [Theory]
    [InlineData(false, true, 1)]
    [InlineData(true, true, 0)]
    [InlineData(false, false, 0)]
    public void InterstitialAfterTheFifthCountedPlayThenTheLobby(bool premium, bool stage131Open, int interstitials)
    {
        RHSMainManager main = StartGame();
        if (premium)
        {
            main.inventoryHelper.AddPremiumPack();
        }
        if (stage131Open)
        {
            main.dataManager.playerData.playerInformation.enableStageList.Add(RHUtil.Data.RHData.GetID(1, 3, 1));
        }
        // Each loaded scene is built through Scenes.Create. The lobby is created by hand because
        // it is already the current scene.
        EngineHost.SceneLoaded += Scenes.Create;
        Scenes.Create("Lobby_Renewal");
        EngineHost.Step();
        GameObject.Find("UIManager").SendMessage("GoTrackPlayMode");
        // The static practice selection is set before GoGamePlay reads it.
        RHUI_EntrancePopHandler.practiceModeMusicID = "0101";
        RHUI_PracticeCharacterSelectInfo.CurCharacter = USER_SELCTED_CHARCTER.Ann;
        for (int play = 1; play <= 5; play++)
        {
            // No interstitial may appear before the fifth play ends. The only one expected comes
            // after the loop.
            Assert.Equal(0, Count("AdMob: interstitial shown"));
            GameObject.Find("UIManager").SendMessage("GoGamePlay");
            Assert.True(StepUntil(() => EngineHost.LoadedLevelName == "AssetLoad", 5));
            main.GoResult();
            Assert.True(StepUntil(() => GameObject.Find("UIManager") != null, 5));
            EngineHost.Step();
            // Slot 1 is the practice result screen, which must be open before returning to the
            // lobby.
            Assert.True(Lobby().resultHandler.resultScreenList[1].activeSelf);
            GameObject.Find("UIManager").SendMessage("GoLobbyFromResult");
            EngineHost.Step();
        }

        // The interstitial shows only when the player is not premium and 1-3-1 is open. Plays
        // count only when 1-3-1 is open, so premium blocks the ad but not the count.
        Assert.Equal(interstitials, Count("AdMob: interstitial shown"));
        Assert.Equal(stage131Open ? 5 : 0, main.adMobHelper.playCounter.PlayCount);
        Assert.False(Lobby().resultHandler.resultScreenList[1].activeSelf);
        Assert.True(Lobby().sceneHandler.gameModeList[(int)UI_SCENE_STATE.TrackPlay].activeSelf);
        AssertNoException();
    }

    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 0)]
    public void BannersShownAndHiddenUnlessPremium(bool premium, int times)
    {
        RHSMainManager main = StartGame();
        if (premium)
        {
            main.inventoryHelper.AddPremiumPack();
        }
        // The ad manager is wired while the result is inactive, so activating it can show the
        // banner. The pause and hide clicks follow.
        GameObject result = new GameObject("Result");
        result.SetActive(false);
        result.AddComponent<RHUI_AdMobToResult>().adMobManager = main.adMobHelper;
        result.SetActive(true);
        EngineHost.Step();
        result.SetActive(false);
        RHUI_BannerActiveMessage pause = Add<RHUI_BannerActiveMessage>();
        pause.pauseSprite = pause.gameObject.AddComponent<UISprite>();
        EngineHost.Click(pause.gameObject);
        EngineHost.Click(Add<RHUI_BannerHideMessage>().gameObject);

        // Two shows and two hides for a free player. None for a premium one.
        Assert.Equal(times, Count("AdMob: banner shown"));
        Assert.Equal(times, Count("AdMob: banner hidden"));
        AssertNoException();
    }

    // ---- Asset bundles

    // The server holds the repository's bundles; versions as {name: version}, else 1.
    void ServeBundles(string versions)
    {
        // The server's bundle files are copied only when no server is running yet. Later calls
        // just rewrite the version index, so tests can move or delete copies without touching the
        // originals.
        string folder = Path.Combine(dataPath, "bundles");
        if (server == null)
        {
            StartServer();
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(server.BundleFolder, "*", SearchOption.AllDirectories))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
        }
        File.WriteAllText(Path.Combine(folder, GameServer.Server.BundleIndexFile), versions);
        server.BundleFolder = folder;
    }

    // The "Downloading" scene as the first loading opens it.
    static Melmemex.UI.RH_CP_DownloadScene OpenDownloadScene()
    {
        GameObject scene = new GameObject("Downloading");
        scene.SetActive(false);
        Melmemex.UI.RH_CP_DownloadScene download = scene.AddComponent<Melmemex.UI.RH_CP_DownloadScene>();
        download.percentLabel = new GameObject("Percent").AddComponent<UILabel>();
        download.slider = new GameObject("Slider").AddComponent<UISlider>();
        // The slider starts at 0.5, so the expected 1 proves the download moved it.
        download.slider.sliderValue = 0.5f;
        scene.SetActive(true);
        return download;
    }

    [Fact]
    public void BundleIsDownloadedFromTheServerAndLoaded()
    {
        StartServer();
        RHSMainManager main = RHSMainManager.Instance;
        Melmemex.UI.RH_CP_DownloadScene download = OpenDownloadScene();
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName == "FirstLoading", 10));

        Assert.Equal("100%", download.percentLabel.text);
        Assert.Equal(1f, download.slider.sliderValue);
        // After the download, every file in the data folder except the player prefs is an expected
        // bundle, compared in ordinal order.
        Assert.Equal(Downloaded, Directory.GetFiles(dataPath).Select(Path.GetFileName).Where(f => f != "PlayerPrefs.json").OrderBy(f => f, StringComparer.Ordinal));
        Assert.False(main.assetBundleHelper.isNeedToUpdate);
        UnityEngine.Object loaded = null;
        main.assetBundleHelper.LoadAsset("Shine", asset => loaded = asset);
        Assert.True(StepUntil(() => loaded != null, 1));
        Assert.Equal("Shine", Assert.IsType<GameObject>(loaded).name);
        AssertNoException();
    }

    // The server fails to send one bundle: the download stops there and the update is still needed; the next
    // download, once the server has the bundle again, fetches it and the rest.
    [Fact]
    public void BundleThatFailedToDownloadIsFetchedByTheNextDownload()
    {
        ServeBundles("{}");
        RHSMainManager main = StartGame();
        string shine = Path.Combine(server.BundleFolder, "Shine.prefab.json"), away = Path.Combine(dataPath, "Shine.away");
        // The file is moved into the data folder under a name that matches no bundle, so the
        // server lacks it and the first download stops short.
        File.Move(shine, away);
        OpenDownloadScene();
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName == "FirstLoading", 10));

        Assert.True(main.assetBundleHelper.isNeedToUpdate);
        Assert.False(File.Exists(Path.Combine(dataPath, "Shine")));
        File.Move(away, shine);
        OpenDownloadScene();
        // Once the file is back, a second download clears the update flag, and every expected
        // bundle must exist.
        Assert.True(StepUntil(() => !main.assetBundleHelper.isNeedToUpdate, 10));
        foreach (string bundle in Downloaded)
        {
            Assert.True(File.Exists(Path.Combine(dataPath, bundle)), bundle);
        }
        AssertNoException();
    }

    // The first start's download of the bundles the server holds, versions as ServeBundles takes them.
    void DownloadBundles(string versions)
    {
        ServeBundles(versions);
        Assert.True(StepUntil(() => RHSMainManager.Instance.assetBundleHelper.isInitialized, 10));
        bool finished = false;
        // The callback's result is kept, and the wait ends only once it is true.
        RHSMainManager.Instance.assetBundleHelper.DownloadAllAsset(result => finished = result);
        Assert.True(StepUntil(() => finished, 10));
    }

    // After a download, the next start queues the bundle again only when the server has a newer version;
    // a shipped bundle the server no longer lists stays as it is.
    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void DownloadedBundleIsQueuedAgainOnlyForANewerVersion(int serverVersion, bool queued)
    {
        DownloadBundles("{\"Shine\":2}");

        ServeBundles("{\"Shine\":" + serverVersion + "}");
        // MiniAnn is taken off the server, and the start must leave its existing local copy as it
        // is.
        File.Delete(Path.Combine(server.BundleFolder, "MiniAnn.prefab.json"));
        Restart();
        RH_AssetBundleHelper helper = StartGame().assetBundleHelper;
        Assert.Equal(queued, helper.isNeedToUpdate);
        // Only a server version above the stored 2 queues Shine. A version of 2 leaves the queue
        // empty, yet the download still reports Complete.
        Assert.Equal(queued ? new[] { "Shine" } : new string[0], helper.downloadQueue.Select(e => e.AssetBundleName).ToArray());
        bool? result = null;
        DownloadStateInfo state = helper.DownloadAllAsset(r => result = r);
        Assert.True(StepUntil(() => result == true, 10));
        Assert.Equal(DOWNLOAD_STATE.Complete, state.CurrentState);
        AssertNoException();
    }

    [Fact]
    public void AStartWhoseVersionCheckGetsAPageStillEndsTheBundleCheck()
    {
        DownloadBundles("{}");
        // The server is stopped and its address answered with an HTML page. The start must still
        // finish its check without asking for an update.
        server.Stop();

        // A network's sign-in page answers every request.
        using (Answering(server.Address, path => "<html>Sign in to use this network</html>"))
        {
            Restart();
            RH_AssetBundleHelper helper = StartGame().assetBundleHelper;
            Assert.False(helper.isNeedToUpdate);
        }
        AssertNoException();
    }

    [Fact]
    public void OfflineTheMissingBundleIsStillQueued()
    {
        // No server is started, so every expected bundle stays queued and the helper sits in
        // NeedUpdate.
        RH_AssetBundleHelper helper = StartGame().assetBundleHelper;

        Assert.True(helper.isNeedToUpdate);
        Assert.Equal(HELPER_ASSET_BUNDLE_STATE.NeedUpdate, helper.State);
        Assert.Equal(Downloaded, helper.downloadQueue.Select(e => e.AssetBundleName).OrderBy(n => n, StringComparer.Ordinal));
        AssertNoException();
    }

    // Queued loads: one that fails (its bundle not downloaded yet) answers null, and the next still loads.
    [Fact]
    public void LoadQueueGoesOnPastABundleThatFailsToLoad()
    {
        RH_AssetBundleHelper helper = StartGame().assetBundleHelper;
        List<UnityEngine.Object> loaded = new List<UnityEngine.Object>();
        // Loads finish in the order queued: Shine, never downloaded, gives null, and Halloween
        // still loads. The helper then returns to Idle.
        helper.LoadQueue.Enqueue(new LoadQueueInfo("Shine", loaded.Add));
        helper.LoadQueue.Enqueue(new LoadQueueInfo("Halloween", loaded.Add));
        helper.ProcessLoadingQueue();

        Assert.True(StepUntil(() => loaded.Count == 2, 1));
        Assert.Null(loaded[0]);
        Assert.Equal("Halloween", Assert.IsType<GameObject>(loaded[1]).name);
        Assert.Equal(HELPER_ASSET_BUNDLE_STATE.Idle, helper.State);
        AssertNoException();
    }

    // ---- Core

    // The flow master as a scene holds it starts once the main manager is up; it is none of the core's helpers.
    [Fact]
    public void FlowMasterStartsInASceneAndIsNoCoreHelper()
    {
        RHSMainManager main = StartGame();
        Add<RH_MainFlowMaster>();
        EngineHost.Step(2);

        // Once added to a scene, the flow master runs for two frames, but the core's helper lookup
        // never returns it.
        Assert.Null(main.maincoreHelper.GetHelperComponent<RH_MainFlowMaster>());
        AssertNoException();
    }

    // ---- Dev tools

    [Fact]
    public void UnlockAllFromTheDebugTool()
    {
        RHSMainManager main = StartGame();
        GameObject tool = new GameObject("Debug");
        tool.SetActive(false);
        // debugBuildOnly is set while the tool is inactive, so the tool sees it on activation.
        tool.AddComponent<RHUtil_Debug>().debugBuildOnly = true;
        tool.SetActive(true);
        tool.SendMessage("OnUnlockAllContentsMessage");
        tool.SendMessage("OnAutoPlayCheckboxMessage", true);
        EngineHost.Step();

        Assert.Equal("Lobby_Renewal", EngineHost.LoadedLevelName);
        Assert.True(main.debug_AutoPlay);
        // After a restart, everything unlocked persists: all stages, four characters in this
        // order, and the ranking mode.
        Restart();
        PlayerInfo info = StartGame().dataManager.playerData.playerInformation;
        Assert.Equal(PrineTro.SaveDataUtil.GetAllStageIDList(), info.enableStageList);
        Assert.Equal(new[] { CHARACTER.JULY_ANN, CHARACTER.MC_WAYNE, CHARACTER.SIMPLEY_LITA, CHARACTER.DJ_NUMI }, info.enableCharacterList);
        Assert.Contains(UI_SCENE_STATE.RandomPlay, info.enableGameModeList);

        tool = new GameObject("Debug");
        // The reset message takes effect at once, without a frame, leaving only 1-1-1 open.
        tool.AddComponent<RHUtil_Debug>().SendMessage("OnResetContentsMessage");
        Assert.Equal(new[] { RHUtil.Data.RHData.GetID(1, 1, 1) }, RHSMainManager.Instance.dataManager.playerData.playerInformation.enableStageList);
        AssertNoException();
    }

    [Fact]
    public void BundleTestToolLoadsTheNamedBundle()
    {
        StartGame();
        Add<TEST_AssetBundleLoadUsingHelper>();
        // The name is typed into the test tool's GUI field, which logs loadComplete once the
        // bundle has loaded.
        EngineHost.TypeInGUITextField("Halloween");
        EngineHost.ClickGUIButton("Load Asset");

        Assert.True(StepUntil(() => EngineHost.Log.Contains("loadComplete : Halloween (UnityEngine.GameObject)"), 5));
        AssertNoException();
    }

    [Fact]
    public void BundleTestSpawnsTheServersBundle()
    {
        StartServer();
        StartGame();
        Add<AssetBundleTest>();
        EngineHost.Step();
        EngineHost.ClickGUIButton("Cherryblossom : Cherryblossom");

        Assert.True(StepUntil(() => GameObject.Find("Cherryblossom(Clone)") != null, 5));
        GameObject first = GameObject.Find("Cherryblossom(Clone)");
        // A second click replaces the clone. Unity's null check becomes true for the destroyed
        // first clone, and a new clone exists.
        EngineHost.ClickGUIButton("Cherryblossom : Cherryblossom");

        Assert.True(StepUntil(() => first == null && GameObject.Find("Cherryblossom(Clone)") != null, 5));
        AssertNoException();
    }

    [Fact]
    public void DevPostStoresTheInventoryAndReadsItBack()
    {
        StartServer();
        StartGame();
        Add<RH_DEV_POST>();
        // The inventory is sent and then read back, with three frames for each request.
        EngineHost.ClickGUIButton("send");
        EngineHost.Step(3);
        EngineHost.ClickGUIButton("get");
        EngineHost.Step(3);

        Assert.Contains("\"goodLuckType\":\"\"", server.Saves["tester@mail.example"]["inventory"]);
        // Both replies carry the reply form, with pairs separated by # and key and value by ^. The
        // good-luck type is empty in both.
        Assert.Equal(2, EngineHost.Log.Count(l => l.StartsWith("WWW OK!") && l.Contains("hasGoodLuck^False#goodLuckType^#")));
        // The network helper reads the same reply, the empty good-luck type too.
        Dictionary<string, string> parsed = RHSMainManager.Instance.networkHelper.NetworkResultParse(EngineHost.Log.Last(l => l.StartsWith("WWW OK!")).Substring(7));
        Assert.Equal("False", parsed["hasGoodLuck"]);
        Assert.Equal("", parsed["goodLuckType"]);
        AssertNoException();
    }
}
