// Jobs 3, 4, 6, 14, 15, 16: the lobby (Lobby_Renewal) as its scene holds it, driven by the messages its buttons send.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RHUtil.Data;
using RHUtil.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from a reset engine, a new data folder and the game's statics as at start, all
/// from GameTest. It then starts the local server and boots the main manager, and adds only the
/// lobby objects its checks need. The lobby keeps its state in static fields, and the assembly
/// attribute in GameTest turns off parallel test runs, so the tests cannot change each other's
/// statics while they run.
/// </summary>
public class LobbyTests : GameTest
{
    /// <summary>
    /// Set by CreateLobby. Send, Panel, Entrance and BuildJukebox all read it, so each of them
    /// needs CreateLobby to have run first.
    /// </summary>
    GameObject uiManager;
    /// <summary>
    /// Set by Entrance. The tests read entrancePopObj to see whether the popup opened, and
    /// InfoObjList to see which of its three info pages is showing.
    /// </summary>
    RHUI_EntrancePopHandler entrance;
    /// <summary>
    /// The character select inside the entrance window; CharacterButton adds its buttons under this
    /// object.
    /// </summary>
    RHUI_CharacterSelect select;

    /// <summary>
    /// The chain is read again on every access, so after Restart and Boot it reaches the current
    /// main manager's data. Tests change it before CreateLobby so the lobby's first frame sees the
    /// change.
    /// </summary>
    PlayerInfo Player { get { return RHSMainManager.Instance.dataManager.playerData.playerInformation; } }

    /// <summary>
    /// What the lobby leaves for the next scene; tests read it only after Load has seen that level
    /// arrive.
    /// </summary>
    SelectedStageInfo Selected { get { return RHSMainManager.Instance.selectedStageInfo; } }

    public LobbyTests()
    {
        // StartServer sets RH_SERVER_ADDRESS before Boot steps any frame, so the address is
        // already in place while the main manager initializes.
        StartServer();
        Boot();
    }

    // The game as the first loading leaves it: the main manager and its helpers up, the lobby's statics as at start.
    static void Boot()
    {
        // Every non-public static field of GoogleIABManager is set to null, so no value left by an
        // earlier test carries into this one. Restart only restores the fields it captured from
        // RHSMainManager's assembly.
        foreach (FieldInfo billingEvent in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            billingEvent.SetValue(null, null);
        }
        // Found by name: if the private field "instance" is renamed, GetField returns null and
        // this line throws NullReferenceException. Clearing it makes RHUI_UIData.Instance start
        // over, and the practice test relies on that for its per-mode characters.
        typeof(RHUI_UIData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(RHUI_UIManager).GetField("isGamePlay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // The lobby's static selections go back to the values the tests assume at start: Default
        // states, Ann for practice, KA for ranking and no practice track.
        RHUI_UIManager.CurrentSceneState = UI_SCENE_STATE.Default;
        RHUI_ChannelInfo.CurrentChannel = RHUI_ChannelInfo.PrevChannel = USER_SELCTED_CHARCTER.Default;
        RHUI_Episode.curEpState = EPISODE_STATE.Default;
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Default;
        // AfterAPlayTheLobbyShowsTheResultUnlessAbortedThenTheMode writes this field directly, so
        // it is cleared here for the next test.
        RHUI_EntrancePopHandler.practiceModeMusicID = string.Empty;
        RHUI_PracticeCharacterSelectInfo.CurCharacter = USER_SELCTED_CHARCTER.Ann;
        RHUI_RankingCharacterSelectInfo.CurCharacter = USER_SELCTED_CHARCTER.KA;
        // StepUntil turns seconds into frames at 60 per second, so this waits at most 60 frames.
        // The extra Step lets one more frame run after initialization finishes.
        Assert.True(StepUntil(() => RHSMainManager.Instance.maincoreHelper.isInitialized, 1f));
        EngineHost.Step();
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        // The active flag is set before parenting, so a child made with active false stays
        // switched off (activeSelf false) under an active parent.
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static List<GameObject> Children(GameObject parent, string name, int count)
    {
        // Each object is named with its index, such as Info0, Info1 and Info2, and all start
        // inactive. The code under test switches one on, and the tests check which index it chose.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            list.Add(Child(parent, name + i, false));
        }
        return list;
    }

    // A template the lists copy, kept out of the scene as a prefab is.
    static GameObject Prefab(string name)
    {
        // The template stays active itself but sits under the inactive "Holder", so its own
        // components never run. Unity copies activeSelf on Instantiate, so copies made from it
        // start active.
        return Child(Child(new GameObject("Prefabs"), "Holder", false), name);
    }

    static UIGrid Grid(GameObject parent, out UIDraggablePanel panel)
    {
        // The out parameter returns the UIDraggablePanel, so callers can assign it straight into
        // the list view's panel field.
        panel = Child(parent, "Panel").AddComponent<UIDraggablePanel>();
        panel.gameObject.AddComponent<UIPanel>();
        UIGrid grid = Add<UIGrid>(panel.gameObject, "Grid");
        // Every row of the grid is 100 high.
        grid.cellHeight = 100f;
        return grid;
    }

    GameObject Panel(UI_SCENE_STATE mode)
    {
        // The list is indexed by the enum's integer value, so the scene's gameModeList must keep
        // the order of UI_SCENE_STATE.
        return uiManager.GetComponent<RHUI_UISceneHandler>().gameModeList[(int)mode];
    }

    // The lobby scene's entry; each test adds the parts its job needs before the first frame.
    void CreateLobby()
    {
        Scenes.Create("Lobby_Renewal");
        // If the scene builds no "UIManager", Find returns null and every later Send or Panel call
        // throws.
        uiManager = GameObject.Find("UIManager");
    }

    void Send(string message)
    {
        // One Step after SendMessage lets the handler's work for the next frame run before the
        // test checks it.
        uiManager.SendMessage(message);
        EngineHost.Step();
    }

    void Load(string level)
    {
        // Waits up to 300 frames (5 seconds). The failure message names the level that never
        // became current.
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName == level, 5f), "not loaded: " + level);
    }

    // The entrance popup with a character select and a start button sending "GoGamePlay" to the lobby driver.
    void Entrance(GameObject panel)
    {
        entrance = Add<RHUI_EntrancePopHandler>(panel, "EntrancePop");
        // The window starts inactive, so the tests can treat an active window as "the popup
        // opened".
        entrance.entrancePopObj = Child(entrance.gameObject, "Window", false);
        // Three info pages, one per mode. The tests expect page 0 for a story stage, page 1 for a
        // practice track (where BuildPractice puts the title label) and page 2 for ranking.
        entrance.InfoObjList = Children(entrance.entrancePopObj, "Info", 3);
        select = Add<RHUI_CharacterSelect>(entrance.entrancePopObj, "CharacterSelect");
        // Four character slots. The practice test expects slot 1 to light for Wayne.
        select.characterList = Children(select.gameObject, "Character", 4);
        RHUI_StartGameMessage start = Add<RHUI_StartGameMessage>(entrance.entrancePopObj, "Start");
        start.gameObject.AddComponent<BoxCollider>();
        // Clicking Start sends "GoGamePlay" to the scene's UIManager, which is how every game
        // start in these tests reaches the next level.
        start.msgTarget = uiManager;
        start.fuctionName = "GoGamePlay";
    }

    void StartGame()
    {
        // Transform.Find searches only the window's direct children for "Start", so the button
        // must stay where Entrance put it.
        EngineHost.Click(entrance.entrancePopObj.transform.Find("Start").gameObject);
    }

    GameObject CharacterButton(USER_SELCTED_CHARCTER character)
    {
        // Each call adds a new button, named after its character, under the character select. The
        // button's message goes back to that same select object.
        RHUI_CharacterSelectMessage message = Add<RHUI_CharacterSelectMessage>(select.gameObject, "Select" + character);
        message.character = character;
        message.messageTarget = select.gameObject;
        return message.gameObject;
    }

    // The story panel: channel, episode and stage managers, an episode's tiles and stage buttons, the entrance popup.
    class Story
    {
        /// <summary>
        /// The tiles and buttons lists share their order: button i opens tile i, and index 0 is
        /// stage 1 of episode 1.
        /// </summary>
        public RHUI_StoryModeManager manager;
        public List<RHUI_Stage> tiles = new List<RHUI_Stage>();
        public List<GameObject> buttons;
    }

    Story BuildStory()
    {
        Story story = new Story();
        GameObject panel = Panel(UI_SCENE_STATE.Episode);
        // Channel, episode and stage managers all sit on this one object, so messages sent to
        // story.manager.gameObject reach each of them.
        RHUI_StoryModeManager manager = story.manager = Add<RHUI_StoryModeManager>(panel, "Story");
        GameObject go = manager.gameObject;
        manager.channelMgr = go.AddComponent<RHUI_ChannelManager>();
        manager.channelMgr.channelButtonMgr = go.AddComponent<RHUI_ChannelButtonManager>();
        manager.channelMgr.channelButtonMgr.channelButtonList = new List<GameObject>();
        manager.episodeMgr = go.AddComponent<RHUI_EpisodeManager>();
        manager.episodeMgr.buttonMgr = go.AddComponent<RHUI_EpisodeButtonManager>();
        manager.episodeMgr.buttonMgr.episodeButton = new List<RHUI_GameObjectRefreshManager>();
        RHUI_GameObjectRefreshManager refresh = Add<RHUI_GameObjectRefreshManager>(go, "Refresh");
        refresh.refreshObjList = new List<GameObject>();
        manager.bgmMgr = refresh.gameObject.AddComponent<RHUI_ChannelBGMManager>();
        RHUI_ChannelDirectionManager direction = manager.channelDirectMgr = go.AddComponent<RHUI_ChannelDirectionManager>();
        direction.logoDirectMgr = direction.channelNameMgr = direction.noiseMgr = direction.onAirMgr = refresh;
        Entrance(panel);

        manager.stageMgr = go.AddComponent<RHUI_StageManager>();
        // The tiles hang under "Stages" and the buttons under "StageButtons"; the stage manager
        // gets both parents.
        manager.stageMgr.stageParentObj = Child(panel, "Stages");
        manager.stageMgr.stageButtonMgr = Add<RHUI_GameObjectRefreshManager>(panel, "StageButtons");
        // story.buttons and refreshObjList are one list, so every button the loop adds is
        // refreshed by the stage-button manager.
        story.buttons = manager.stageMgr.stageButtonMgr.refreshObjList = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            RHUI_Stage tile = Add<RHUI_Stage>(manager.stageMgr.stageParentObj, "Stage" + i);
            story.tiles.Add(tile);
            tile.episodeNumber = 1;
            tile.stageNumber = i + 1;
            // Lock and empty-star marks start hidden. The story test expects the lock mark shown
            // only on a locked tile.
            tile.lockMark = Child(tile.gameObject, "Lock", false);
            tile.emptyStarMark = Child(tile.gameObject, "EmptyStars", false);
            // Three star marks, and starAnimationList below is built from them in the same order,
            // so star i and animation i belong together.
            tile.starMark = Children(tile.gameObject, "Star", 3);
            tile.stageBackgroungList = Children(tile.gameObject, "Background", 2);
            tile.stageAnimation = Child(tile.gameObject, "Animation").AddComponent<Animation>();
            tile.stageAnimation.gameObject.AddComponent<RHUI_AnimationDelay>();
            tile.starAnimationList = tile.starMark.ConvertAll(star => star.AddComponent<Animation>());

            GameObject button = Child(manager.stageMgr.stageButtonMgr.gameObject, "StageButton" + i);
            button.AddComponent<BoxCollider>();
            // Casting i means button 0 stands for the first STAGE_STATE value. The tests expect
            // buttons[0] to start stage 1 and buttons[1] to be stage 2.
            button.AddComponent<RHUI_SetActiveStageButton>().stage = (STAGE_STATE)i;
            RHUI_OpenEntrancePopMessageFromStoryMode open = button.AddComponent<RHUI_OpenEntrancePopMessageFromStoryMode>();
            open.stage = (STAGE_STATE)i;
            // The button opens the entrance popup, whose handler then decides from the stage
            // whether it may open.
            open.messageTarget = entrance.gameObject;
            story.buttons.Add(button);
        }
        return story;
    }

    // A channel button of the story panel, refreshed with the others after each channel change.
    static GameObject ChannelButton<T>(Story story, string message) where T : Component
    {
        // The UISprite's enabled flag is what the tests read as the button being shown or hidden,
        // and T decides which channel rule applies.
        GameObject button = Child(story.manager.gameObject, typeof(T).Name);
        button.AddComponent<UISprite>();
        button.AddComponent<T>();
        // With a null message the button has no UIButtonMessage and only shows or hides. With a
        // message, a click calls it on the story manager.
        if (message != null)
        {
            UIButtonMessage send = button.AddComponent<UIButtonMessage>();
            send.target = story.manager.gameObject;
            send.functionName = message;
        }
        // Registered with the channel button manager, so the button is refreshed whenever the
        // others are.
        story.manager.channelMgr.channelButtonMgr.channelButtonList.Add(button);
        return button;
    }

    [Fact]
    public void ModeButtonOpensRankingOnlyOnceRankingIsUnlocked()
    {
        // The button's balloon message, the balloon itself and its label all use this one notice,
        // so they pair up.
        const NOTICE_MESSAGE notice = NOTICE_MESSAGE.rankingModeOpened;
        CreateLobby();
        GameObject panel = Panel(UI_SCENE_STATE.ModeSelect);
        RHUI_ModeSelectManager modeSelect = panel.AddComponent<RHUI_ModeSelectManager>();
        modeSelect.uiManager = uiManager;
        modeSelect.outroAnimaion = panel.AddComponent<Animation>();
        modeSelect.outroAnimaion.AddClip(Resources.Load<AnimationClip>("ui_modeselect_outro_Ani"), "ui_modeselect_outro_Ani");
        GameObject button = Child(panel, "GoRanking");
        RHUI_ModeButtonMessage message = button.AddComponent<RHUI_ModeButtonMessage>();
        message.targetObject = panel;
        // Clicking the mode button asks the mode select to open ranking, whose panel is
        // UI_SCENE_STATE.RandomPlay.
        message.methodName = "GoRandomPlayMode";
        RHUI_ModeButtonActive active = button.AddComponent<RHUI_ModeButtonActive>();
        active.modeButtonState = UI_SCENE_STATE.RandomPlay;
        // Two state objects: the test expects index 0 on while ranking is locked and index 1 once
        // it is open.
        active.activeList = Children(button, "State", 2);
        active.ballonMessage = button.AddComponent<RHUI_WordBallonMessage>();
        active.ballonMessage.character = USER_SELCTED_CHARCTER.Wayne;
        active.ballonMessage.noticeMessage = notice;
        RHUI_WordBallonManager balloons = Add<RHUI_WordBallonManager>(panel, "Balloons");
        // The balloon starts hidden. While ranking is locked a click shows it, and the test
        // expects it to hide again within 2.5 seconds (150 frames).
        GameObject balloon = Child(balloons.gameObject, "Balloon", false);
        balloon.AddComponent<RHUI_WordBallonInfo>().wordBallonInfo = notice;
        balloon.AddComponent<RHUI_WordBallonInActiveCoroutine>();
        UILabel text = Add<UILabel>(balloon, "Text");
        text.gameObject.AddComponent<RHUI_SetWordBallonMessageLabel>().noticeMsgState = notice;
        balloons.wordBallonList = new List<GameObject> { balloon };
        active.ballonMessage.messageTarget = balloons.gameObject;
        // One frame so every component added above has started before the first check.
        EngineHost.Step();

        Assert.True(active.activeList[0].activeInHierarchy);
        EngineHost.Click(button);
        EngineHost.Step(5);
        // While locked, the click leaves the scene in ModeSelect and shows the data manager's text
        // for the notice in the balloon's label.
        Assert.Equal(UI_SCENE_STATE.ModeSelect, RHUI_UIManager.CurrentSceneState);
        Assert.True(balloon.activeSelf);
        Assert.Equal(RHSMainManager.Instance.dataManager.GetNoticeMessage(notice), text.text);
        Assert.True(StepUntil(() => !balloon.activeSelf, 2.5f));

        // Clearing stage 2-3-5 opens ranking mode; the button reads it when the mode select shows again.
        RHSMainManager.Instance.dataManager.StageCleared(RHData.GetID(2, 3, 5), new bool[3]);
        // Going to the story and back shows mode select again, which is when the button reads the
        // new unlock state.
        Send("GoStroyMode");
        Send("GoModeSelectScene");
        Assert.True(active.activeList[1].activeSelf);
        EngineHost.Click(button);
        // Waits up to 60 frames for the ranking panel. The mode select panel and the balloon are
        // then expected hidden, and the mode saved under "UICurrentGameMode".
        Assert.True(StepUntil(() => Panel(UI_SCENE_STATE.RandomPlay).activeSelf, 1f));
        Assert.False(panel.activeSelf);
        Assert.False(balloon.activeSelf);
        Assert.Equal(UI_SCENE_STATE.RandomPlay, RHDataIO.LoadData<UI_SCENE_STATE>("UICurrentGameMode"));
        AssertNoException();
    }

    [Fact]
    public void StoryShowsLockedAndOpenStagesAndStartsOnlyAnOpenOne()
    {
        // Two achievements of stage 1-1-1, indices 0 and 1. The test expects the first two of its
        // three stars lit and the third off.
        Player.earnedAchievementList.AddRange(new[] { RHData.GetID(1, 1, 1, 0), RHData.GetID(1, 1, 1, 1) });
        CreateLobby();
        Story story = BuildStory();
        // On the first channel the next-channel button is expected hidden and the lock button
        // shown.
        GameObject next = ChannelButton<RHUI_SetActiveNextChannelButton>(story, "GoNextChannel");
        GameObject locked = ChannelButton<RHUI_SetActiveLockChannelButton>(story, null);
        // One frame so the channel buttons' components start before the story opens.
        EngineHost.Step();
        Send("GoStroyMode");

        Assert.Equal(STAGE_LOCK_STATE.UnLock, story.tiles[0].lockState);
        Assert.False(story.tiles[0].lockMark.activeSelf);
        Assert.Equal(new[] { true, true, false }, story.tiles[0].starMark.ConvertAll(s => s.activeSelf));
        Assert.Equal(STAGE_LOCK_STATE.Lock, story.tiles[1].lockState);
        Assert.True(story.tiles[1].lockMark.activeSelf);
        Assert.False(next.GetComponent<UISprite>().enabled);
        Assert.True(locked.GetComponent<UISprite>().enabled);

        // Stage 2 may be bought (its button takes touches), not entered; stage 3 takes none.
        Assert.True(story.buttons[1].GetComponent<BoxCollider>().enabled);
        Assert.False(story.buttons[2].GetComponent<BoxCollider>().enabled);
        // Clicking locked stage 2 must leave the entrance closed. Clicking stage 1 opens it on the
        // story info page.
        EngineHost.Click(story.buttons[1]);
        Assert.False(entrance.entrancePopObj.activeSelf);
        EngineHost.Click(story.buttons[0]);
        Assert.True(entrance.InfoObjList[0].activeInHierarchy);

        StartGame();
        // Stage 1-1-1 with Ann is expected to load "tutorial" with track "0101", while the later
        // test's stage 1-3-1 loads "AssetLoad".
        Load("tutorial");
        Assert.Equal(RHData.GetID(1, 1, 1), Selected.stageID);
        Assert.Equal(CHARACTER.JULY_ANN, Selected.character);
        Assert.Equal("0101", Selected.songInfo[0].id);
        AssertNoException();
    }

    // A channel button that counts its refreshes.
    class Refreshes : MonoBehaviour
    {
        /// <summary>
        /// Counts every time the object becomes enabled, which is how the test tells that a refresh
        /// switched the button off and on.
        /// </summary>
        public int count;

        void OnEnable()
        {
            count++;
        }
    }

    // The purchase helper's event refreshes the channel buttons once, however often the story has been opened.
    [Fact]
    public void ChannelButtonsRefreshOnceOnThePurchaseEventAfterTheStoryReopens()
    {
        CreateLobby();
        Story story = BuildStory();
        Refreshes button = ChannelButton<Refreshes>(story, null).GetComponent<Refreshes>();
        EngineHost.Step();
        // The story is opened twice with mode select between, so any handler added on each opening
        // would show up as more than one refresh.
        Send("GoStroyMode");
        Send("GoModeSelectScene");
        Send("GoStroyMode");
        // The baseline is taken after the openings, so only the refreshes caused by the event are
        // measured.
        int refreshes = button.count;

        ((System.Action)typeof(Melmemex.Maincore.Helpers.RH_PurchaseHelper).GetField("TestEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RHSMainManager.Instance.purchaseHelper))();
        Assert.Equal(refreshes + 1, button.count);
        AssertNoException();
    }

    [Fact]
    public void ChannelsStepBothWaysAndTheStoryRemembersWhereAStageStarted()
    {
        // Channel 2 and stages 2-1-1 and 1-3-1 are opened. Channel 2 lets next go to Wayne, and
        // 1-3-1 is the stage started later.
        Player.enableChannelList.Add(2);
        Player.enableStageList.AddRange(new[] { RHData.GetID(2, 1, 1), RHData.GetID(1, 3, 1) });
        CreateLobby();
        Story story = BuildStory();
        GameObject next = ChannelButton<RHUI_SetActiveNextChannelButton>(story, "GoNextChannel");
        GameObject prev = ChannelButton<RHUI_SetActivePrevChannelButton>(story, "GoPrevChannel");
        EngineHost.Step();
        Send("GoStroyMode");

        // On the first channel the previous-channel button is expected hidden.
        Assert.False(prev.GetComponent<UISprite>().enabled);
        // Next moves to Wayne's channel at episode 1, where tile 0 (stage 2-1-1) is open. With no
        // further channel enabled, next is then expected hidden and previous shown.
        EngineHost.Click(next);
        Assert.Equal(USER_SELCTED_CHARCTER.Wayne, RHUI_ChannelInfo.CurrentChannel);
        Assert.Equal(EPISODE_STATE.Episode1, RHUI_Episode.curEpState);
        Assert.Equal(STAGE_LOCK_STATE.UnLock, story.tiles[0].lockState);
        Assert.True(prev.GetComponent<UISprite>().enabled);
        Assert.False(next.GetComponent<UISprite>().enabled);

        // Back on Ann's channel the story is expected on episode 3, where stage 1-3-1 is open, so
        // buttons[0] starts that stage.
        EngineHost.Click(prev);
        Assert.Equal(USER_SELCTED_CHARCTER.Ann, RHUI_ChannelInfo.CurrentChannel);
        Assert.Equal(EPISODE_STATE.Episode3, RHUI_Episode.curEpState);
        EngineHost.Click(story.buttons[0]);
        StartGame();
        Load("AssetLoad");
        Assert.Equal(RHData.GetID(1, 3, 1), Selected.stageID);
        // Starting a stage counts one play on the ad helper's play counter.
        Assert.Equal(1, RHSMainManager.Instance.adMobHelper.playCounter.PlayCount);

        // Restart drops every object and static but keeps PlayerPrefs, and the server from the
        // constructor keeps running. The story opening on Ann's episode 3 therefore has to come
        // from saved data.
        Restart();
        Boot();
        CreateLobby();
        BuildStory();
        EngineHost.Step();
        Send("GoStroyMode");
        Assert.Equal(USER_SELCTED_CHARCTER.Ann, RHUI_ChannelInfo.CurrentChannel);
        Assert.Equal(EPISODE_STATE.Episode3, RHUI_Episode.curEpState);
        AssertNoException();
    }

    [Fact]
    public void EpisodeButtonOpensItsEpisode()
    {
        CreateLobby();
        Story story = BuildStory();
        // The episode button sends its episode to the story manager, which the test expects to set
        // RHUI_Episode.curEpState.
        RHUI_EpisodeButtonMessage episode2 = Add<RHUI_EpisodeButtonMessage>(story.manager.gameObject, "Episode2");
        episode2.episode = EPISODE_STATE.Episode2;
        episode2.target = story.manager.gameObject;
        EngineHost.Step();
        Send("GoStroyMode");

        EngineHost.Click(episode2.gameObject);
        Assert.Equal(EPISODE_STATE.Episode2, RHUI_Episode.curEpState);
        AssertNoException();
    }

    RHUI_PracticeModeListView BuildPractice()
    {
        // The practice panel: entrance popup, list view with grid, cell templates, and the manager
        // that opens the list.
        GameObject panel = Panel(UI_SCENE_STATE.TrackPlay);
        Entrance(panel);
        // The track title label sits in info page 1, which is where the practice test reads the
        // chosen track's title.
        Add<UILabel>(entrance.InfoObjList[1], "Title").gameObject.AddComponent<RHUI_SetTrackTitleLabel>();
        RHUI_PracticeModeListView list = Add<RHUI_PracticeModeListView>(panel, "List");
        list.uiGrid = Grid(list.gameObject, out list.daggablePanel);
        list.uiGrid.gameObject.AddComponent<RHUI_PracticeModeEntrancePopInfo>().entrancePopHandler = entrance;
        // Three templates: empty spacer, episode title cell with four channel labels, four number
        // labels and a hidden new mark, and the music cell.
        list.prefabEmptyCell = Prefab("EmptyCell");
        RHUI_CellTitleInfo title = Prefab("TitleCell").AddComponent<RHUI_CellTitleInfo>();
        title.episodeLabelList = Children(title.gameObject, "Channel", 4);
        title.episodeLabelNumberList = Children(title.gameObject, "Number", 4);
        title.episodeLabelNumberList.ForEach(x => x.AddComponent<UILabel>());
        title.newMark = Child(title.gameObject, "New", false);
        list.prefabTitleCell = title.gameObject;
        RHUI_CellInfo music = Prefab("MusicCell").AddComponent<RHUI_CellInfo>();
        music.gameObject.AddComponent<RHUI_CellMessage>();
        music.musicTitle = Add<UILabel>(music.gameObject, "Title");
        // Three medal objects. With "0102" at Silver the test expects only index 1 shown.
        music.medalList = Children(music.gameObject, "Medal", 3);
        list.prefabMusicCell = music.gameObject;
        panel.AddComponent<RHUI_PracticeModeManager>().listView = list;
        return list;
    }

    [Fact]
    public void PracticeListShowsMedalsAndNewTracksAndStartsTheChosenTrack()
    {
        // Silver on "0102" and Wayne made playable. Lita stays locked, so clicking her must leave
        // Ann selected.
        Player.medalInfo["0102"] = TRACK_ACHIEVEMENT.Silver;
        Player.enableCharacterList.Add(CHARACTER.MC_WAYNE);
        CreateLobby();
        RHUI_PracticeModeListView list = BuildPractice();
        EngineHost.Step();
        // Sending opens the practice panel. The extra frame lets the list fill its grid.
        Send("GoTrackPlayMode");
        EngineHost.Step();

        // Episode 1-1 only: two spacers (the second holding the title), then its five tracks.
        Assert.True(list.uiGrid.transform.Find("item101").GetComponentInChildren<RHUI_CellTitleInfo>().newMark.activeSelf);
        // After the list has shown episode 1-1's new mark, the test expects the manager to report
        // 1-1 as no longer new.
        Assert.False(RHSMainManager.Instance.GetNewTrackState(1, 1));
        // Cells are named "item" plus a count from 100: item100 and item101 are the spacers,
        // item102 to item106 tracks 1-1-1 to 1-1-5. So item103 is the second track, and item107
        // does not exist.
        RHUI_CellInfo cell = list.uiGrid.transform.Find("item103").GetComponent<RHUI_CellInfo>();
        Assert.Equal("Track 1-1-2", cell.musicTitle.text);
        Assert.Equal(new[] { false, true, false }, cell.medalList.ConvertAll(m => m.activeSelf));
        Assert.Null(list.uiGrid.transform.Find("item107"));

        EngineHost.Click(cell.gameObject);
        Assert.Equal("Track 1-1-2", entrance.InfoObjList[1].GetComponentInChildren<UILabel>().text);
        EngineHost.Click(CharacterButton(USER_SELCTED_CHARCTER.Lita));
        Assert.Equal(USER_SELCTED_CHARCTER.Ann, RHUI_PracticeCharacterSelectInfo.CurCharacter);
        EngineHost.Click(CharacterButton(USER_SELCTED_CHARCTER.Wayne));
        // Wayne lights slot 1 of the four character slots.
        Assert.Equal(new[] { false, true, false, false }, select.characterList.ConvertAll(c => c.activeSelf));

        StartGame();
        Load("AssetLoad");
        Assert.Equal(CHARACTER.MC_WAYNE, Selected.character);
        // The practice start carries the clicked track's id and the TrackPlay scene state to the
        // next level.
        Assert.Equal("0102", Selected.trackPlayInfo.id);
        Assert.Equal(UI_SCENE_STATE.TrackPlay, Selected.sceneState);
        AssertNoException();
    }

    [Fact]
    public void PracticeKeepsItsCharacterWhenThePopupClosesAndRankingKeepsItsOwn()
    {
        Player.enableCharacterList.Add(CHARACTER.MC_WAYNE);
        CreateLobby();
        RHUI_PracticeModeListView list = BuildPractice();
        EngineHost.Step();
        Send("GoTrackPlayMode");
        // item102 is the first track. Clicking it opens the entrance popup before Wayne is chosen.
        EngineHost.Click(list.uiGrid.transform.Find("item102").gameObject);
        EngineHost.Click(CharacterButton(USER_SELCTED_CHARCTER.Wayne));
        // Closed directly, not by a button. The test expects the choice kept for practice only,
        // with ranking's character still Ann.
        entrance.CloseEntrancePop();

        Assert.Equal(USER_SELCTED_CHARCTER.Wayne, RHUI_UIData.Instance.trackPlaySelectedCharacter);
        Assert.Equal(USER_SELCTED_CHARCTER.Ann, RHUI_UIData.Instance.randomPlaySelectedCharacter);
        // Leaving to mode select and coming back must restore Wayne as the practice character.
        Send("GoModeSelectScene");
        Send("GoTrackPlayMode");
        Assert.Equal(USER_SELCTED_CHARCTER.Wayne, RHUI_PracticeCharacterSelectInfo.CurCharacter);
        AssertNoException();
    }

    // The lobby with its ranking panel, opened.
    RHUI_RankingModeListView OpenRanking(out List<RHUI_RandomPlayButtonActive> random)
    {
        CreateLobby();
        GameObject panel = Panel(UI_SCENE_STATE.RandomPlay);
        Entrance(panel);
        RHUI_RankingModeListView list = Add<RHUI_RankingModeListView>(panel, "List");
        list.uiGrid = Grid(list.gameObject, out list.daggablePanel);
        // One rank cell template serves for both gold and white rows. Its highlight sprite starts
        // off, so only the code under test switches it on.
        RHUI_CellRanking cell = Prefab("RankCell").AddComponent<RHUI_CellRanking>();
        cell.ranking = Add<UILabel>(cell.gameObject, "Rank").gameObject.AddComponent<RHUI_SetRankingCellLabel>();
        cell.player = Add<UILabel>(cell.gameObject, "Player").gameObject.AddComponent<RHUI_SetRankingCellLabel>();
        cell.score = Add<UILabel>(cell.gameObject, "Score").gameObject.AddComponent<RHUI_SetRankingCellLabel>();
        cell.iconImgSprite = Add<UISprite>(cell.gameObject, "Icon");
        cell.userHighlightSprite = Add<UISprite>(cell.gameObject, "Highlight");
        cell.userHighlightSprite.enabled = false;
        list.prefabRankGoldCell = list.prefabRankWhiteCell = cell.gameObject;
        panel.AddComponent<RHUI_RankingModeManager>().listView = list;

        random = new List<RHUI_RandomPlayButtonActive>();
        // Two difficulty buttons, so random[0] is Hard and random[1] is Shuffle.
        foreach (LEVEL_OF_DIFFICULTY level in new[] { LEVEL_OF_DIFFICULTY.Hard, LEVEL_OF_DIFFICULTY.Shuffle })
        {
            RHUI_RandomPlayButtonActive button = Add<RHUI_RandomPlayButtonActive>(panel, level.ToString());
            button.diffculty = level;
            button.activeList = Children(button.gameObject, "State", 2);
            button.ballonMessage = button.gameObject.AddComponent<RHUI_WordBallonMessage>();
            button.randomPlayMessage = button.gameObject.AddComponent<RHUI_RandomPlayMessage>();
            // A difficulty button opens the ranking entrance through "OpenEntrancePopRanking" on
            // the entrance handler.
            button.randomPlayMessage.targetObject = entrance.gameObject;
            button.randomPlayMessage.fuctionName = "OpenEntrancePopRanking";
            random.Add(button);
        }
        EngineHost.Step();
        // Opening the panel after all parts exist, with a frame after, lets the list build its
        // cells.
        Send("GoRandomPlayMode");
        EngineHost.Step();
        return list;
    }

    static RHUI_CellRanking[] Cells(RHUI_RankingModeListView list)
    {
        // GetComponentsInChildren without includeInactive skips inactive cells, so only shown rows
        // are counted.
        return list.uiGrid.GetComponentsInChildren<RHUI_CellRanking>();
    }

    static string[] Texts(RHUI_CellRanking cell)
    {
        // Rank, player and score texts, in that order.
        return new[] { cell.ranking, cell.player, cell.score }.Select(l => l.GetComponent<UILabel>().text).ToArray();
    }

    [Fact]
    public void RankingShowsTheLocalBestAndStartsAShuffleOnlyFromAnOpenLevel()
    {
        // Only Shuffle is open, with a best of 4321. With no leaderboard loaded, the list is
        // expected to hold one highlighted cell: rank "-", "Player", "4321".
        Player.enableRandomLevel.Add(LEVEL_OF_DIFFICULTY.Shuffle);
        Player.randomLevelBestScoreInfo[LEVEL_OF_DIFFICULTY.Shuffle] = new List<BestScoreInfo> { new BestScoreInfo { score = 4321 } };
        List<RHUI_RandomPlayButtonActive> random;
        RHUI_RankingModeListView list = OpenRanking(out random);

        RHUI_CellRanking own = Assert.Single(Cells(list));
        Assert.Equal(new[] { "-", "Player", "4321" }, Texts(own));
        Assert.True(own.userHighlightSprite.enabled);

        // Hard shows its locked state and its click must not open the popup. Shuffle shows its
        // open state and opens the popup on the ranking page.
        Assert.True(random[0].activeList[0].activeSelf);
        EngineHost.Click(random[0].gameObject);
        Assert.False(entrance.entrancePopObj.activeSelf);
        Assert.True(random[1].activeList[1].activeSelf);
        EngineHost.Click(random[1].gameObject);
        Assert.True(entrance.InfoObjList[2].activeInHierarchy);

        StartGame();
        Load("AssetLoad");
        Assert.Equal(CHARACTER.JULY_ANN, Selected.character);
        Assert.Equal(LEVEL_OF_DIFFICULTY.Shuffle, Selected.randomLevel);
        // A shuffle play is expected to carry five songs.
        Assert.Equal(5, Selected.songInfo.Length);
        AssertNoException();
    }

    [Theory]
    [InlineData("p3", 5)]
    [InlineData("me", 6)]
    public void RankingListsTheLeaderboardAndTheUserOnceItIsLoaded(string userID, int cells)
    {
        // What the device side answers after signing in and loading the leaderboard.
        RH_SocialGameService social = RHSMainManager.Instance.socialGameService;
        social.FROMJAVA_SetUserInfo(string.Join("!@><", userID, "0", "100", "Me", "None"));
        // Five top players p1 to p5, each scoring 1000 minus rank: P1 has 999 and P5 has 995.
        for (int rank = 1; rank <= 5; rank++)
        {
            social.FROMJAVA_SetTopPlayerList(string.Join("!@><", "p" + rank, rank.ToString(), (1000 - rank).ToString(), "P" + rank, "None"));
        }
        // The state is set before OpenRanking, so the list is filled on its first opening.
        social.FROMJAVA_LoadLeaderboardState("Y");
        List<RHUI_RandomPlayButtonActive> random;
        RHUI_RankingModeListView list = OpenRanking(out random);

        RHUI_CellRanking[] all = Cells(list);
        // With "p3" the user is among the five and gets no row of their own, so there are 5 cells.
        // With "me" a sixth row is added for the user, and its rank text is "-".
        Assert.Equal(cells, all.Length);
        Assert.Equal(new[] { "a", "P1", "999" }, Texts(all[0]));
        Assert.Equal("4", Texts(all[3])[0]);
        Assert.Equal(userID == "me" ? "-" : "c", Texts(all.Single(c => c.userHighlightSprite.enabled))[0]);
        AssertNoException();
    }

    // The jukebox, which its cells find as "UIManager/D_JukeBoxMode".
    RHUI_JukeBoxHandler BuildJukebox(out RHUI_JukeboxButton play, out RHUI_JukeboxButton pause)
    {
        // The object is built inactive and switched on only at the end. Its components wake only
        // when it becomes active, so they see every field set.
        GameObject mode = Child(uiManager, "D_JukeBoxMode", false);
        RHUI_JukeBoxHandler box = mode.AddComponent<RHUI_JukeBoxHandler>();
        box.audioSource = mode.AddComponent<AudioSource>();
        box.listViewParent = Grid(mode, out box.daggablePanel);
        box.listViewEmptyCell = Prefab("JukeEmpty");
        box.listViewTitleCell = Prefab("JukeTitle");
        RHUI_JukeboxCellInfo cell = Prefab("JukeMusic").AddComponent<RHUI_JukeboxCellInfo>();
        cell.gameObject.AddComponent<RHUI_JukeboxCellMessage>();
        cell.musicTitle = Add<UILabel>(cell.gameObject, "Title");
        cell.playingMark = Child(cell.gameObject, "Playing", false);
        cell.playingBackgroundTile = Child(cell.gameObject, "Highlight", false);
        box.listViewMusicCell = cell.gameObject;
        box.uiSlider = Add<UISlider>(mode, "Slider");
        box.playBarAnim = Add<Animation>(mode, "PlayBar");
        // The needle intro and outro clips are added under their own names. The LP rotation clip
        // becomes the default clip.
        box.playBarAnim.AddClip(Resources.Load<AnimationClip>("niddle_intro"), "niddle_intro");
        box.playBarAnim.AddClip(Resources.Load<AnimationClip>("niddle_outro"), "niddle_outro");
        box.lpRotationAnim = Add<Animation>(mode, "LP");
        box.lpRotationAnim.clip = Resources.Load<AnimationClip>("lp_rotation");
        play = box.playButton = Add<RHUI_JukeboxButton>(mode, "Play");
        pause = box.pauseButton = Add<RHUI_JukeboxButton>(mode, "Pause");
        foreach (RHUI_JukeboxButton button in new[] { play, pause })
        {
            button.gameObject.AddComponent<BoxCollider>();
            button.buttonMarkSprites = new List<GameObject>();
            // Both buttons target the jukebox object, and their function names select play or
            // pause there.
            button.targetObject = mode;
        }
        play.function = "PlayJukeBox";
        pause.function = "PauseJukeBox";
        Add<RHUI_JukeboxMessage>(mode, "Message").jukeboxhandler = mode;
        mode.SetActive(true);
        return box;
    }

    [Fact]
    public void JukeboxPlaysPausesAndResumesTheChosenTrackAndShowsItAgainAfterAGame()
    {
        CreateLobby();
        RHUI_JukeboxButton play, pause;
        RHUI_JukeBoxHandler box = BuildJukebox(out play, out pause);
        // Two frames let the handler fill its grid. Cell names count from 100 as in the practice
        // list, so item103 is track 1-1-2.
        EngineHost.Step(2);
        RHUI_JukeboxCellInfo cell = box.listViewParent.transform.Find("item103").GetComponent<RHUI_JukeboxCellInfo>();
        Assert.Equal("Track 1-1-2", cell.musicTitle.text);

        EngineHost.Click(cell.gameObject);
        EngineHost.Click(play.gameObject);
        // 60 frames is one second of play. The slider is then expected between 0.3 and 0.5 and the
        // cell's playing mark shown.
        EngineHost.Step(60);
        Assert.Equal("0102", box.playingMusciID);
        Assert.True(cell.playingMark.activeSelf);
        Assert.InRange(box.uiSlider.sliderValue, 0.3f, 0.5f);
        EngineHost.Click(pause.gameObject);
        EngineHost.Step(30);
        Assert.False(box.audioSource.isPlaying);
        float paused = box.audioSource.time;
        // After 30 paused frames, 30 frames of play should move the time 0.4 to 0.6 seconds past
        // the paused time. That shows the track resumes rather than restarting.
        EngineHost.Click(play.gameObject);
        EngineHost.Step(30);
        Assert.InRange(box.audioSource.time, paused + 0.4f, paused + 0.6f);
        // The track is expected to end within 3 seconds, clearing the playing mark and resetting
        // the slider to 0.
        Assert.True(StepUntil(() => !cell.playingMark.activeSelf, 3f));
        Assert.Equal(0f, box.uiSlider.sliderValue);

        // Back from a game: the new jukebox marks the last played track and plays it.
        Application.LoadLevel("Lobby_Renewal");
        EngineHost.Step();
        CreateLobby();
        box = BuildJukebox(out play, out pause);
        EngineHost.Step(2);
        Assert.True(box.listViewParent.transform.Find("item103").GetComponent<RHUI_JukeboxCellInfo>().playingBackgroundTile.activeSelf);
        EngineHost.Click(play.gameObject);
        Assert.Equal("0102", box.playingMusciID);
        AssertNoException();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AfterAPlayTheLobbyShowsTheResultUnlessAbortedThenTheMode(bool aborted)
    {
        CreateLobby();
        EngineHost.Step();
        Send("GoTrackPlayMode");
        // Set directly instead of through a track cell, since this first lobby has no practice
        // list.
        RHUI_EntrancePopHandler.practiceModeMusicID = "0101";
        Send("GoGamePlay");
        Load("AssetLoad");
        // GoLobby stands for a quit game and GoResult for a finished one; both lead back to
        // "Lobby_Renewal".
        if (aborted)
        {
            RHSMainManager.Instance.GoLobby();
        }
        else
        {
            RHSMainManager.Instance.GoResult();
        }
        Load("Lobby_Renewal");
        CreateLobby();
        BuildPractice();
        EngineHost.Step();

        // Result screen 1 is expected shown only after a finished game. While it shows, the
        // practice panel stays hidden until "GoLobbyFromResult" is sent.
        GameObject result = uiManager.GetComponent<RHUI_ResultHandler>().resultScreenList[1];
        Assert.Equal(!aborted, result.activeSelf);
        if (!aborted)
        {
            Assert.False(Panel(UI_SCENE_STATE.TrackPlay).activeSelf);
            Send("GoLobbyFromResult");
            Assert.False(result.activeSelf);
        }
        Assert.True(Panel(UI_SCENE_STATE.TrackPlay).activeSelf);
        AssertNoException();
    }

    [Fact]
    public void CreditsGoBackToTheLobbyOnTheBackKey()
    {
        CreateLobby();
        EngineHost.Step();
        // After one frame the credits level is expected to be current already.
        Send("GoCreditScene");
        Assert.Equal("Credit", EngineHost.LoadedLevelName);
        RHUI_Credit credit = new GameObject("Credit").AddComponent<RHUI_Credit>();
        credit.backButton = new GameObject("Back");
        // The back button sends "GoTitle" to the credit object. The test expects Escape to lead to
        // "Lobby_Renewal".
        UIButtonMessage back = credit.backButton.AddComponent<UIButtonMessage>();
        back.target = credit.gameObject;
        back.functionName = "GoTitle";

        EngineHost.PressKey(KeyCode.Escape);
        Load("Lobby_Renewal");
        AssertNoException();
    }

    [Fact]
    public void LoadingTipShowsOneOfTheTips()
    {
        // No lobby is built. The tip only needs the booted main manager, and its label sits on the
        // same object.
        RHUI_LoadingTip tip = Add<RHUI_LoadingTip>("Tip");
        tip.hintLabel = tip.gameObject.AddComponent<UILabel>();
        EngineHost.Step();

        // After one frame the label must hold one of the string handler's tip messages.
        Assert.Contains(tip.hintLabel.text, RHSMainManager.Instance.dataManager.stringHandler.tipMessages);
        AssertNoException();
    }
}
