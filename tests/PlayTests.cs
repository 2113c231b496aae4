// Jobs 7-12 and 26: a stage loaded, played (taps judged, combo, fever, HP, score, box items), paused and resumed,
// retired and cleared, with equipped items, dialogue, the HUD and the sequenced characters as the scenes hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmemex.Item;
using RHUtil.Data;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// BuildScene is static and handles every EngineHost.SceneLoaded event, so it reads the loader
    /// type from this field; Start sets it before the first scene loads, and the "AssetLoad" scene
    /// gets a component of that type.
    /// </summary>
    static Type loader;
    /// <summary>
    /// These statics are reassigned each time BuildScene builds a scene, so they always point at
    /// the parts of the most recently built scene; tests read them after the matching scene has
    /// loaded.
    /// </summary>
    static UILabel scoreLabel, viewerLabel, comboLabel, titleLabel;
    static UISlider lifeSlider, feverSlider;
    static GameObject hud, count, pauseScreen;
    static RHInGameUI inGameUI;
    static RHUSequencerMonster monster;
    static RHUSequencerItem box;

    /// <summary>
    /// Start fills this from logic.JudgeEvent in the order judges arrive, so tests can compare the
    /// whole sequence. Judges raised before Start subscribes are not recorded.
    /// </summary>
    readonly List<JUDGE_TYPE> judges = new List<JUDGE_TYPE>();
    /// <summary>
    /// Each time a hooked sequencer starts playback, its "Parent/Sequencer" name is appended here,
    /// with the "(Clone)" suffix removed and repeats kept.
    /// </summary>
    readonly List<string> played = new List<string>();
    RH_GameLogic logic;
    CAudio audio;

    static RHSMainManager Main { get { return RHSMainManager.Instance; } }

    // ---- the scenes, as their files would hold them
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The active flag is set before any component is added. An inactive object defers Awake
        // until it is activated, so callers can fill fields first and switch the object on
        // afterwards.
        go.SetActive(active);
        go.transform.parent = parent;
        return go;
    }

    static T Part<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static USSequencer Seq(string name, Transform parent)
    {
        return Part<USSequencer>(name, parent);
    }

    static TweenScale Tween(string name, Transform parent)
    {
        // Scale tweens start on an inactive object, so they stay idle until the UI code enables
        // them.
        TweenScale t = Obj(name, parent, false).AddComponent<TweenScale>();
        t.duration = 0.2f;
        return t;
    }

    static GameObject Button(string name, Transform parent, GameObject target, string function)
    {
        // The button is wired so that a click on this object sends `function` to `target`. The
        // pause screen uses the function name as the object name, which is how tests find
        // "OnResume" and its siblings with GameObject.Find.
        UIButtonMessage button = Part<UIButtonMessage>(name, parent);
        button.target = target;
        button.functionName = function;
        return button.gameObject;
    }

    static GameObject Animated(string name, Transform parent)
    {
        GameObject go = Obj(name, parent, false);
        go.AddComponent<Animation>();
        return go;
    }

    static void BuildScene(string scene)
    {
        // Builds scene content by name. "AssetLoad" gets only the loader and "gameScene_renewal"
        // gets the GameCore prefab plus the in-game UI. Every other scene except the lobby gets
        // spawn points, the monster, the item box and the backdrop.
        if (scene == "AssetLoad")
        {
            Obj("Loader", null).AddComponent(loader);
        }
        else if (scene == "gameScene_renewal")
        {
            // The prefab has to be instantiated before BuildInGameUI, which looks up "GameManager"
            // and an RH_GameLogic from it. If either is missing, GameObject.Find returns null and
            // the .transform access throws.
            UnityEngine.Object.Instantiate(Resources.Load("Prefebs/GameCore/GameCore"));
            BuildInGameUI();
        }
        else if (scene != "Lobby_Renewal")
        {
            Obj("PlayerSpawn", null).tag = "PlayerSpawn";
            Obj("ManagerSpawn", null).tag = "ManagerSpawn";
            monster = Part<RHUSequencerMonster>("Monster", null);
            monster.noteAnimation = Seq("Note", monster.transform);
            // Only the first judge slot has a sequencer. The other three stay null, and tests look
            // only for "Monster/Hit".
            monster.judgeAnimation = new[] { Seq("Hit", monster.transform), null, null, null };
            box = Part<RHUSequencerItem>("Box", null);
            // FindObjectOfType returns whichever RH_GameLogic is loaded when this scene is built,
            // or null if none exists yet.
            box.loginMgr = UnityEngine.Object.FindObjectOfType<RH_GameLogic>();
            box.signal = "OnItemPicked";
            box.positiveItemAni = new[] { Seq("PositiveIn", box.transform), Seq("PositiveOut", box.transform) };
            box.nagativeItemAni = new[] { Seq("NegativeIn", box.transform), Seq("NegativeOut", box.transform) };
            // Eight pick sequencers named Pick0 to Pick7. The item test expects "Box/Pick0" after
            // one box tap.
            box.itemPickAni = Enumerable.Range(0, 8).Select(i => Seq("Pick" + i, box.transform)).ToArray();
            RHUScquencerScene backdrop = Part<RHUScquencerScene>("Backdrop", null);
            // Twelve backdrop sequencers, each named after the SEQUENCE value it is cast from, so
            // a recorded name such as "Backdrop/CUT_SCENE2" is one of those enum names.
            backdrop.sequenceAni = Enumerable.Range(0, 12).Select(i => Seq(((SEQUENCE)i).ToString(), backdrop.transform)).ToArray();
        }
    }

    static void BuildInGameUI()
    {
        Transform gm = GameObject.Find("GameManager").transform;
        AudioClip clip = Resources.Load<AudioClip>("mr");
        RHAudioSourcePool pool = Part<RHAudioSourcePool>("AudioSourcePool", null);
        // Tagged and named the same way; the fever test finds it by the name "AudioSourcePool" to
        // check whether any of its sources is playing.
        pool.tag = "AudioSourcePool";
        RHSceneSequence sequence = Part<RHSceneSequence>("SceneSequence", gm);
        sequence.audioSourcePool = pool;
        // A single loaded clip serves as the fever, retire and clear cue and as the only notice
        // clip.
        sequence.feverAudio = sequence.retireAudio = sequence.stageClearAudio = clip;
        sequence.readyGoObj = Animated("ReadyGo", sequence.transform);
        sequence.retireSeqObject = Animated("Retire", sequence.transform);
        sequence.clearSeqObject = Animated("Clear", sequence.transform);
        Part<RHNoticeAudio>("NoticeAudio", null).noticeAudioClips = new[] { clip };

        GameObject ui = Obj("InGameUI", null);
        inGameUI = ui.AddComponent<RHInGameUI>();
        RHUI_BackButtonManager back = ui.AddComponent<RHUI_BackButtonManager>();
        back.UIManager = inGameUI;
        inGameUI.noticePanel = Tween("Notice", ui.transform).gameObject;
        inGameUI.greyBackground = Tween("Grey", ui.transform).gameObject;
        RHUI_PauseScreen ps = inGameUI.pauseScreen = Part<RHUI_PauseScreen>("PauseScreen", ui.transform);
        ps.pauseButton = Button("PauseButton", ui.transform, ui, "OnPause");
        // The screen starts inactive and the pause test expects pausing to show it. The three
        // buttons are its children, so they share its active state.
        ps.pauseScreen = pauseScreen = Obj("Screen", ps.transform, false);
        foreach (string function in new[] { "OnResume", "OnRestart", "OnEnd" })
        {
            Button(function, pauseScreen.transform, ui, function);
        }
        ps.pauseTypo = Obj("Typo", ps.transform, false);
        // The countdown object starts inactive. The pause test expects it to be shown after Resume
        // and hidden again once the game is PLAYING.
        count = inGameUI.count = Obj("Count", ui.transform, false);
        RHIngameCount counter = count.AddComponent<RHIngameCount>();
        counter.uiMgr = inGameUI;
        counter.count3 = Tween("3", count.transform);
        counter.count2 = Tween("2", count.transform);
        counter.count1 = Tween("1", count.transform);
        // The back-button component on the countdown sends the Count state and restores Playing
        // afterwards. It is given an empty target array rather than none.
        RHUI_BackButtonComponent countBack = count.AddComponent<RHUI_BackButtonComponent>();
        countBack.backBtnManager = back;
        countBack.sendState = IN_GAME_UI_STATE.Count;
        countBack.customRestoreState = true;
        countBack.customState = IN_GAME_UI_STATE.Playing;
        countBack.messageTargetObjects = new RHUI_BackButtonComponent.BackButtonTargetObj[0];

        hud = Obj("HUD", ui.transform);
        // The HUD is the only element the UI sequence receiver controls. Tests expect it active
        // during play and inactive once the stage has returned to the lobby.
        Part<RHInGameUISequenceReciever>("UISequence", ui.transform).sequenceUIArray = new[] { hud };
        // This local takes the logic that came with GameCore and shadows the instance field, which
        // Start fills later with the same kind of lookup.
        RH_GameLogic logic = UnityEngine.Object.FindObjectOfType<RH_GameLogic>();
        RHScoreViewer score = Part<RHScoreViewer>("Score", hud.transform);
        score.LogicMgr = logic;
        scoreLabel = score.scoreLabe = score.gameObject.AddComponent<UILabel>();
        ScoreViewer viewer = Part<ScoreViewer>("ScoreViewer", hud.transform);
        viewer.drawUpdateLate = 5000;
        viewerLabel = viewer.gameObject.AddComponent<UILabel>();
        RHUI_ComboLebel combo = Part<RHUI_ComboLebel>("Combo", hud.transform);
        combo.gameObject.AddComponent<Animation>();
        combo.logicMgr = logic;
        combo.incommingAni = combo.outAni = Resources.Load<AnimationClip>("combo");
        comboLabel = combo.comboLabel = Part<UILabel>("ComboLabel", combo.transform);
        comboLabel.gameObject.AddComponent<Animation>();
        RHUI_LifeSlider life = Part<RHUI_LifeSlider>("Life", hud.transform);
        life.logicMgr = logic;
        lifeSlider = life.sliderUI = life.gameObject.AddComponent<UISlider>();
        // One sprite fills all three slider roles, for both the life slider and the fever slider
        // below.
        life.outterSlider = life.innerSlider = life.backSlider = life.gameObject.AddComponent<UISprite>();
        life.sliderAniSpeed = 1000f;
        RHFeverSlider fever = Part<RHFeverSlider>("Fever", hud.transform);
        fever.logicMgr = logic;
        feverSlider = fever.sliderUI = fever.gameObject.AddComponent<UISlider>();
        fever.outterSlider = fever.innerSlider = fever.backSlider = fever.gameObject.AddComponent<UISprite>();
        fever.sliderAniSpeed = 1000f;
        RHUI_SongTitle title = Part<RHUI_SongTitle>("Title", hud.transform);
        title.gameObject.AddComponent<Animation>();
        titleLabel = title.uiSongLabel = title.gameObject.AddComponent<UILabel>();
        // The tray is built inactive and switched on only after both of its references are set, so
        // its wake-up code already sees the item manager and the logic.
        GameObject trayObject = Obj("Tray", hud.transform, false);
        Melmemex.IngameUI.RH_CP_ItemIconTray tray = trayObject.AddComponent<Melmemex.IngameUI.RH_CP_ItemIconTray>();
        tray.itemMananger = UnityEngine.Object.FindObjectOfType<RH_ItemManager>();
        tray.logicMgr = logic;
        trayObject.SetActive(true);
    }

    // ---- a player's part
    void Start(Type stageLoader, Action start, GAME_STATE until = GAME_STATE.PLAYING)
    {
        // The loader and the scene handler have to be in place before start() triggers the first
        // scene load; otherwise that load would not be built.
        loader = stageLoader;
        EngineHost.SceneLoaded += BuildScene;
        start();
        // Sequencers are hooked only after game data is loaded, because the character clones exist
        // only then. Names that GameObject.Find cannot resolve are dropped by the null filter.
        Assert.True(StepUntil(() => Main.gameDataLoaded, 20));
        foreach (USSequencer s in new[] { "Player_Ann(Clone)", "Player_McWayne(Clone)", "Player_lita(Clone)", "Manager_Msravit(Clone)", "Manager_BurningHeart(Clone)", "Manager_Shogun(Clone)", "Monster", "Box", "Backdrop" }
            .Select(GameObject.Find).Where(go => go != null).SelectMany(go => go.GetComponentsInChildren<USSequencer>()))
        {
            // For example, a sequencer "Input" under "Player_Ann(Clone)" is recorded as
            // "Player_Ann/Input". The foreach variable is fresh on each pass, so each handler
            // keeps its own name.
            string name = s.transform.parent.name.Replace("(Clone)", "") + "/" + s.name;
            s.PlaybackStarted += () => played.Add(name);
        }
        Assert.True(StepUntil(() => Main.gameState == until, 20));
        // Logic and audio are looked up only once the awaited state is reached. The judge handler
        // is added last, so only judges raised from then on are collected.
        logic = UnityEngine.Object.FindObjectOfType<RH_GameLogic>();
        audio = UnityEngine.Object.FindObjectOfType<CAudio>();
        logic.JudgeEvent += (l, j) => judges.Add(j);
    }

    void StartStory(int channel, int episode, int stage)
    {
        Start(typeof(RHStageLoader), () => Main.StartStoryStage(channel, episode, stage));
    }

    // A tap whose Began the game reads at music time t (or the first frame after it), ended by the finger or the system.
    void TapAt(float t, TouchPhase end = TouchPhase.Ended)
    {
        // Steps until one more 60-per-second frame would bring music time to t. For t = 1.25 that
        // is a played time of at least 1.25 − 0.0001 − 0.01667 ≈ 1.2332. Began is then read on the
        // next frame, and the touch ends one frame later, with three further frames to let the
        // judge settle.
        Assert.True(StepUntil(() => audio.GetMusicPlayedTime() + 1f / 60f >= t - 1e-4f, 5));
        EngineHost.Touch(new Vector2(100, 100), TouchPhase.Began);
        EngineHost.Step(1);
        EngineHost.Touch(new Vector2(100, 100), end);
        EngineHost.Step(3);
    }

    void TapBox()
    {
        // Began lands on the ItemBox collider. The end is sent at the same screen point TapAt
        // uses.
        EngineHost.TouchCollider(GameObject.Find("ItemBox").GetComponent<Collider>());
        EngineHost.Step(1);
        EngineHost.Touch(new Vector2(100, 100), TouchPhase.Ended);
        EngineHost.Step(3);
    }

    bool ToLobby(float seconds = 20)
    {
        // The second argument to StepUntil is in seconds, as this parameter's name shows.
        return StepUntil(() => EngineHost.LoadedLevelName == "Lobby_Renewal", seconds);
    }

    // ---- jobs
    [Fact]
    public void StoryStageIsLoadedPlayedAndCleared()
    {
        StartStory(1, 2, 1);
        CNote notes = UnityEngine.Object.FindObjectOfType<CNote>();
        // Five notes a quarter second apart, half of the 0.5 bpmToTime asserted below.
        Assert.Equal(new[] { 1f, 1.25f, 1.5f, 1.75f, 2f }, notes.inputNote.Select(n => n.hitTime));
        Assert.NotNull(audio.musicAudioSource.clip);
        Assert.Equal(0.5f, Main.sceneInfo.bpmToTime);
        Assert.True(hud.activeSelf);
        Assert.Equal("Track 1-2-1", titleLabel.text);
        EngineHost.Step(2);
        Assert.Contains(GameObject.Find("NoticeAudio").GetComponents<AudioSource>(), a => a.isPlaying);

        // Every note gets one tap at its own hit time, so all five are expected to be judged
        // PERFECT.
        foreach (NoteElement n in notes.inputNote)
        {
            // The first touch is cancelled by the system: the lane takes the next ones all the same.
            TapAt(n.hitTime, n.hitTime == 1f ? TouchPhase.Canceled : TouchPhase.Ended);
        }
        EngineHost.Step(60);

        Assert.Equal(Enumerable.Repeat(JUDGE_TYPE.PERFECT, 5), judges);
        Assert.Equal(5, logic.combo);
        Assert.Equal(logic.score.ToString(), scoreLabel.text);
        Assert.Equal(logic.score.ToString(), viewerLabel.text);
        Assert.Equal("5", comboLabel.text);
        Assert.Equal(1f, lifeSlider.sliderValue);
        // Each PERFECT adds 3 fever (the feverGain table in the judge test), so five give 15, and
        // the slider shows fever / 100 = 0.15.
        Assert.Equal(0.15f, feverSlider.sliderValue, 3);
        Assert.Contains("Player_Ann/Input", played);
        Assert.Contains("Manager_Msravit/Idle", played);
        Assert.Contains("Monster/Note", played);
        Assert.Contains("Monster/Hit", played);

        Assert.True(ToLobby());
        Assert.False(hud.activeSelf);
        Assert.Contains("Manager_Msravit/Win", played);
        Assert.Contains("Player_Ann/Win", played);
        PlayResult result = Main.GetPlayResult();
        Assert.Equal(5, result.perpect);
        Assert.Equal(5, result.maxCombo);
        Assert.Equal(logic.score, result.score);
        Assert.Equal(1 * 15 + 40, result.coin);
        // Clearing stage 1-2-1 enables 1-2-2. The retire test checks that the same stage stays
        // disabled after a failure.
        Assert.True(Main.dataManager.GetEnableStage(RHData.GetID(1, 2, 2)));
        AssertNoException();
    }

    [Theory]
    [InlineData(typeof(Melmemex.UI.RH_CP_AssetLoaderPC))]
    [InlineData(typeof(Melmemex.UI.RH_CP_AssetLoader))]
    [InlineData(typeof(Melmemex.Components.RH_CP_StageLoader))]
    public void OtherLoadersHandTheStageToTheGame(Type stageLoader)
    {
        // A channel-4 stage: its background is one the loaders must find by name too. Its bundles are not in the app:
        // the first start downloaded them, and the bundle loader reads them from persistentDataPath.
        StartServer();
        // The helper must be initialized before DownloadAllAsset is called. The callback sets
        // `downloaded`, and StepUntil polls that flag until it is true or the time runs out.
        Assert.True(StepUntil(() => Main.assetBundleHelper.isInitialized, 10));
        bool downloaded = false;
        Main.assetBundleHelper.DownloadAllAsset(result => downloaded = result);
        Assert.True(StepUntil(() => downloaded, 10));
        Start(stageLoader, () => Main.StartStoryStage(4, 1, 1));

        // The stage's five notes reach the game through each loader, along with its music clip and
        // its channel's two characters.
        Assert.Equal(5, UnityEngine.Object.FindObjectOfType<CNote>().parsedNotes[0].inputNotes.Length);
        Assert.NotNull(audio.musicAudioClips[0]);
        Assert.NotNull(GameObject.Find("Player_Numi(Clone)"));
        Assert.NotNull(GameObject.Find("Manager_Galaxystar(Clone)"));
        Assert.True(ToLobby());
        AssertNoException();
    }

    [Fact]
    public void RankingStagePlaysEverySongInTurn()
    {
        List<string> titles = new List<string>();
        Start(typeof(RHStageLoader), () => Main.StartRandomStage(CHARACTER.JULY_ANN, LEVEL_OF_DIFFICULTY.Easy));
        // The predicate also samples the title label on every step, recording each new text in the
        // order it first appears. It then stops once the lobby is loaded, so the list ends up as
        // the songs in the order they were played.
        Assert.True(StepUntil(() =>
        {
            if (!titles.Contains(titleLabel.text))
            {
                titles.Add(titleLabel.text);
            }
            return EngineHost.LoadedLevelName == "Lobby_Renewal";
        }, 60));

        Assert.Equal(Main.selectedStageInfo.songInfo.Select(s => s.title).Distinct(), titles);
        Assert.Contains("Manager_Msravit/Outro", played);
        Assert.Contains("Backdrop/CUT_SCENE2", played);
        // One full run of the random stage raises the ranking-mode clear count from 0 to 1; the
        // retire test expects 0 after a failure.
        Assert.Equal(1, Main.dataManager.playerData.playerInformation.rankingModeClearedCount);
        AssertNoException();
    }

    [Fact]
    public void MonsterAttacksRetireThePlayer()
    {
        StartStory(1, 2, 1);
        // From the 100 HP the game starts with, nine attacks leave 10, that is 10 per attack. The
        // tenth attack empties HP and starts the retire sequence.
        for (int i = 0; i < 9; i++)
        {
            monster.SendMessage("Attack");
        }
        Assert.Equal(10f, logic.HP);
        EngineHost.Step(1);
        Assert.Contains("Player_Ann/Damage", played);

        monster.SendMessage("Attack");
        EngineHost.Step(1);
        Assert.Equal(GAME_STATE.SEQUENCE, Main.gameState);
        Assert.Contains("Manager_Msravit/Retire", played);
        Assert.Contains("Player_Ann/Retire", played);
        // The retire sequence has to run for more than 4 seconds and reach the lobby within 1
        // second after that.
        Assert.False(ToLobby(4f));
        Assert.True(ToLobby(1f));

        // Each of the ten attacks counts as a miss, and a retired stage pays no coin.
        Assert.Equal(10, Main.GetPlayResult().miss);
        Assert.Equal(0, Main.GetPlayResult().coin);
        Assert.False(Main.dataManager.GetEnableStage(RHData.GetID(1, 2, 2)));
        Assert.Equal(0, Main.dataManager.playerData.playerInformation.rankingModeClearedCount);
        AssertNoException();
    }

    [Fact]
    public void PauseResumesAfterTheCountdownRestartsAndLeaves()
    {
        StartStory(1, 2, 1);
        EngineHost.Step(20);
        EngineHost.Click(GameObject.Find("PauseButton"));
        // The music time is taken right after the click, and after 60 paused frames it must not
        // have moved at timeScale 0.
        float paused = audio.GetMusicPlayedTime();
        EngineHost.Step(60);

        Assert.Equal(GAME_STATE.PAUSE, Main.gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pauseScreen.activeSelf);
        Assert.False(inGameUI.pauseScreen.pauseButton.activeSelf);
        Assert.Equal(paused, audio.GetMusicPlayedTime());

        EngineHost.Click(GameObject.Find("OnResume"));
        EngineHost.Step(1);
        // Resume shows the countdown first, and the state stays PAUSE until the countdown ends
        // within 2 seconds.
        Assert.True(count.activeSelf);
        Assert.Equal(GAME_STATE.PAUSE, Main.gameState);
        Assert.True(StepUntil(() => Main.gameState == GAME_STATE.PLAYING, 2));
        Assert.False(count.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Step(2);
        Assert.True(audio.GetMusicPlayedTime() > paused);

        // Escape pauses while playing, and a second Escape while paused resumes through the same
        // countdown.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step(1);
        Assert.Equal(GAME_STATE.PAUSE, Main.gameState);
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(StepUntil(() => Main.gameState == GAME_STATE.PLAYING, 2));

        // Losing focus pauses at once, without a step. Restart reloads "AssetLoad" with timeScale
        // back at 1 and plays the stage again.
        EngineHost.ApplicationFocus(false);
        Assert.Equal(GAME_STATE.PAUSE, Main.gameState);
        EngineHost.Click(GameObject.Find("OnRestart"));
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName == "AssetLoad", 2));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(StepUntil(() => Main.gameState == GAME_STATE.PLAYING, 20));

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step(1);
        // End from the pause screen leaves for the lobby within a second and sets playAborted.
        EngineHost.Click(GameObject.Find("OnEnd"));
        Assert.True(ToLobby(1));
        Assert.True(Main.playAborted);
        AssertNoException();
    }

    [Fact]
    public void EquippedItemsActInPlay()
    {
        Melmemex.Maincore.Helpers.RH_Inventory inventory = Main.inventoryHelper;
        EngineHost.Step(2);
        // The coin is presumably there to pay for the four items. Each AddItem must succeed before
        // its item is equipped.
        inventory.EarnCoin(9000);
        foreach (ITEM_EFFECT_TYPE type in new[] { ITEM_EFFECT_TYPE.PerfectLife, ITEM_EFFECT_TYPE.ComboShield, ITEM_EFFECT_TYPE.GoodLuck, ITEM_EFFECT_TYPE.HammersHigh })
        {
            Assert.True(inventory.AddItem(type));
            inventory.EquipItem(type, true);
        }
        RH_GoodLuckItemElement goodLuck = (RH_GoodLuckItemElement)inventory.itemInventoryDict[ITEM_EFFECT_TYPE.GoodLuck].itemElement;
        // Cycles the GoodLuck effect until CoinPlus is the current one, so the stage starts with
        // coinPlus set.
        while (goodLuck.CurrentGoodLuckEffectType != GOODLUCK_ITEM_EFFECT_TYPE.CoinPlus)
        {
            goodLuck.ChangeCurrentGoodLuckEffect();
        }
        StartStory(1, 2, 1);

        Assert.Equal(3, logic.extraValue.comboDefence);
        Assert.True(logic.extraValue.coinPlus);
        Assert.Equal(1, Main.dataManager.playerData.playerInformation.itemUsedCount);
        Assert.Equal(0, inventory.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].count);
        Animator[] icons = GameObject.Find("Tray").GetComponentsInChildren<Animator>();
        // The tray shows one animated icon for each of the four equipped item types.
        Assert.Equal(4, icons.Length);

        monster.SendMessage("Attack");
        TapAt(1f);
        Assert.Equal(91f, logic.HP);
        TapBox();
        Assert.Contains("Box/Pick0", played);
        Assert.Equal(1, logic.stageResult.boxItemPositive);
        box.SendMessage("OnItemPickFinished");
        // The positive box pays coin in multiples of 20 while coinPlus is on.
        Assert.True(logic.coin > 0 && logic.coin % 20 == 0);
        TapAt(1.25f);
        // A tap 0.09 s after the 1.25 note and 0.16 s before the 1.5 note is judged MISS. The
        // combo stays at 2 and the shield's count drops from 3 to 2, because the shield absorbs
        // the break.
        TapAt(1.34f);
        Assert.Equal(JUDGE_TYPE.MISS, judges.Last());
        Assert.Equal(2, logic.combo);
        Assert.Equal(2, logic.extraValue.comboDefence);
        Assert.All(icons, a => Assert.True(a.GetBool("OnEvent")));

        // The next box comes before the picked one's showing time is up: it stays its own two beats.
        GameObject.Find("GameManager").GetComponent<RHGameManager>().PlayItemAnimation(1);
        float shown = Time.time;
        Assert.Contains("Box/NegativeIn", played);
        Assert.True(StepUntil(() => played.Contains("Box/NegativeOut"), 2));
        Assert.True(Time.time - shown >= 1f - 1e-3f);
        AssertNoException();
    }

    [Fact]
    public void StoryDialogueTypesStepsAndSkips()
    {
        // Stage 1-3-5 opens with dialogue, so Start waits for DIALOGUE rather than PLAYING.
        Start(typeof(RHStageLoader), () => Main.StartStoryStage(1, 3, 5), GAME_STATE.DIALOGUE);
        Transform window = GameObject.Find("Dialogue").transform.Find("Window");
        UILabel text = window.Find("Text").GetComponent<UILabel>();
        GameObject next = window.Find("Next").gameObject;
        List<DialogueInfo> lines = Main.dataManager.stringHandler.dialogueMessageDict[1350];
        Assert.True(StepUntil(() => window.gameObject.activeSelf, 5));
        Assert.True(window.parent.Find("Portraits/JulyAnn").gameObject.activeSelf);
        EngineHost.Step(3);
        // After three frames the first line is only partly typed, so the label holds a non-empty
        // proper prefix of it.
        Assert.True(text.text.Length > 0 && text.text.Length < lines[0].dialogue.Length && lines[0].dialogue.StartsWith(text.text));

        // The first click completes the typed line and shows Next. The second click moves on to
        // the next speaker's line and hides Next.
        EngineHost.Click(window.gameObject);
        Assert.Equal(lines[0].dialogue, text.text);
        Assert.True(next.activeSelf);
        EngineHost.Click(window.gameObject);
        Assert.Equal(lines[1].speakerName, window.Find("Speaker").GetComponent<UILabel>().text);
        Assert.False(next.activeSelf);
        // Clicks once per step until the window closes, then play begins.
        Assert.True(StepUntil(() =>
        {
            EngineHost.Click(window.gameObject);
            return !window.gameObject.activeSelf;
        }, 20));
        Assert.True(StepUntil(() => Main.gameState == GAME_STATE.PLAYING, 10));

        // A second dialogue opens during play. Skip closes it at once, and the stage still ends in
        // the lobby.
        Assert.True(StepUntil(() => window.gameObject.activeSelf, 20));
        EngineHost.Step(10);
        EngineHost.Click(window.parent.Find("Skip").gameObject);
        Assert.False(window.gameObject.activeSelf);
        Assert.True(ToLobby(2));
        AssertNoException();
    }

    [Fact]
    public void AutoPlayHitsEveryNoteEvenTwoAtOneTime()
    {
        Main.debug_AutoPlay = true;
        // Without Start, no sequencer or judge handlers are attached; only the play result is
        // checked.
        loader = typeof(RHStageLoader);
        EngineHost.SceneLoaded += BuildScene;
        Main.StartStoryStage(1, 2, 1);
        Assert.True(StepUntil(() => Main.gameDataLoaded, 20));
        NoteElement[] notes = UnityEngine.Object.FindObjectOfType<CNote>().parsedNotes[0].inputNotes;
        // Gives the third note the second note's hit time, so two notes share one time. Autoplay
        // must still score five PERFECTs.
        notes[2].hitTime = notes[1].hitTime;

        Assert.True(ToLobby());

        Assert.Equal(5, Main.GetPlayResult().perpect);
    }

    [Fact]
    public void WayneAndBurningHeartTakeTheirPlaces()
    {
        StartStory(2, 1, 1);
        TapAt(1f);

        GameObject manager = GameObject.Find("Manager_BurningHeart(Clone)");
        Assert.Equal("ManagerSpawn", manager.transform.parent.name);
        Assert.Equal(8.6f, manager.transform.localPosition.x);
        Assert.Equal("PlayerSpawn", GameObject.Find("Player_McWayne(Clone)").transform.parent.name);
        // StartsWith matches any manager sequencer whose name begins with "Idle".
        Assert.Contains(played, p => p.StartsWith("Manager_BurningHeart/Idle"));
        Assert.Contains("Player_McWayne/Input", played);
        AssertNoException();
    }

    [Fact]
    public void LitaAndShogunReactOnAChannel3Stage()
    {
        StartStory(3, 1, 1);
        foreach (NoteElement n in UnityEngine.Object.FindObjectOfType<CNote>().inputNote)
        {
            TapAt(n.hitTime);
        }
        monster.SendMessage("Attack");
        EngineHost.Step(1);
        Assert.True(ToLobby());

        Assert.Contains("Player_lita/Input", played);
        Assert.Contains("Player_lita/Damage", played);
        Assert.Contains(played, p => p.StartsWith("Manager_Shogun/Idle"));
        Assert.Contains("Manager_Shogun/Win", played);
        Assert.Contains("Player_lita/Win", played);
        AssertNoException();
    }

    [Fact]
    public void EffectsFollowCombosJudgesAndTempo()
    {
        StartStory(1, 2, 1);
        Cani cani = UnityEngine.Object.FindObjectOfType<Cani>();
        // A manager without a combo fail animation, a combo scale, judge effects with no GREAT one, and a pool.
        RHUSequenceManager manager = Part<RHUSequenceManager>("Manager", null);
        manager.outroAni01 = manager.outroAni02 = manager.retireAni = manager.winAni = Seq("Outro", manager.transform);
        manager.idleAnimations = new[] { Seq("Idle", manager.transform), Seq("Idle2", manager.transform) };
        manager.comboAnimations = new[] { Seq("Combo", manager.transform) };
        manager.comboAnimations[0].PlaybackStarted += () => played.Add("Manager/Combo");
        RHComboGradeScale scale = Part<RHComboGradeScale>("ComboScale", null);
        scale.aniMgr = cani;
        scale.gradeScale = new[] { 1.2f, 1.5f };
        RHAnimationJudge judgeEffects = Part<RHAnimationJudge>("JudgeEffects", null);
        judgeEffects.aniMgr = cani;
        GameObject perfect = Animated("Perfect", judgeEffects.transform);
        // Only the first judge slot has an effect object, so a GREAT shows nothing.
        judgeEffects.judgeAniObjs = new[] { perfect, null };
        // The pool is built inactive so its target and Cani are set before it wakes up. On
        // activation it copies the template, and the tag count is the template plus
        // pollingObjectsCount copies.
        GameObject pool = Obj("Pool", null, false);
        RHAnimPoolingManager pooling = pool.AddComponent<RHAnimPoolingManager>();
        pooling.targetObj = Obj("Flyer", null);
        pooling.targetObj.tag = "Flyer";
        pooling.targetObj.AddComponent<Animation>();
        pooling.targetObj.AddComponent<RHAnimPoolObjOneAniType>();
        pooling.aniMgr = cani;
        pool.SetActive(true);
        Assert.Equal(1 + pooling.pollingObjectsCount, GameObject.FindGameObjectsWithTag("Flyer").Length);
        // With these flags set, both monster sequencers follow tempo changes: 240 BPM gives them a
        // playback rate of 2.
        monster.changeNoteAniBpm = monster.changeJudgeAniBpm = true;
        EngineHost.Step(1);

        cani.BPMChangeDelegate(240f);
        Assert.Equal(2f, monster.noteAnimation.PlaybackRate);
        Assert.Equal(2f, monster.judgeAnimation[0].PlaybackRate);

        TapAt(1f);
        Assert.True(perfect.activeSelf);
        // Setting the combo to 19 makes the next hit its 20th. At 20 the scale takes its first
        // grade, 1.2, and the manager's combo sequencer plays; a miss sets the scale back to 1.
        logic.combo = 19;
        // 0.045 s early is judged GREAT, as in the judge table below.
        TapAt(1.25f - 0.045f);
        Assert.Equal(new[] { JUDGE_TYPE.PERFECT, JUDGE_TYPE.GREAT }, judges);
        Assert.Equal(20, logic.combo);
        Assert.Equal(1.2f, scale.transform.localScale.x);
        Assert.Contains("Manager/Combo", played);
        TapAt(1.34f);
        Assert.Equal(JUDGE_TYPE.MISS, judges.Last());
        Assert.Equal(1f, scale.transform.localScale.x);
        TapAt(1.5f);
        // After the miss reset the combo, it is set to 19 again to show that the grade comes back
        // at 20.
        logic.combo = 19;
        TapAt(1.75f);
        Assert.Equal(20, logic.combo);
        Assert.Equal(1.2f, scale.transform.localScale.x);
        AssertNoException();
    }

    // ---- rules
    [Fact]
    public void FeverTurnsHitsPerfectGuardsHpAndDrains()
    {
        StartStory(1, 2, 1);
        // The message is sent with 97 so that the single tap that follows turns fever on.
        GameObject.Find("GameLogicManager").SendMessage("OnDecreaseFever", 97);
        TapAt(1f);
        Assert.True(logic.isFever);
        Assert.Contains(GameObject.Find("AudioSourcePool").GetComponents<AudioSource>(), a => a.isPlaying);

        // Outside fever, 0.122 s early is judged BAD (see the judge table), but in fever it counts
        // as PERFECT and an attack leaves HP at 100.
        TapAt(1.25f - 0.122f);
        monster.SendMessage("Attack");
        Assert.Equal(new[] { JUDGE_TYPE.PERFECT, JUDGE_TYPE.PERFECT }, judges);
        Assert.Equal(2, logic.combo);
        Assert.Equal(100f, logic.HP);
        float fever = logic.fever;
        // Thirty frames, half a second at the 60 per second TapAt assumes, drain 10 fever. The
        // slider tracks fever / 100.
        EngineHost.Step(30);
        Assert.Equal(fever - 10f, logic.fever, 2);
        Assert.Equal(logic.fever / 100f, feverSlider.sliderValue, 2);

        // Fever ends within 2 seconds, and two frames later no source in the pool is playing.
        Assert.True(StepUntil(() => !logic.isFever, 2));
        EngineHost.Step(2);
        Assert.DoesNotContain(GameObject.Find("AudioSourcePool").GetComponents<AudioSource>(), a => a.isPlaying);
        AssertNoException();
    }

    [Fact]
    public void AudioPoolStopsEverySourcePlayingTheClip()
    {
        RHAudioSourcePool pool = Add<RHAudioSourcePool>();
        AudioClip clip = Resources.Load<AudioClip>("mr");
        // Two sources play the same looping clip, and one StopAudio call for the clip must stop
        // both.
        pool.PlayAudio(clip, true);
        pool.PlayAudio(clip, true);
        pool.StopAudio(clip);
        EngineHost.Step(3);
        Assert.DoesNotContain(pool.GetComponents<AudioSource>(), a => a.isPlaying);
    }

    [Theory]
    [InlineData(0, -0.01f, JUDGE_TYPE.PERFECT)]
    [InlineData(0, -0.045f, JUDGE_TYPE.GREAT)]
    [InlineData(0, 0.075f, JUDGE_TYPE.GOOD)]
    [InlineData(0, -0.122f, JUDGE_TYPE.BAD)]
    [InlineData(0, -0.4f, JUDGE_TYPE.MISS)]
    [InlineData(4, -0.11f, JUDGE_TYPE.PERFECT)]
    public void TapsAreJudgedAgainstTheSyncedNoteTime(int syncStep, float offset, JUDGE_TYPE expected)
    {
        // With sync step 4, a tap 0.11 s before the written hit time is judged PERFECT, so the
        // sync setting moves the time taps are judged against.
        Main.SetSyncInfo(syncStep);
        StartStory(1, 2, 3);
        TapAt(1f + offset);

        Assert.Equal(new[] { expected }, judges);
        int[] feverGain = { 3, 2, 1, 0, 0 };
        int[] scoreOf = { 10, 5, 3, 1, 0 };
        int[] comboFactor = { 4, 2, 1, 0, 0 };
        // The tables are indexed by the judge's enum value, which the rows above give in the order
        // PERFECT, GREAT, GOOD, BAD, MISS. Only the last two cost HP, 2 each.
        int j = (int)expected;
        Assert.Equal(feverGain[j], logic.fever);
        Assert.Equal(j >= 3 ? 98f : 100f, logic.HP);
        // For PERFECT: 10 × 20 × ((1 + 4 × 0.005) × 1.17²) = 200 × 1.02 × 1.3689 ≈ 279.26,
        // truncated to 279. For GREAT: 100 × 1.01 × 1.3689 ≈ 138.26, truncated to 138.
        Assert.Equal((int)(scoreOf[j] * 20f * ((1 + comboFactor[j] * 0.005f) * Mathf.Pow(1.17f, 2))), logic.score);
    }
}
