/*
 * Holds the running state of one rhythm-game stage (score, combo, fever, HP, coins) and turns note
 * judgements, damage and box pickups into changes to that state. HitJudge is the main entry point:
 * per judgement it updates combo, fever, HP and score, raises events, and copies the totals into
 * stageResult. Awake applies the used items' effects to extraValue before reading them.
 * UpdateLevelExtraPoint must run before hits score anything, since extraPoiont starts at 0. On
 * clear or retire, the collected stageResult goes to the data manager and inventory according to
 * the play mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex;
using Melmemex.Managers;

public class RH_GameLogic : RH_SubManager
{
    [System.Serializable]
    public class JudgeTypeBias
    {
        /// <summary>
        /// Base timing windows in seconds (0.05, 0.1, 0.2, 0.25), scaled by bpmToTime and item
        /// multipliers in UpdateJudgeTiming.
        /// </summary>
        public float perfect = 50 * 0.001f;  //ms
        public float great = (50 * 0.001f) * 2.0f;
        public float nice = (50 * 0.001f) * 4.0f;
        public float bad = (50 * 0.001f) * 5.0f;
    }

    /// <summary>
    /// Base points per judgement; GetScored multiplies these by 20 before the combo and level
    /// factors.
    /// </summary>
    Dictionary<JUDGE_TYPE, int> judgeScore = new Dictionary<JUDGE_TYPE, int>
    {
        { JUDGE_TYPE.PERFECT, 10 },
        { JUDGE_TYPE.GREAT, 5 },
        { JUDGE_TYPE.GOOD, 3 },
        { JUDGE_TYPE.BAD, 1 },
        { JUDGE_TYPE.MISS, 0 },
    };

    /// <summary>
    /// Fever gained per judgement; zero entries stay zero even when extraValue.feverUp is set.
    /// </summary>
    Dictionary<JUDGE_TYPE, int> judgeFeverValue = new Dictionary<JUDGE_TYPE, int>
    {
        { JUDGE_TYPE.PERFECT, 3 },
        { JUDGE_TYPE.GREAT, 2 },
        { JUDGE_TYPE.GOOD, 1 },
        { JUDGE_TYPE.BAD, 0 },
        { JUDGE_TYPE.MISS, 0 },
    };

    public event System.Action<RH_GameLogic, JUDGE_TYPE> JudgeEvent;
    public event System.Action<RH_GameLogic, int> ComboDefenceEvent;
    public event System.Action<RH_GameLogic, float> HammersHighEvent;
    /// <summary>
    /// 음악 판정 오프셋 변경
    /// </summary>
    public event System.Action<float, float> JudgeTimingChangeEvent;

    public int score
    {
        get { return _score; }
        // The event fires before _score is stored, so a handler that reads score still sees the
        // old value; it does not fire when the value is unchanged.
        private set
        {
            if (_score != value && ScoreChangeEvent != null)
            {
                ScoreChangeEvent(value);
            }

            _score = value;
        }
    }
    public int combo
    {
        get { return _combo; }
        // Same ordering as score: ComboChangeEvent gets the new value while _combo still holds the
        // old one.
        set
        {
            if (_combo != value && ComboChangeEvent != null)
            {
                ComboChangeEvent(value);
            }

            _combo = value;
        }
    }
    public event System.Action<int> ScoreChangeEvent;
    public event System.Action<int> ComboChangeEvent;
    public event System.Action<int> CoinBoxEvent;

    public RHGameManager gameMgr;
    public Cani aniMgr;
    public RHBoxItemLogic itemLogicMgr;
    public RH_ItemManager itemMgr;
    Melmemex.Maincore.Helpers.RH_Inventory inventory;

    JudgeTypeBias judgeTiming = new JudgeTypeBias();
    /// <summary>
    /// Filled by UpdateJudgeTiming in perfect, great, nice, bad order; its length must match the
    /// four offsets there.
    /// </summary>
    public float[] earlyTimes = new float[4];
    public float[] lateTimes = new float[4];

    /// <summary>
    /// Seconds a full fever bar takes to drain: DecreaseFever removes 100 / 5 = 20 fever per
    /// second.
    /// </summary>
    float feverTime = 5f;

    int _score;
    public float HP = 100;
    public int coin;
    public float fever;
    /// <summary>
    /// Combo 1 is the baseline that ComboReset returns to, not one hit.
    /// </summary>
    public int _combo = 1;
    public int missCount;
    public ExtraEffect extraValue = new ExtraEffect();

    public STAGE_RESULT stageResult;

    public bool isComboStains;
    public bool isFever;

    public float judgeItem = 1f;
    float extraPoiont;

    protected override void Awake()
    {
        stageResult = MainMgr.stageResult;
        HP = GetMaxHP();
        ComboReset();
        
        // 아이템 효과 반영
        if (MainMgr.stageStatus.usedItem.Count > 0)
        {
            foreach (RHItemInfo it in MainMgr.stageStatus.usedItem)
            {
                it.func(this);
            }
        }

        if (extraValue.continuosRecovery > 0)
        {
            StartCoroutine(ItemRecovery());
        }

        if (extraValue.feverStart)
        {
            // Leaves fever one point short of the maximum, so the next judgement that adds fever
            // (e.g. PERFECT, +3) starts fever.
            fever = GetMaxFever() - 1;
        }

        // Overrides the ComboReset above with the item-provided starting combo.
        combo = extraValue.comboStart;

        // Seeds stageResult, including this stage's coin reward, so it is filled even before any
        // note is judged.
        CollectStageResult();
        if (itemMgr != null)
        {
            itemMgr.Initialize(this);
        }
        ManagerType = Melmemex.Managers.SUB_MANAGER_TYPE.GameLogicManager;
        base.Awake();
    }

    private void Update()
    {
        if (MainMgr.gameState == GAME_STATE.PLAYING)
        {
            if (fever >= GetMaxFever())
                isFever = true;

            // Fever drains every playing frame once active; DecreaseFever ends it when the value
            // reaches 0.
            if (isFever)
            {
                DecreaseFever();
            }
        }
    }

    public void HitJudge(int stageLevel, int monsterPattern, JUDGE_TYPE judge, int noteNum)
    {
        // Judgements after death or after the last note change nothing, not even stageResult.
        if (HP <= 0 || gameMgr.noteFinished)
            return;

        if (IsHit(judge))
        {
            // The first hit after a break only sets the streak flag; combo rises from the second
            // consecutive hit on.
            if (isComboStains)
            {
                ComboIncrease();
            }

            isComboStains = true;
        }
        else
        {
            // A combo-defence charge absorbs the miss without touching combo or the streak flag;
            // at combo 1 there is nothing to protect, so no charge is spent.
            if (combo > 1 && extraValue.comboDefence > 0)
            {
                OnComboDefence();
            }
            else
            {
                ComboReset();
                isComboStains = false;
            }
        }

        if (JudgeEvent != null)
        {
            // Listeners are told before fever, HP and score change.
            JudgeEvent(this, judge);
        }

        fever += GetFeverIncrease(judge);
        if (fever >= GetMaxFever())
        {
            isFever = true;
        }

        // HP is clamped to [0, GetMaxHP()] because GetRecovery can be negative.
        HP += GetRecovery(stageLevel, judge);
        if (HP > GetMaxHP()) HP = GetMaxHP();
        else if (HP <= 0) HP = 0;

        // Score uses the combo just updated above, e.g. PERFECT at combo 10 with level factor 1
        // gives 10*20 * (1 + 10*4*0.005) = 240.
        score += GetScored(monsterPattern, combo, judge, stageLevel);
        aniMgr.ComboDelegate(combo);

        CollectStageResult(judge);
    }

    public float Damaged(int stageLevel, int monsterPattern, bool specialMonster)
    {
        // Fever makes the player immune; damage at 0 HP is also ignored. The current HP is
        // returned either way.
        if (!isFever && HP > 0)
        {
            HP -= GetDamage(stageLevel, specialMonster);
            if (HP < 0)
            {
                HP = 0;
            }

            if (combo > 1 && extraValue.comboDefence > 0)
            {
                OnComboDefence();
            }
            else
            {
                ComboReset();
            }
        }
        return HP;
    }

    // 판정 오프셋 + 아이템 효과 업데이트
    public void UpdateJudgeTiming()
    {
        float[] offset = { judgeTiming.perfect, judgeTiming.great, judgeTiming.nice, judgeTiming.bad };
        for (int i = 0; i < earlyTimes.Length; i++)
        {
            // E.g. bpmToTime 1, judgeItem 1, judgeExtra 1.5 gives a perfect window of 0.05 * 1.5 =
            // 0.075.
            float timing = MainMgr.sceneInfo.bpmToTime * offset[i];
            earlyTimes[i] = timing * (judgeItem * extraValue.judgeExtra);
        }
        if (JudgeTimingChangeEvent != null)
        {
            JudgeTimingChangeEvent(judgeItem, extraValue.judgeExtra);
        }
    }

    // 스테이지 클리어 등 새 스테이지로 넘어갈 때
    public void OnSceneChanged()
    {

        // Keeps a combo of 2 or more across stages; lower values, such as a 0 starting combo, are
        // normalised to 1.
        if (combo < 2)
        {
            ComboReset();
        }

        if (isFever)
        {
            // Only the flag is cleared; if fever is still at its maximum, Update sets isFever
            // again on the next playing frame.
            isFever = false;
        }

        UpdateLevelExtraPoint();

        // The IsInvoking check keeps repeated scene changes from stacking several once-per-second
        // FeverRecovery timers.
        if (extraValue.hammersHigh != 0 && IsInvoking("FeverRecovery") == false)
        {
            InvokeRepeating("FeverRecovery", 1, 1);
        }
    }

    public void UpdateLevelExtraPoint()
    {
        int sceneCount = MainMgr.sceneInfo.sceneCount;
        // songInfo is indexed by the current scene count, so it needs an entry for every scene
        // played.
        int level = MainMgr.selectedStageInfo.songInfo[sceneCount].level;

        // Level 1 gives 1, level 3 gives 1.17^2 = 1.3689; random play also multiplies by 1.495 per
        // completed scene, e.g. 2.235 after two.
        extraPoiont = Mathf.Pow(1.17f, level - 1);
        if (MainMgr.selectedStageInfo.sceneState == UI_SCENE_STATE.RandomPlay)
        {
            extraPoiont *= Mathf.Pow(1.495f, sceneCount);
        }
    }

    public void OnRetire()
    {
        // A retire collects results with the coin reward zeroed; only random play records the run,
        // as not cleared.
        CollectStageResult(true);

        if (MainMgr.selectedStageInfo.sceneState == UI_SCENE_STATE.RandomPlay)
            UpdateRandomScores(false);
    }

    // 스테이지 클리어 (트랙 / 에피 / 랜덤)
    public void OnStageClear()
    {
        // Recomputes stageResult.coin with the stage reward before it is paid out; modes not
        // listed earn nothing and record nothing.
        CollectStageResult();

        switch (MainMgr.selectedStageInfo.sceneState) {
            case UI_SCENE_STATE.TrackPlay:
                Inventory.EarnCoin(stageResult.coin);
                UpdateTrackMedalState();
                break;
            case UI_SCENE_STATE.RandomPlay:
                Inventory.EarnCoin(stageResult.coin);
                UpdateRandomScores(true);
                break;
            case UI_SCENE_STATE.Episode:
                Inventory.EarnCoin(stageResult.coin);
                UpdateStageState();
                break;
        }
    }

    public void OnNoteEnd()
    {
        isFever = false;
    }

    private void UpdateStageState()
    {
        StageID stageID = MainMgr.selectedStageInfo.stageID;
        List<AchievementInfo> achievement = MainMgr.selectedStageInfo.achievementInfoList;
        // Index 0 (stage clear) is always true; indexes 1 and 2 are checked against
        // achievementInfoList[1] and [2], so that list needs at least three entries.
        bool[] achievementCleared = { true, false, false };	// 스테이지 클리어는 언제나 Clear;

        for (int i = 1; i < achievementCleared.Length; i++) {
			ACHIEVEMENT_TYPE achievType = achievement[i].category;
			int achievGoal = achievement[i].value;

			switch (achievType) {
				case ACHIEVEMENT_TYPE.Judge_Good_Up:
					if (stageResult.perpect + stageResult.great + stageResult.good >= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Judge_Great_Up:
					if (stageResult.perpect + stageResult.great >= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Judge_Perpect_Up:
					if (stageResult.perpect >= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Judge_Bad_Down:
					if (stageResult.miss + stageResult.bad <= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Judge_Miss_Down:
					if (stageResult.miss <= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Combo_Up:
					if (stageResult.maxCombo >= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.Score_Up:
					// Score_Up and HP_Up need a value strictly above the goal; the other "Up"
					// goals accept equality and "Down" goals pass at or below.
					if (stageResult.score > achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.HP_Up:
					if (HP > achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.BoxItem_Up:
					if (stageResult.boxItemPositive >= achievGoal)
						achievementCleared [i] = true;
					break;
				case ACHIEVEMENT_TYPE.BoxItem_Down:
					if (stageResult.boxItemNagative <= achievGoal)
						achievementCleared [i] = true;
					break;
			}
		}

        MainMgr.dataManager.StageCleared(stageID, achievementCleared);
    }

    protected void UpdateTrackMedalState()
    {
        TrackPlayInfo trackInfo = MainMgr.selectedStageInfo.trackPlayInfo;
        string trackID = MainMgr.selectedStageInfo.songInfo[0].id;
        TRACK_ACHIEVEMENT achievement = TRACK_ACHIEVEMENT.None;

        // Thresholds are strict and checked from gold down, so a score equal to the gold score
        // earns silver at most.
        if (this.score > trackInfo.goldScore)
        {
            achievement = TRACK_ACHIEVEMENT.Gold;
        }
        else if (this.score > trackInfo.silverScore)
        {
            achievement = TRACK_ACHIEVEMENT.Silver;
        }
        else if(this.score > trackInfo.bronzeGoal)
        {
            achievement = TRACK_ACHIEVEMENT.Bronze;
        }

        MainMgr.dataManager.TrackCleared(trackID, achievement);
    }

    protected void UpdateRandomScores(bool clear)
    {
        LEVEL_OF_DIFFICULTY level = MainMgr.selectedStageInfo.randomLevel;

        MainMgr.dataManager.RandomCleared(level, this.score, MainMgr.selectedStageInfo.character, clear);
    }

    void OnComboDefence()
    {
        // The event reports the charges left after this one is spent.
        extraValue.comboDefence -= 1;
        if (ComboDefenceEvent != null)
        {
            ComboDefenceEvent(this, extraValue.comboDefence);
        }
    }

    IEnumerator ItemRecovery()
    {
        // The state is checked before each wait, so one last recovery can land after leaving
        // PLAYING; HP at 0 is never raised.
        while (MainMgr.mainState == MAIN_STATE.PLAYING)
        {
            yield return new WaitForSeconds(5f);
            if (HP > 0)
            {
                HP += extraValue.continuosRecovery;
                if (HP > GetMaxHP())
                {
                    HP = GetMaxHP();
                }
            }
        }
    }

    void FeverRecovery()
    {
        // Runs once per second from OnSceneChanged; no fever is added while the bar is full, after
        // the notes end, or at 0 HP.
        if (gameMgr.gameState == GAME_STATE.PLAYING && gameMgr.noteFinished == false && HP > 0 && fever < GetMaxFever())
        {
            fever += extraValue.hammersHigh;
            if (fever > GetMaxFever())
            {
                fever = GetMaxFever();
            }
            if (HammersHighEvent != null)
            {
                // The event reports the full hammersHigh amount even when clamping added less.
                HammersHighEvent(this, extraValue.hammersHigh);
            }
        }
    }

    void ComboIncrease()
    {
        // During fever the item's step replaces the normal +1.
        if (isFever && extraValue.feverCombo > 0)
        {
            combo += extraValue.feverCombo;

        }
        else
        {
            combo++;
        }
    }

    void ComboReset()
    {
        combo = 1;
    }

    void DecreaseFever()
    {
        fever -= GetMaxFever() / feverTime * Time.deltaTime;
        if (fever <= 0)
        {
            fever = 0;
            isFever = false;
        }
    }

    void OnDecreaseFever(int newValue)
    {
        fever = newValue;
    }

    void OnFeverDecreaseEnd()
    {
        isFever = false;
        fever = 0;
    }

    void CollectStageResult(JUDGE_TYPE judge)
    {
        // MISS is not counted here; the miss total is copied from missCount instead.
        switch (judge) {
        case JUDGE_TYPE.PERFECT:
            stageResult.perpect++;
            break;
        case JUDGE_TYPE.GREAT:
            stageResult.great++;
            break;
        case JUDGE_TYPE.GOOD:
            stageResult.good++;
            break;
        case JUDGE_TYPE.BAD:
            stageResult.bad++;
            break;
        }

        // Totals are overwritten with the current values on every judgement, and maxCombo only
        // ever rises.
        stageResult.score = score;
        stageResult.coin = coin;
        stageResult.miss = missCount;
        if (stageResult.maxCombo < combo)
            stageResult.maxCombo = combo;
        stageResult.comboStains = isComboStains;
        stageResult.lastCombo = combo;
    }

    void CollectStageResult(bool retired = false)
    {
        stageResult.score = score;
        if (!retired) {
            stageResult.coin = coin;
            // The coin field itself is unchanged, so repeated calls recompute stageResult.coin
            // instead of adding the reward twice.
            stageResult.coin += GetStageCoin();
        } else {
            stageResult.coin = 0;
        }
        stageResult.miss = missCount;
        stageResult.comboStains = isComboStains;
        stageResult.lastCombo = combo;

        if (stageResult.maxCombo < combo)
            stageResult.maxCombo = combo;
    }

    # region Function

    public int GetBoxCoinValue()
    {
        // A random r in [0,1] becomes ceil((9r)^3 * 0.013) * 10: r = 1 gives 100, r = 0.5 gives
        // ceil(1.18)*10 = 20, r = 0 gives 0; coinPlus doubles it.
        return Mathf.CeilToInt(Mathf.Pow(Random.Range(0f, 1f) * 9, 3) * 0.013f) * 10 * (extraValue.coinPlus ? 2 : 1);
    }

    int GetCoin()
    {
        return 0;
    }

    int GetStageCoin()
    {
        int coin = 0;
        switch (MainMgr.selectedStageInfo.sceneState) {
        case UI_SCENE_STATE.Episode:
        case UI_SCENE_STATE.RandomPlay:
            foreach (SongInfo song in MainMgr.selectedStageInfo.songInfo) {
                // Each song pays level*15 + 40, e.g. levels 2 and 3 give 70 + 85 = 155; only the
                // first song's bossStage flag doubles the total. Track play earns 0 here.
                coin += song.level * 15 + 40;
            }
            if (MainMgr.selectedStageInfo.songInfo [0].bossStage) {
                coin *= 2;
            }
            break;
        }

        return coin * (extraValue.coinPlus ? 2 : 1);
    }

    int GetScored(int monsterPattern, int currentCombo, JUDGE_TYPE judge, int stageLevel)
    {
        if (judge == JUDGE_TYPE.MISS)
            return 0;

        // Reads the combo field rather than its parameters; a MISS returns 0 above, so judgeScore
        // is only looked up for scoring judgements.
        float point = judgeScore[judge] * 20;
        point *= GetComboScore(judge) * GetLevelExtraPoint();

        return (int)point;
    }

    float GetComboScore(JUDGE_TYPE judge)
    {
        float score = 1;
        float add = 0;
        switch (judge)
        {
            case JUDGE_TYPE.PERFECT:
                add = 4;
                break;
            case JUDGE_TYPE.GREAT:
                add = 2;
                break;
            case JUDGE_TYPE.GOOD:
                add = 1;
                break;
        }

        // The bonus grows by 0.5% per combo step for PERFECT (x4), GREAT (x2) and GOOD (x1); BAD
        // keeps the multiplier at 1.
        add = combo * add * 0.005f;
        score += add;

        return score;
    }

    float GetLevelExtraPoint()
    {
        return extraPoiont;
    }

    public float GetMaxFever()
    {
        return 100;
    }

    public float GetMaxHP()
    {
        return 100;
    }

    int GetDamage(int stageLevel, bool specialMonster)
    {
        return 10;
    }

    float GetRecovery(int stageLevel, JUDGE_TYPE judge)
    {
        float recovery = 0;
        // Hits never heal; outside fever BAD and MISS cost 2 HP, and during fever nothing costs
        // HP.
        if (isFever == false)
        {
            switch (judge)
            {
                case JUDGE_TYPE.BAD:
                    recovery = -2f;
                    break;
                case JUDGE_TYPE.MISS:
                    recovery = -2f;
                    break;
            }
        }
        return recovery;
    }

    int GetFeverIncrease(JUDGE_TYPE judge)
    {
        // No fever is gained while fever is active; otherwise the table value plus feverUp, e.g.
        // PERFECT with feverUp 1 gives 4.
        return isFever == false ? (judgeFeverValue[judge] > 0 ? judgeFeverValue[judge] + extraValue.feverUp : 0) : 0;
    }

    public BOX_ITEM ItemClicked(bool isPositiveItem)
    {
        BOX_ITEM item;
        if (isPositiveItem)
        {
            stageResult.boxItemPositive += 1;
            // The bonus uses the same level factor as note scores, e.g. 1000 * 1.3689 = 1368 at
            // level 3.
            score += (int)(1000f * GetLevelExtraPoint());
            item = BOX_ITEM.LIFE_INCREASE;
        }
        else
        {
            stageResult.boxItemNagative += 1;
            // Negative boxes are picked by the item logic; positive boxes always return
            // LIFE_INCREASE.
            item = itemLogicMgr.BoxItemRandomPick(isPositiveItem);
        }
        return item;
    }

    public void OnCoinBoxPicked()
    {
        int value = GetBoxCoinValue();
        // The coin reaches stageResult only on the next CollectStageResult call.
        coin += value;
        if (CoinBoxEvent != null)
        {
            CoinBoxEvent(value);
        }
    }
    #endregion

    bool IsHit(JUDGE_TYPE judge)
    {
        // During fever a BAD keeps the combo going; otherwise only PERFECT, GREAT and GOOD count
        // as hits.
        if (isFever)
        {
            switch (judge)
            {
                case JUDGE_TYPE.PERFECT:
                case JUDGE_TYPE.GREAT:
                case JUDGE_TYPE.GOOD:
                case JUDGE_TYPE.BAD:
                    return true;
            }
        }
        else
        {
            switch (judge)
            {
                case JUDGE_TYPE.PERFECT:
                case JUDGE_TYPE.GREAT:
                case JUDGE_TYPE.GOOD:
                    return true;
            }
        }

        return false;
    }

    Melmemex.Maincore.Helpers.RH_Inventory Inventory {
        get {
            // Looked up on first use and cached in the field.
            if (inventory == null) {
                inventory = Melmemex.Maincore.RH_S_MaincoreHelper.Instance.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();
            }

            return inventory;
        }
    }
}
