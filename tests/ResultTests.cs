// Jobs 13-15: story, practice and ranking results, from a played or retired stage to the lobby's result screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RHUtil.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives each kind of play through the real main manager, from the start call to the lobby scene,
/// then builds the lobby's result screens by hand and checks what their labels and sprites show.
/// </summary>
public class ResultTests : GameTest
{
    /// <summary>
    /// Set by Boot. gameMgr and logic are replaced by each EnterStage, so they always belong to the
    /// stage started last.
    /// </summary>
    RHSMainManager main;
    RHGameManager gameMgr;
    RH_GameLogic logic;

    /// <summary>
    /// The property walks the chain on every read, so it follows whatever player data the manager
    /// holds at that moment.
    /// </summary>
    PlayerInfo Info
    {
        get { return main.dataManager.playerData.playerInformation; }
    }

    /// <summary>
    /// Takes the singleton and gives the engine two frames before any stage is started.
    /// </summary>
    void Boot()
    {
        main = RHSMainManager.Instance;
        EngineHost.Step(2);
    }

    // The game scene's managers as the scene holds them, once the stage's first scene has begun.
    void EnterStage()
    {
        // The start call has already asked for the game scene. Waiting for the level name to
        // change, within StepUntil's bound of 1, ensures the managers below are built in the new
        // scene.
        string level = EngineHost.LoadedLevelName;
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName != level, 1));
        GameObject core = new GameObject("GameManager");
        core.SetActive(false);
        gameMgr = core.AddComponent<RHGameManager>();
        Cani ani = core.AddComponent<Cani>();
        logic = core.AddComponent<RH_GameLogic>();
        logic.gameMgr = gameMgr;
        logic.aniMgr = ani;
        gameMgr.aniMgr = ani;
        gameMgr.logicMgr = logic;
        gameMgr.inputMgr = core.AddComponent<RHInput>();
        core.SetActive(true);
        // Called by hand so the logic starts its first scene. The state is then set to PLAYING,
        // which Retire later expects to see turn into SEQUENCE.
        logic.OnSceneChanged();
        gameMgr.gameState = GAME_STATE.PLAYING;
    }

    // Perfect taps in a row, judged as RHGameManager hands them on.
    int Play(int perfects)
    {
        // Each call is a PERFECT judgement with the tap's index as its last argument. For example,
        // Play(2) gives the story result its perfect counter of "2" and a combo of 2.
        for (int i = 0; i < perfects; i++)
        {
            logic.HitJudge(0, 0, JUDGE_TYPE.PERFECT, i);
        }
        // The running score after all taps. Callers compare the result screen and best-score lists
        // against this value.
        return logic.score;
    }

    // All scenes played with life left: the clear broadcast, then the result after the clear sequence.
    void Clear()
    {
        // The log length is taken first, so NoException checks only the lines written by the clear
        // broadcast.
        int log = EngineHost.Log.Count;
        // BroadcastMessage reaches every component on the core object, which includes the game
        // manager, the animation component and the logic.
        gameMgr.BroadcastMessage("OnStageClear");
        NoException(log);
        // The result coroutine waits its 5 seconds of engine time, and ToLobby then steps until
        // the lobby scene has loaded.
        gameMgr.StartCoroutine(gameMgr.StartResultAfter(5f));
        ToLobby();
    }

    // Monster hits until the life is gone: RHGameManager retires the stage.
    void Retire()
    {
        // Relies on each Damaged call lowering HP. The loop stops at the first HP that is no
        // longer above zero.
        while (logic.HP > 0)
        {
            logic.Damaged(0, 0, false);
        }
        int log = EngineHost.Log.Count;
        // One frame is enough for the game manager to see that no life is left and switch to
        // SEQUENCE. Only then is the lobby awaited.
        EngineHost.Step(1);
        Assert.Equal(GAME_STATE.SEQUENCE, gameMgr.gameState);
        NoException(log);
        ToLobby();
    }

    /// <summary>
    /// Skips the first 'from' lines, so earlier exceptions from other steps do not fail the check.
    /// </summary>
    static void NoException(int from)
    {
        Assert.DoesNotContain(EngineHost.Log.Skip(from), l => l.StartsWith("Exception"));
    }

    static void ToLobby()
    {
        // The game returns to the lobby through the "Lobby_Renewal" scene. Ten is StoryClear's and
        // RandomPlay's bound for getting there.
        Assert.True(StepUntil(() => EngineHost.LoadedLevelName == "Lobby_Renewal", 10));
    }

    /// <summary>
    /// Ten perfects by default, which is enough to earn all three story stars in the channel test
    /// (it asserts stars + 3).
    /// </summary>
    int StoryClear(int channel, int episode, int stage, int perfects = 10)
    {
        main.StartStoryStage(channel, episode, stage);
        EnterStage();
        int score = Play(perfects);
        Clear();
        return score;
    }

    int RandomPlay(int perfects, bool clear)
    {
        // The character and level are always JULY_ANN and Shuffle, so every test reads its results
        // from GetRandomBestScores(Shuffle). A false 'clear' ends the play by losing all life
        // instead.
        main.StartRandomStage(CHARACTER.JULY_ANN, LEVEL_OF_DIFFICULTY.Shuffle);
        EnterStage();
        int score = Play(perfects);
        if (clear)
        {
            Clear();
        }
        else
        {
            Retire();
        }
        return score;
    }

    // The lobby's result screen for the mode just played, as the lobby scene holds it: eight counters,
    // a close button enabled once they are done, and the parts the caller adds; shown through
    // RHUI_ResultHandler as the lobby shows it after a play.
    static readonly string[] Counters = { "scoreAnim", "maxComboAnim", "coinAnim", "perfectAnim", "greatAnim", "goodAnim", "badAnim", "missAnim" };

    /// <summary>
    /// Screens are built as the lobby scene holds them. T must have public fields named exactly as
    /// in Counters, or GetField returns null and SetValue throws. T also needs at least one public
    /// BoxCollider field, or First throws. The screen stays inactive until the handler shows it.
    /// </summary>
    T Screen<T>(out BoxCollider close) where T : MonoBehaviour
    {
        GameObject screen = new GameObject(typeof(T).Name);
        screen.SetActive(false);
        T result = screen.AddComponent<T>();
        foreach (string field in Counters)
        {
            GameObject counter = Child(screen, field);
            counter.AddComponent<UILabel>();
            RHUI_NumberAnimation anim = counter.AddComponent<RHUI_NumberAnimation>();
            // These short durations let every counter finish within Show's 20-bound wait.
            anim.durtaionNumberChange = 0.02f;
            anim.durationTotalScore = 0.5f;
            typeof(T).GetField(field).SetValue(result, anim);
        }
        close = Child(screen, "CloseButton").AddComponent<BoxCollider>();
        // Starts disabled, so Show can tell when the screen has finished counting and enabled it.
        close.enabled = false;
        typeof(T).GetFields().First(f => f.FieldType == typeof(BoxCollider)).SetValue(result, close);
        return result;
    }

    void Show(MonoBehaviour screen, BoxCollider close)
    {
        RHUI_ResultHandler handler = new GameObject("ResultHandler").AddComponent<RHUI_ResultHandler>();
        // Three slots indexed by UI_SCENE_STATE. A sceneState outside 0 to 2 would throw here, and
        // slots that are not used stay null.
        handler.resultScreenList = new List<GameObject> { null, null, null };
        handler.resultScreenList[(int)main.selectedStageInfo.sceneState] = screen.gameObject;
        int log = EngineHost.Log.Count;
        // The screen is shown for the mode of the stage just played. Show then waits until the
        // close collider is enabled.
        handler.ActiveResultScreen(main.selectedStageInfo.sceneState);
        NoException(log);
        Assert.True(StepUntil(() => close.enabled, 20));
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static string Label(MonoBehaviour screen, string counter)
    {
        // Finds a direct child by the counter name that Screen gave it.
        return screen.transform.Find(counter).GetComponent<UILabel>().text;
    }

    static string Comma(int value)
    {
        // Uses the invariant culture with group separators, so 12345 becomes "12,345" on any
        // machine.
        return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void StoryClearUnlocksTheNextStagePaysItsFirstClearRewardAndShowsTheResult()
    {
        Boot();
        main.StartStoryStage(1, 1, 1);
        EnterStage();
        int score = Play(2);
        Clear();

        // 1-1-1 counts as cleared and 1-1-2 becomes playable. The item, 55 coins and the single
        // Get_Item notice are the first-clear payout checked by the theory below.
        StageID cleared = RHData.GetID(1, 1, 1);
        Assert.Contains(cleared, Info.clearedStageList);
        Assert.True(main.dataManager.GetEnableStage(RHData.GetID(1, 1, 2)));
        Assert.Equal(cleared, main.dataManager.GetLastPlayedStage());
        Assert.Equal(2, main.inventoryHelper.itemInventoryDict[Melmemex.Item.ITEM_EFFECT_TYPE.PerfectLife].count);
        Assert.Equal(55, main.inventoryHelper.coin);
        Assert.Equal(new[] { NOTICE_MESSAGE.Get_Item }, Info.shouldNotice_Notice);
        // Missions: clear, a combo of 3 (missed with 2 taps), no miss.
        Assert.Equal(new[] { true, false, true }, main.GetStoryAchievementInfo().Select(a => a.earned));
        // Two of the three missions are earned, so the star total is 2.
        Assert.Equal(2, main.Info_State.TotalStarNumber);

        BoxCollider close;
        RHUI_ResultStory story = Screen<RHUI_ResultStory>(out close);
        // Three star sprites start hidden, one for each mission order. The expected pattern true,
        // false, true repeats the mission result above.
        story.starMark = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Child(story.gameObject, "Star" + i);
            star.AddComponent<UISprite>().enabled = false;
            star.AddComponent<Animation>();
            star.AddComponent<RHUI_SetActiveStar>().missionOrder = (STORYMODE_MISSION_ORDER)i;
            story.starMark.Add(star);
        }
        // Clicking close sends OnClick to a separate object, whose RHUI_ClosePopup lists the story
        // screen as the popup to close.
        RHUI_ResultCloseMessage closeMessage = close.gameObject.AddComponent<RHUI_ResultCloseMessage>();
        closeMessage.target = new GameObject("Closer");
        closeMessage.target.AddComponent<RHUI_ClosePopup>().closePopup = new List<GameObject> { story.gameObject };
        closeMessage.functionName = "OnClick";
        Show(story, close);
        Assert.Equal(Comma(score), Label(story, "scoreAnim"));
        Assert.Equal("2", Label(story, "perfectAnim"));
        Assert.Equal("55", Label(story, "coinAnim"));
        Assert.Equal("0", Label(story, "missAnim"));
        Assert.Equal(new[] { true, false, true }, story.starMark.Select(s => s.GetComponent<UISprite>().enabled));

        // The close button closes the screen once its delay is over, also when the screen is shown again.
        EngineHost.Step(120);
        EngineHost.Click(close.gameObject);
        Assert.False(story.gameObject.activeSelf);
        // Shows the same screen object and collider a second time. The click after another 120
        // frames must hide it again.
        Show(story, close);
        EngineHost.Step(120);
        EngineHost.Click(close.gameObject);
        Assert.False(story.gameObject.activeSelf);
    }

    // Each first-clear reward (items, coins, LP) is paid once; a second clear pays only the stage's coins.
    [Theory]
    [InlineData(1, 1, 1, 0, 0, NOTICE_MESSAGE.Get_Item)]
    [InlineData(1, 2, 5, 500, 0, NOTICE_MESSAGE.Get_Coin)]
    [InlineData(1, 1, 5, 0, 2, NOTICE_MESSAGE.Get_LP)]
    public void ASecondClearPaysNoRewardAgain(int channel, int episode, int stage, int coins, int lp, NOTICE_MESSAGE notice)
    {
        Boot();
        StoryClear(channel, episode, stage);
        // Read after the first clear, because it is the stage's own coin payout. For example, the
        // 1-2-5 row expects 500 + 2 × stageCoins, which is one first-clear reward plus two stage
        // payouts.
        int stageCoins = main.stageResult.coin;
        StoryClear(channel, episode, stage);

        Assert.Equal(coins + 2 * stageCoins, main.inventoryHelper.coin);
        Assert.Equal(lp, main.inventoryHelper.lp);
        // Only the item row pays PerfectLife. Both clears leave a count of 2, so the second clear
        // added none. Assert.Single also proves that the notice was queued once.
        Assert.Equal(notice == NOTICE_MESSAGE.Get_Item ? 2 : 0, main.inventoryHelper.itemInventoryDict[Melmemex.Item.ITEM_EFFECT_TYPE.PerfectLife].count);
        Assert.Single(Info.shouldNotice_Notice, notice);
    }

    // A clear that earns three stars on top of the stars already held opens the channels whose star
    // count (30, 70, 120) it reaches, each with its notice; clearing 1-3-5 opens MC Wayne's practice
    // tracks once his channel is open.
    [Theory]
    [InlineData(26, new int[] { 1 })]
    [InlineData(27, new int[] { 1, 2 })]
    [InlineData(67, new int[] { 1, 2, 3 })]
    [InlineData(117, new int[] { 1, 2, 3, 4 })]
    public void ChannelsOpenAtTheirStarCounts(int stars, int[] channels)
    {
        Boot();
        // Gives 'stars' earned missions, three per stage, all from channels above 1, without
        // clearing any stage. With 27 stars, the 3 from clearing 1-3-5 make 30, which opens
        // channel 2.
        Info.earnedAchievementList.AddRange(main.dataManager.stageHandler.stageList.Where(s => s.channel > 1)
            .SelectMany(s => new[] { 0, 1, 2 }.Select(i => RHData.GetID(s, i))).Take(stars));
        StoryClear(1, 3, 5);

        Assert.Equal(stars + 3, main.Info_State.TotalStarNumber);
        Assert.Equal(channels, Info.enableChannelList.OrderBy(c => c));
        // Channel 1 is open from the start, so only the later channels in the list raise a
        // channelOpened notice, in the order the dictionary gives them.
        Assert.Equal(channels.Skip(1).Select(c => main.dataManager.ChannelOpenMessageDict[c]), Info.shouldNotice_Notice.Where(n => n.ToString().StartsWith("channelOpened")));
        // Channel 2's practice tracks and their notice exist only in the rows where channel 2
        // opened.
        Assert.Equal(channels.Length > 1, main.dataManager.GetTrackList(2, 1).Count > 0);
        Assert.Equal(channels.Length > 1, Info.shouldNotice_Notice.Contains(NOTICE_MESSAGE.practiceMode_WayneOpened));
    }

    // Clearing 2-3-5 opens the ranking mode, MC Wayne and the review request; the ranking levels the
    // lobby plays open at 3-3-5, also after the ranking notice has been seen in the lobby.
    [Fact]
    public void TheRankingModeAndItsLevelsOpenFromTheStory()
    {
        Boot();
        // Ranking mode starts locked. Clearing 2-3-5 opens it, but Shuffle stays locked until
        // 3-3-5 is cleared.
        Assert.False(main.dataManager.GetModeEnabled(UI_SCENE_STATE.RandomPlay));
        StoryClear(2, 3, 5);

        Assert.True(main.dataManager.GetModeEnabled(UI_SCENE_STATE.RandomPlay));
        Assert.True(main.dataManager.GetEnableCharacter(CHARACTER.MC_WAYNE));
        Assert.Subset(new HashSet<NOTICE_MESSAGE>(Info.shouldNotice_Notice), new HashSet<NOTICE_MESSAGE> { NOTICE_MESSAGE.rankingModeOpened, NOTICE_MESSAGE.requestReview, NOTICE_MESSAGE.characterOpened_Wayne });
        Assert.False(main.dataManager.GetRandomEnabled(LEVEL_OF_DIFFICULTY.Shuffle));

        // Iterates over a copy, because marking a notice as seen may change the list. The empty
        // list after the repeated clear shows that the clear queues none of the notices again.
        foreach (NOTICE_MESSAGE notice in Info.shouldNotice_Notice.ToList())
        {
            main.dataManager.CheckNoticeMessage_Noticed(notice);
        }
        StoryClear(2, 3, 5);
        Assert.Empty(Info.shouldNotice_Notice);
        StoryClear(3, 3, 5);

        Assert.True(main.dataManager.GetRandomEnabled(LEVEL_OF_DIFFICULTY.Shuffle));
        Assert.True(main.dataManager.GetRandomEnabled(LEVEL_OF_DIFFICULTY.Hard));
        Assert.True(main.dataManager.GetEnableCharacter(CHARACTER.SIMPLEY_LITA));
    }

    // The clear that completes every stage and every star gives the all-star LP and both notices once.
    [Fact]
    public void TheLastStarAndStagePayTheirRewardOnce()
    {
        Boot();
        // Every stage except 1-1-1 is marked cleared with all three stars, so clearing 1-1-1
        // supplies the last stage and the last stars.
        foreach (StageID id in main.dataManager.stageHandler.stageList.Where(s => !s.Equals(RHData.GetID(1, 1, 1))))
        {
            Info.clearedStageList.Add(id);
            for (int i = 0; i < 3; i++)
            {
                Info.earnedAchievementList.Add(RHData.GetID(id, i));
            }
        }
        StoryClear(1, 1, 1);

        // 180 stars in all. The LP total stays at 5 after the second clear, so the all-star reward
        // is paid only once.
        Assert.Equal(180, main.Info_State.TotalStarNumber);
        Assert.Equal(5, main.inventoryHelper.lp);
        Assert.Contains(ACHIEVEMENT_NAME.RockSpirit, main.dataManager.playerData.SocialAchievementList);
        Assert.Contains(ACHIEVEMENT_NAME.WeaponofChoice, main.dataManager.playerData.SocialAchievementList);
        Assert.Single(Info.shouldNotice_Notice, NOTICE_MESSAGE.allAchievementClear);
        Assert.Single(Info.shouldNotice_Notice, NOTICE_MESSAGE.StoryModeClear);

        foreach (NOTICE_MESSAGE notice in Info.shouldNotice_Notice.ToList())
        {
            main.dataManager.CheckNoticeMessage_Noticed(notice);
        }
        StoryClear(1, 1, 1);
        Assert.Equal(5, main.inventoryHelper.lp);
        Assert.Empty(Info.shouldNotice_Notice);
    }

    [Fact]
    public void TrackClearReachesAMedalPaysItsCoinsAndShowsTheResult()
    {
        Boot();
        main.StartTrackPlay(CHARACTER.JULY_ANN, "0101");
        TrackPlayInfo goals = main.selectedStageInfo.trackPlayInfo;
        EnterStage();
        // Three perfects land between the silver and gold goals. The asserted 50 + 150 coins match
        // the bronze and silver payments in the medal test's table.
        int score = Play(3);
        Clear();

        Assert.InRange(score, goals.silverScore + 1, goals.goldScore);
        Assert.Equal(TRACK_ACHIEVEMENT.Silver, main.dataManager.GetTrackMedal("0101"));
        Assert.Equal(50 + 150, main.inventoryHelper.coin);

        // The state is switched to the lobby, where the silver-reward popup appears within 2.
        main.mainState = MAIN_STATE.LOBBY;
        string reward = main.dataManager.GetNoticeMessage(NOTICE_MESSAGE.medalReward_Silver);
        Assert.True(StepUntil(() => UnityEngine.Object.FindObjectOfType<RH_CP_PopupWindow>() != null
            && UnityEngine.Object.FindObjectOfType<RH_CP_PopupWindow>().popupContentsInfo.message == reward, 2));

        BoxCollider close;
        RHUI_ResultTrackPlay track = Screen<RHUI_ResultTrackPlay>(out close);
        // Children are added in the order Bronze, Silver, Gold. GetComponentsInChildren keeps
        // hierarchy order, so false, true, false means that only the silver sprite is shown.
        track.medalParent = Child(track.gameObject, "Medal");
        track.medalParent.AddComponent<Animation>();
        track.medalParent.AddComponent<RHUI_AnimationDelay>();
        track.medalParent.AddComponent<RHUI_SetActiveMedalAnimaion>();
        foreach (TRACK_ACHIEVEMENT medal in new[] { TRACK_ACHIEVEMENT.Bronze, TRACK_ACHIEVEMENT.Silver, TRACK_ACHIEVEMENT.Gold })
        {
            GameObject sprite = Child(track.medalParent, medal.ToString());
            sprite.AddComponent<UISprite>();
            sprite.AddComponent<RHUI_SetActiveMedal>().medalColor = medal;
        }
        // The next-score label shows the goal that is still ahead, here the gold score.
        GameObject next = Child(track.gameObject, "NextScore");
        next.AddComponent<UILabel>();
        next.AddComponent<RHUI_SetNextScore>();
        Show(track, close);

        Assert.Equal(Comma(score), Label(track, "scoreAnim"));
        Assert.Equal("0", Label(track, "coinAnim"));
        Assert.Equal(new[] { false, true, false }, track.medalParent.GetComponentsInChildren<RHUI_SetActiveMedal>().Select(m => m.GetComponent<UISprite>().enabled));
        Assert.Equal(Comma(goals.goldScore), next.GetComponent<UILabel>().text);
        // After the screen has shown the medal, no medal notice remains for the track.
        Assert.False(main.dataManager.ShouldNoticeTrackMedal("0101"));
    }

    // A medal only rises: coins for each newly reached medal, none for a lower play; the last gold
    // medal of all tracks gives the all-gold notice.
    [Fact]
    public void MedalsOnlyRiseAndPayForEachNewMedal()
    {
        Boot();
        // Every other track is set to Gold, so the first gold medal on 0101 completes all tracks.
        foreach (string song in main.dataManager.trackHandler.trackInfoCache.Keys.Where(s => s != "0101"))
        {
            Info.medalInfo[song] = TRACK_ACHIEVEMENT.Gold;
        }
        // 2 perfects reach bronze and pay 50. 5 perfects jump to gold and add 150 + 300 for silver
        // and gold. 3 perfects stay below the held medal and add nothing.
        int[] perfects = { 2, 5, 3 };
        TRACK_ACHIEVEMENT[] medals = { TRACK_ACHIEVEMENT.Bronze, TRACK_ACHIEVEMENT.Gold, TRACK_ACHIEVEMENT.Gold };
        int[] coins = { 50, 50 + 150 + 300, 50 + 150 + 300 };
        for (int i = 0; i < perfects.Length; i++)
        {
            main.StartTrackPlay(CHARACTER.JULY_ANN, "0101");
            EnterStage();
            Play(perfects[i]);
            Clear();
            Assert.Equal(medals[i], main.dataManager.GetTrackMedal("0101"));
            Assert.Equal(coins[i], main.inventoryHelper.coin);
            // The all-gold notice is missing after bronze and is present from the gold play
            // onward.
            Assert.Equal(i > 0, Info.shouldNotice_Notice.Contains(NOTICE_MESSAGE.allClear_practiceMode));
        }
        Assert.Contains(ACHIEVEMENT_NAME.FieldsofGold, main.dataManager.playerData.SocialAchievementList);
    }

    [Fact]
    public void RandomClearEntersTheTopFiveAndTheLeaderboardAndShowsTheResult()
    {
        Boot();
        // Signing in comes first, so the clear submits its score and fills the local top-player
        // list checked at the end.
        main.socialGameService.Authenticate();
        int score = RandomPlay(12, true);

        BestScoreInfo best = main.dataManager.GetRandomBestScores(LEVEL_OF_DIFFICULTY.Shuffle)[0];
        Assert.Equal(score, best.score);
        Assert.Equal(CHARACTER.JULY_ANN, best.character);
        Assert.Equal(1, Info.rankingModeClearedCount);
        Assert.Equal(2, main.inventoryHelper.lp);

        BoxCollider close;
        RHUI_ResultRandomPlay random = Screen<RHUI_ResultRandomPlay>(out close);
        List<UILabel> rows = new List<UILabel>();
        List<UISprite> highlights = new List<UISprite>();
        // Five rows and highlights, one per RANKING_TOP5 rank from 0 to 4. Only one score is held,
        // so the other rows show "0" and only the first highlight is lit.
        for (int i = 0; i < 5; i++)
        {
            GameObject row = Child(random.gameObject, "Score" + i);
            rows.Add(row.AddComponent<UILabel>());
            row.AddComponent<RHUI_SetTop5ScoreLabel>().rankState = (RANKING_TOP5)i;
            GameObject highlight = Child(random.gameObject, "Highlight" + i);
            highlights.Add(highlight.AddComponent<UISprite>());
            highlight.AddComponent<RHUI_SetActiveHighlight>().rankState = (RANKING_TOP5)i;
        }
        Show(random, close);

        Assert.Equal(Comma(score), Label(random, "scoreAnim"));
        Assert.Equal(new[] { Comma(score), "0", "0", "0", "0" }, rows.Select(r => r.text));
        Assert.Equal(new[] { true, false, false, false, false }, highlights.Select(h => h.enabled));
        Assert.Equal(score.ToString(), main.socialGameService.googlePlayGameService.topPlayerLocalList[0].score);
    }

    // A cleared ranking play pays 2 LP for its boss song once, kept under that song wherever it stands in the list.
    [Fact]
    public void RandomClearPaysEachBossSongOnce()
    {
        Boot();
        foreach (string[] play in new[] { new[] { "0105", "0101" }, new[] { "0101", "0405" }, new[] { "0405", "0102" } })
        {
            // The song list is set directly and RandomCleared is called without playing. Only 0105
            // and 0405 are recorded. 0405 comes second in one play and first in the next, yet it
            // pays once, so 2 × 2 = 4 LP.
            main.selectedStageInfo.songInfo = play.Select(id => main.dataManager.songHandler.songInfoData[id]).ToArray();
            main.dataManager.RandomCleared(LEVEL_OF_DIFFICULTY.Hard, 1000, CHARACTER.JULY_ANN, true);
        }

        Assert.Equal(new[] { "0105", "0405" }, Info.reward_BossStage);
        Assert.Equal(4, main.inventoryHelper.lp);
    }

    // Cleared and retired ranking plays keep the best five, highest first; a retired story stage
    // does not enter them.
    [Fact]
    public void TheTopFiveKeepsTheBestFiveInOrder()
    {
        Boot();
        List<int> scores = new List<int>();
        // Even indexes clear and odd ones retire. The best five of all six scores must come out
        // highest first.
        int[] perfects = { 3, 1, 6, 2, 5, 4 };
        for (int i = 0; i < perfects.Length; i++)
        {
            scores.Add(RandomPlay(perfects[i], i % 2 == 0));
        }
        // Twenty perfects score above every ranking play, so this retired story stage would top
        // the list if it were counted.
        main.StartStoryStage(1, 1, 2);
        EnterStage();
        Play(20);
        Retire();

        Assert.Equal(scores.OrderByDescending(s => s).Take(5), main.dataManager.GetRandomBestScores(LEVEL_OF_DIFFICULTY.Shuffle).Select(b => b.score));
        // The count equals all six plays, retired ones included.
        Assert.Equal(perfects.Length, Info.rankingModeClearedCount);
    }

    // Easy, Normal and Hard draw three songs of their level; Shuffle draws one song of each of its five grades.
    [Theory]
    [InlineData(LEVEL_OF_DIFFICULTY.Easy, new[] { "easy" })]
    [InlineData(LEVEL_OF_DIFFICULTY.Shuffle, new[] { "shuffle1", "shuffle2", "shuffle3", "shuffle4", "shuffle5" })]
    public void RankingSongsAreDrawnFromTheLevel(LEVEL_OF_DIFFICULTY level, string[] sets)
    {
        Boot();
        // Reads the level table from the resources folder named by RH_RESOURCES_PATH.
        XDocument xml = XDocument.Load(Path.Combine(Environment.GetEnvironmentVariable("RH_RESOURCES_PATH"), "GameXml", "randomInfo.xml"));
        // The key is the id joined to the grade. A missing grade casts to null and adds nothing,
        // so Easy is keyed "easy" and Shuffle's grades become "shuffle1" to "shuffle5".
        Dictionary<string, string[]> songs = xml.Root.Elements("Level").ToDictionary(
            e => (string)e.Attribute("id") + (string)e.Attribute("grade"), e => e.Elements().Select(s => (string)s.Attribute("id")).ToArray());

        main.StartRandomStage(CHARACTER.JULY_ANN, level);
        string[] drawn = main.selectedStageInfo.songInfo.Select(s => s.id).ToArray();

        Assert.Equal(level == LEVEL_OF_DIFFICULTY.Shuffle ? 5 : 3, drawn.Length);
        Assert.Equal(drawn.Length, drawn.Distinct().Count());
        for (int i = 0; i < drawn.Length; i++)
        {
            // Song i is checked against set i. Math.Min lets the single Easy set cover all three
            // draws.
            Assert.Contains(drawn[i], songs[sets[Math.Min(i, sets.Length - 1)]]);
        }
        // Each drawn song becomes one scene of the stage.
        Assert.Equal(drawn.Length, main.selectedStageInfo.sceneCount);
    }
}
