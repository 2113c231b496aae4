// Jobs 5, 17, 18 and 21: the item shop, the LP shop and unlocks, the cash shop through the unpaid billing stand-in,
// and the popup queue with its notices, as the lobby scene holds them and a player presses them.
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmemex.Components;
using Melmemex.Item;
using Melmemex.Maincore.Helpers;
using Melmemex.Purchase;
using Melmemex.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the lobby's shops and popups the way a player would. Most tests enter the lobby and build
/// the buttons or shop panels they need from bare GameObjects, wiring the components by hand. They
/// then click, step frames and check coins, LP, inventory, unlocks and the popup on screen. Shared
/// helpers find the single popup shown, read its message and press its named buttons, so a test
/// walks a chain of windows one press at a time. Static state left by earlier tests in the process
/// is reset in the constructor. Store payments are simulated by raising the billing plug-in's
/// private consume-success event.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Set by Ready; Lobby checks it for null to know whether the game still has to be waited for.
    /// </summary>
    RHSMainManager main;

    public ShopTests()
    {
        // The billing plug-in's events are static: drop the helpers of earlier games in this process.
        foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            // Only delegate-typed static fields are event backing stores; other non-public statics
            // of the plug-in keep their values.
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                // Without this, a handler subscribed by a previous test's purchase helper would
                // also run when StorePaid raises the event, and would grant a second time.
                f.SetValue(null, null);
            }
        }
        // These UI statics outlive a test, so each test starts from the first character, Episode 1
        // and the default scene state whatever the last test left.
        RHUI_ChannelInfo.CurrentChannel = USER_SELCTED_CHARCTER.Ann;
        RHUI_Episode.curEpState = EPISODE_STATE.Episode1;
        RHUI_UIManager.CurrentSceneState = UI_SCENE_STATE.Default;
    }

    // The game started: its helpers ready, the shop's prices in from the store.
    void Ready()
    {
        // The singleton is cached here and reused by every helper and assertion below.
        main = RHSMainManager.Instance;
        // Holds until the helpers are initialized, the popup utility exists and all five store
        // prices have arrived; a test that starts earlier would find no prices or no popup to
        // show.
        Assert.True(StepUntil(() => main.maincoreHelper.isInitialized && main.popupWindowMananger.popupUtility != null && main.purchaseHelper.CoseStringDict.Count == 5, 10));
    }

    // The lobby entered, as the lobby scene's state changer does.
    void Lobby(params NOTICE_MESSAGE[] notices)
    {
        if (main == null)
        {
            // Lets a test call Lobby alone; tests that must queue popups before the lobby exists
            // call Ready first themselves.
            Ready();
        }
        // The notices are added before the state changer is added, so the lobby finds them pending
        // when it is entered.
        main.dataManager.playerData.playerInformation.shouldNotice_Notice.AddRange(notices);
        Add<RH_CP_ChangeMainState>();
        // One frame lets the added component start and run the lobby entry.
        EngineHost.Step();
    }

    // The test-only switch: the store's answer for a paid purchase once it is consumed (the stand-in never gives it).
    static void StorePaid(string sku)
    {
        // This is the private backing field of the plug-in's consume-success event; the purchase
        // helper must already have subscribed, or the field is null and DynamicInvoke throws.
        Delegate paid = (Delegate)typeof(GoogleIABManager).GetField("consumePurchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Only the product id is filled; the handler picks what to grant from this SKU, so it must
        // match a store id such as "lp_pack_1".
        paid.DynamicInvoke(new GooglePurchase { productId = sku });
        // The grant and its notice popup appear within this frame.
        EngineHost.Step();
    }

    static RH_CP_PopupWindow Shown()
    {
        // Returns null when no popup window is active; the test asserts on that null to prove the
        // queue is empty.
        return UnityEngine.Object.FindObjectOfType<RH_CP_PopupWindow>();
    }

    static string Message()
    {
        // Throws if nothing is shown, so Message is only called once a popup has been seen or
        // awaited.
        return Shown().transform.Find("Message").GetComponent<UILabel>().text;
    }

    static void Press(string button)
    {
        // Buttons are found by child name, so "OK", "Cancel" and "Buy" must match the popup
        // prefab's children.
        EngineHost.Click(Shown().transform.Find(button).gameObject);
        // The step lets the pressed window close and the next queued one start.
        EngineHost.Step();
    }

    static GameObject Button<T>(Action<T> set) where T : MonoBehaviour
    {
        // The object is named after the component type, which keeps objects found by name distinct
        // from those made here.
        GameObject go = new GameObject(typeof(T).Name);
        // Kept inactive so the component's Awake and OnEnable run only after set has configured
        // it, at SetActive(true).
        go.SetActive(false);
        // NGUI delivers clicks through colliders; without one the button would not receive the
        // click.
        go.AddComponent<BoxCollider>();
        set(go.AddComponent<T>());
        go.SetActive(true);
        return go;
    }

    RHUI_CashShopManager CashShop()
    {
        // Add builds the manager, and the two shop panels are attached afterwards as plain
        // objects.
        RHUI_CashShopManager shop = Add<RHUI_CashShopManager>();
        shop.coinShop = new GameObject("CoinShop");
        shop.lpShop = new GameObject("LPShop");
        // Both panels start closed, so an assertion that one is active proves a flow opened it.
        shop.coinShop.SetActive(false);
        shop.lpShop.SetActive(false);
        return shop;
    }

    new void AssertNoException()
    {
        // "couldn't be started" is Unity's log text for a coroutine started on an inactive object,
        // a failure that does not throw into the test.
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception") || l.Contains("couldn't be started"));
    }

    [Fact]
    public void ItemBoughtWithCoinsAndEquipped()
    {
        // The shop needs the lobby's helpers and popup manager before any of its components are
        // enabled.
        Lobby();
        main.inventoryHelper.EarnCoin(2000);
        GameObject shop = new GameObject("ItemShop");
        // Inactive while every list is filled, so the managers' enable-time code sees all rows at
        // once.
        shop.SetActive(false);
        RHUI_ItemButtonManager buttons = shop.AddComponent<RHUI_ItemButtonManager>();
        buttons.buttonSound = new List<RHUI_ButtonSound>();
        buttons.highlightList = new List<UISprite>();
        buttons.checkMarkList = new List<UISprite>();
        buttons.checkMarkEnableList = new List<UISprite>();
        RHUI_ItemCountManager counts = shop.AddComponent<RHUI_ItemCountManager>();
        counts.itemLabelList = new List<RHUI_SetItemCount>();
        RHUI_ItemLabelManager labels = shop.AddComponent<RHUI_ItemLabelManager>();
        labels.itemName = new GameObject("Name").AddComponent<UILabel>();
        labels.itemDesc = new GameObject("Desc").AddComponent<UILabel>();
        labels.itemCost = new GameObject("Cost").AddComponent<UILabel>();
        GameObject buy = new GameObject("Buy");
        labels.itemBuyInfo = buy.AddComponent<RHUI_ItemBuyInfo>();
        buy.AddComponent<RHUI_ButtonSound>();
        RHUI_ItemBuyButtonMessage buyMessage = buy.AddComponent<RHUI_ItemBuyButtonMessage>();
        buyMessage.itemCountMgr = counts;
        buyMessage.buySoundClip = Resources.Load<AudioClip>("mr");
        // One row per effect type, skipping Default; the assertions below index these lists by
        // (int)type, so the row order from Enum.GetValues has to line up with those values.
        foreach (ITEM_EFFECT_TYPE type in Enum.GetValues(typeof(ITEM_EFFECT_TYPE)))
        {
            if (type == ITEM_EFFECT_TYPE.Default)
            {
                continue;
            }
            GameObject row = new GameObject(type.ToString());
            buttons.buttonSound.Add(row.AddComponent<RHUI_ButtonSound>());
            buttons.highlightList.Add(new GameObject("Highlight").AddComponent<UISprite>());
            buttons.checkMarkList.Add(new GameObject("Check").AddComponent<UISprite>());
            buttons.checkMarkEnableList.Add(new GameObject("Checked").AddComponent<UISprite>());
            RHUI_ItemCheckButtonMessage check = row.AddComponent<RHUI_ItemCheckButtonMessage>();
            // The check message targets the shop object that holds the button manager, and the
            // select message targets the buy object, so one click both equips and picks the item
            // to buy.
            check.target = shop;
            check.itemType = type;
            RHUI_ItemSelectMessage select = row.AddComponent<RHUI_ItemSelectMessage>();
            select.target = buy;
            select.itemType = type;
            RHUI_ItemLabelSetButtonMessage label = row.AddComponent<RHUI_ItemLabelSetButtonMessage>();
            label.target = shop;
            label.itemType = type;
            // The count label lives on its own object; RHUI_SetItemCount is looked up later
            // through its UILabel.
            RHUI_SetItemCount count = new GameObject("Count").AddComponent<UILabel>().gameObject.AddComponent<RHUI_SetItemCount>();
            count.itemType = type;
            counts.itemLabelList.Add(count);
        }
        shop.SetActive(true);
        EngineHost.Step();

        // GameObject.Find works by name, and each row is named after its effect type.
        GameObject hammers = GameObject.Find("HammersHigh");
        // Selecting the item fills the labels; the cost text is formatted with a thousands
        // separator.
        EngineHost.Click(hammers);
        Assert.Equal("1,200", labels.itemCost.text);
        Assert.Equal(main.dataManager.stringHandler.itemNameDict[ITEM_EFFECT_TYPE.HammersHigh], labels.itemName.text);
        // Buying happens first, and the second click on the row then equips the item that is now
        // owned.
        EngineHost.Click(buy);
        EngineHost.Click(hammers);
        EngineHost.Step();

        // 2000 earned less the 1,200 price leaves 800.
        Assert.Equal(800, main.inventoryHelper.coin);
        Assert.Equal(1, main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.HammersHigh].count);
        Assert.Equal("1", counts.itemLabelList[(int)ITEM_EFFECT_TYPE.HammersHigh].GetComponent<UILabel>().text);
        Assert.True(main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.HammersHigh].equiped);
        Assert.True(buttons.checkMarkEnableList[(int)ITEM_EFFECT_TYPE.HammersHigh].enabled);
        // A purchase with enough coins opens no confirmation or notice window.
        Assert.Null(Shown());
        AssertNoException();
    }

    // The shop's check marks on enable: an equipped item shows its checked mark; no item (Default) shows the unchecked one.
    [Fact]
    public void CheckMarksShowTheEquippedItemAndNoneForNoItem()
    {
        Lobby();
        main.inventoryHelper.EarnItem(ITEM_EFFECT_TYPE.HammersHigh);
        main.inventoryHelper.EquipItem(ITEM_EFFECT_TYPE.HammersHigh, true);
        foreach (ITEM_EFFECT_TYPE type in new[] { ITEM_EFFECT_TYPE.HammersHigh, ITEM_EFFECT_TYPE.Default })
        {
            // HammersHigh was earned and equipped just above; Default stands for no item and is
            // never equipped.
            bool equipped = type != ITEM_EFFECT_TYPE.Default;
            UISprite check = null, checkedMark = null;
            // Each sprite starts in the opposite of its expected state, so the assertions pass
            // only if enabling the button flipped it.
            Button<RHUI_SetActiveCheckMarkSprite>(m => { m.itemType = type; check = m.gameObject.AddComponent<UISprite>(); check.enabled = equipped; });
            Button<RHUI_SetActiveCheckMarkSpriteDisable>(m => { m.itemType = type; checkedMark = m.gameObject.AddComponent<UISprite>(); checkedMark.enabled = !equipped; });
            // For HammersHigh the unchecked sprite goes off and the checked one comes on; for
            // Default the other way round.
            Assert.Equal(!equipped, check.enabled);
            Assert.Equal(equipped, checkedMark.enabled);
        }
        AssertNoException();
    }

    // A button replaying its own sound (no clip given) plays it, then sounds again on a click once it is over;
    // one with no sound plays nothing.
    [Fact]
    public void ButtonSoundPlayedWithoutAClipSoundsAgainAfterward()
    {
        Lobby();
        RHUI_ButtonSound sound = Add<RHUI_ButtonSound>();
        // The clip is given to the component and PlayClip is called without one, so it has to play
        // the component's own clip.
        sound.audioClip = Resources.Load<AudioClip>("mr");
        sound.PlayClip();
        EngineHost.Step();
        // NGUI plays UI sounds through a shared object of this name, which exists only after the
        // first sound.
        AudioSource played = GameObject.Find("NGUI Sound").GetComponent<AudioSource>();
        Assert.True(played.isPlaying);
        // Waits for the clip to end so the click below has to start it afresh and cannot be the
        // first playback still running.
        Assert.True(StepUntil(() => !played.isPlaying, 5));
        EngineHost.Step(2);

        EngineHost.Click(sound.gameObject);
        Assert.True(played.isPlaying);
        // Playing must not use up the component's clip; the same asset is still set after both
        // plays.
        Assert.Same(Resources.Load<AudioClip>("mr"), sound.audioClip);

        // A button with no sound of its own plays nothing, without an error.
        RHUI_ButtonSound silent = Add<RHUI_ButtonSound>();
        // audioClip is left null here.
        silent.PlayClip();
        EngineHost.Step(2);
        AssertNoException();
    }

    [Fact]
    public void NotEnoughCoinsAsksToOpenTheCoinShop()
    {
        Lobby();
        RHUI_CashShopManager shop = CashShop();
        // 100 coins is below the price of PerfectLife.
        main.inventoryHelper.EarnCoin(100);

        // AddItem returns false on refusal and opens the question popup on the next frame.
        Assert.False(main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.PerfectLife));
        EngineHost.Step();
        Assert.Equal(main.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.notEnough_coin), Message());
        Press("OK");

        // Answering OK opens the coin shop panel that CashShop left closed.
        Assert.True(shop.coinShop.activeSelf);
        Assert.Equal(100, main.inventoryHelper.coin);
        // A refused purchase takes no coins and gives no item.
        Assert.Equal(0, main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].count);
        Assert.Null(Shown());
        AssertNoException();
    }

    [Fact]
    public void A100thItemIsRefusedWithANotice()
    {
        Lobby();
        main.inventoryHelper.EarnCoin(5000);
        for (int i = 0; i < 100; i++)
        {
            // One hundred earns are made but the count stops at 99, the most a stack holds.
            main.inventoryHelper.EarnItem(ITEM_EFFECT_TYPE.FeverBoost);
        }
        Assert.Equal(99, main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.FeverBoost].count);

        // With enough coins, the refusal here comes from the full stack alone.
        Assert.False(main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.FeverBoost));
        EngineHost.Step();

        Assert.Equal(99, main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.FeverBoost].count);
        // The refused buy leaves all 5000 coins.
        Assert.Equal(5000, main.inventoryHelper.coin);
        Assert.Equal(main.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.ItemStackOver], Message());
        AssertNoException();
    }

    /// <summary>
    /// Only NextDouble is fixed; the weighted draw reads it, and the other Random methods keep
    /// their normal behaviour.
    /// </summary>
    class FixedDraw : System.Random
    {
        readonly double value;
        public FixedDraw(double value) { this.value = value; }
        public override double NextDouble() { return value; }
    }

    [Theory]
    [InlineData(0.10, GOODLUCK_ITEM_EFFECT_TYPE.PerfectLife)]
    [InlineData(0.40, GOODLUCK_ITEM_EFFECT_TYPE.FeverBoost)]
    [InlineData(0.70, GOODLUCK_ITEM_EFFECT_TYPE.HammersHigh)]
    [InlineData(0.77, GOODLUCK_ITEM_EFFECT_TYPE.EasyListening)]
    [InlineData(0.99, GOODLUCK_ITEM_EFFECT_TYPE.CoinPlus)]
    public void GoodLuckDrawsAnEffectByItsWeightAndIsEquipped(double draw, GOODLUCK_ITEM_EFFECT_TYPE drawn)
    {
        Lobby();
        main.inventoryHelper.EarnCoin(3000);
        // ProportionValue's static random is replaced so the draw is predictable; the old instance
        // is kept to be restored.
        FieldInfo random = typeof(ProportionValue).GetField("random", BindingFlags.NonPublic | BindingFlags.Static);
        object before = random.GetValue(null);
        random.SetValue(null, new FixedDraw(draw));
        try
        {
            // Both purchases succeed; 3000 less 600 means 2,400 spent, yet the count below is
            // still 1.
            Assert.True(main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.GoodLuck));
            Assert.True(main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.GoodLuck));
        }
        finally
        {
            // Restored in finally so a failed assertion cannot leave other tests with a fixed
            // draw.
            random.SetValue(null, before);
        }

        ItemInventoryInfo goodLuck = main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.GoodLuck];
        Assert.Equal(1, goodLuck.count);
        Assert.True(goodLuck.equiped);
        Assert.Equal(600, main.inventoryHelper.coin);
        // Each InlineData draw falls in the band of the effect it lists, e.g. 0.10 picks
        // PerfectLife and 0.99 picks CoinPlus.
        Assert.Equal(drawn, ((RH_GoodLuckItemElement)goodLuck.itemElement).CurrentGoodLuckEffectType);
    }

    [Fact]
    public void CoinPackBoughtWithLP()
    {
        Lobby();
        main.inventoryHelper.EarnLP(3);
        // A button for the first coin pack, clicked as a player would.
        GameObject pack = Button<RHUI_CoinBuyMessage>(b => b.itemType = LP_PURCHASE_ITEM_TYPE.CoinPack1);

        EngineHost.Click(pack);
        EngineHost.Step();
        Assert.Equal("Buy 1,000 coins for 1 LP?", Message());
        // The confirm button's label shows the LP price, here 1.
        Assert.Equal("1", Shown().transform.Find("OK/Label").GetComponent<UILabel>().text);
        Press("Buy");

        Assert.Equal(1000, main.inventoryHelper.coin);
        // 3 LP less the 1 LP price leaves 2; 1,000 coins are added to none.
        Assert.Equal(2, main.inventoryHelper.lp);
        Assert.Null(Shown());
        AssertNoException();
    }

    [Fact]
    public void NotEnoughLPClosesTheOfferAndOpensTheLPShop()
    {
        Lobby();
        RHUI_CashShopManager shop = CashShop();
        GameObject offerClose = new GameObject("OfferClose");
        RHUI_ClosePopup closer = offerClose.AddComponent<RHUI_ClosePopup>();
        // The offer window's close button is handed to the buy button, so refusing for lack of LP
        // can close the coin shop through it.
        GameObject pack = Button<RHUI_CoinBuyMessage>(b => { b.itemType = LP_PURCHASE_ITEM_TYPE.CoinPack2; b.baseWindowCloseBtn = offerClose; });
        closer.closePopup = new List<GameObject> { shop.coinShop };
        shop.coinShop.SetActive(true);

        EngineHost.Click(pack);
        // The offer opens on the next frame, and the shortage question opens one frame after
        // pressing Buy.
        EngineHost.Step();
        Press("Buy");
        EngineHost.Step();
        Assert.Equal(main.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.notEnough_LP), Message());
        // OK closes the coin shop through offerClose and opens the LP shop in its place.
        Press("OK");

        Assert.False(shop.coinShop.activeSelf);
        Assert.True(shop.lpShop.activeSelf);
        // No LP were earned, so no pack could be bought and no coins were added.
        Assert.Equal(0, main.inventoryHelper.coin);
        Assert.Null(Shown());
        AssertNoException();
    }

    [Fact]
    public void NextStageAndChannelUnlockedWithLP()
    {
        Lobby();
        main.inventoryHelper.EarnLP(6);
        GameObject stage = Button<RHUI_OpenStageUnlockPopupMessage>(b => b.stageNum = STAGE_STATE.Stage2);
        // No fields are set; this button acts on the next locked channel.
        GameObject channel = Button<RHUI_SetActiveLockChannelButtonCollider>(b => { });
        // The collider is on while a channel is still locked, so the button can be pressed.
        Assert.True(channel.GetComponent<BoxCollider>().enabled);

        EngineHost.Click(stage);
        EngineHost.Step();
        Assert.Equal("Open Ep.1 Stage 2 with LP?", Message());
        Press("Buy");
        // Opening stage 2 of episode 1 also makes stage 3 unlockable.
        Assert.Equal(Melmemex.Info.STAGE_LOCK_STATE.Unlocked, main.Info_State.GetStageLockState(1, 1, 2));
        Assert.Equal(Melmemex.Info.STAGE_LOCK_STATE.CouldBeUnlocked, main.Info_State.GetStageLockState(1, 1, 3));

        EngineHost.Click(channel);
        EngineHost.Step();
        // The channel offer shows the stars earned so far against the count a channel needs.
        Assert.Equal("Stars: 0/30\nOpen channel 2 with LP?", Message());
        Press("Buy");
        EngineHost.Step();
        // The channel opening adds a notice window, which must be closed with OK.
        Assert.Equal(main.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.channelOpened_2], Message());
        Press("OK");

        Assert.Equal(Melmemex.Info.STAGE_LOCK_STATE.Unlocked, main.Info_State.GetChannelLockStage(2));
        // The two unlocks used all 6 LP.
        Assert.Equal(0, main.inventoryHelper.lp);
        AssertNoException();
    }

    [Fact]
    public void CashPurchaseIsRefusedByTheUnpaidStoreAndGrantedWhenPaid()
    {
        Lobby();
        GameObject price = new GameObject("Price");
        price.AddComponent<UILabel>();
        // Each price label names its pack, and the text is filled in from the store's price
        // strings.
        price.AddComponent<RHUI_ShopLabelString>().itemType = CASH_PURCHASE_ITEM_TYPE.LpPack1;
        GameObject price4 = new GameObject("Price4");
        price4.AddComponent<UILabel>();
        price4.AddComponent<RHUI_ShopLabelString>().itemType = CASH_PURCHASE_ITEM_TYPE.LpPack4;
        GameObject pack = Button<RHUI_LPBuyMessage>(b => b.itemType = CASH_PURCHASE_ITEM_TYPE.LpPack1);
        // One frame lets the labels read the prices that Ready waited for.
        EngineHost.Step();
        // Each pack shows the price the store answers for it.
        Assert.Equal("$0.99", price.GetComponent<UILabel>().text);
        Assert.Equal("$9.99", price4.GetComponent<UILabel>().text);
        EngineHost.Click(Button<RHUI_LPBuyMessage>(b => b.itemType = CASH_PURCHASE_ITEM_TYPE.LpPack4));
        EngineHost.Step();
        // The question repeats the pack's LP and its store price; Cancel buys nothing.
        Assert.Equal("Buy 60 LP for $9.99?", Message());
        Press("Cancel");

        EngineHost.Click(pack);
        EngineHost.Step();
        Assert.Equal("Buy 5 LP for $0.99?", Message());
        Press("Buy");
        // After Buy, ten frames pass with no LP and no window: the purchase waits for the store's
        // answer.
        EngineHost.Step(10);
        Assert.Equal(0, main.inventoryHelper.lp);
        Assert.Null(Shown());

        // The SKU is the store id of LpPack1, whose grant is the 5 LP offered above.
        StorePaid("lp_pack_1");
        Assert.Equal(5, main.inventoryHelper.lp);
        Assert.Equal(main.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.LP_completed], Message());
        AssertNoException();
    }

    [Fact]
    public void PremiumPackGrantedOnceAndNotOfferedAgain()
    {
        Lobby();
        GameObject premium = Button<RHUI_LPBuyMessage>(b => b.itemType = CASH_PURCHASE_ITEM_TYPE.PremiumPack);
        EngineHost.Click(premium);
        EngineHost.Step();
        // The premium pack asks its guide question, not the usual LP-for-price one.
        Assert.Equal(main.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.premiumPack_guide), Message());
        Press("Buy");
        EngineHost.Step(10);

        StorePaid("premium_pack");
        // One payment sets the premium flag and grants LP, coins and channels 1 to 4 together.
        Assert.True(main.inventoryHelper.PremiumPack);
        Assert.Equal(5, main.inventoryHelper.lp);
        Assert.Equal(3000, main.inventoryHelper.coin);
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, main.dataManager.playerData.playerInformation.enableChannelList);
        // Three notices follow the payment, in this order, one after another.
        foreach (NOTICE_MESSAGE notice in new[] { NOTICE_MESSAGE.premiumPack_1, NOTICE_MESSAGE.premiumPack_2, NOTICE_MESSAGE.premiumPack_3 })
        {
            Assert.Equal(main.dataManager.stringHandler.noticeMessageDict[notice], Message());
            Press("OK");
        }
        Assert.Null(Shown());

        EngineHost.Click(premium);
        EngineHost.Step();
        // Once owned, clicking the pack opens no window at all.
        Assert.Null(Shown());
        AssertNoException();
    }

    // Three windows queued to show at once and one queued without a queue type, the first still open when the lobby
    // (with a medal waiting for it) comes.
    [Fact]
    public void QueuedPopupsShowOneAfterAnother()
    {
        Ready();
        List<string> closed = new List<string>();
        foreach (string text in new[] { "first", "second", "third" })
        {
            // Each callback records its window's text and result, so the list shows both the order
            // of closing and the button used.
            main.popupWindowMananger.Enqueue(new PopupWindowContentsInfo { message = text, callBackFunc = r => closed.Add(text + " " + r) }, PopupWindowQueueType.Immediatly);
        }
        // Queued without a queue type, this one must wait behind the three immediate ones.
        main.popupWindowMananger.Enqueue(new PopupWindowContentsInfo { message = "fourth", callBackFunc = r => closed.Add("fourth " + r) });
        // The medal is held until the lobby comes, and its reward window takes no callback.
        main.popupWindowMananger.Enqueue(new PopupWindowContentsInfo { message = "medal", type = PopupWindowType.RewardMessage }, PopupWindowQueueType.OnLobby);
        Lobby();

        foreach (string text in new[] { "first", "second", "third", "fourth", "medal" })
        {
            // Each window must appear within one step of the last one closing.
            Assert.True(StepUntil(() => Shown() != null, 1));
            // Thirty frames of reading before each press.
            EngineHost.Step(30);
            Assert.Equal(text, Message());
            // Only the second window is cancelled, which checks that each callback gets its own
            // window's result.
            Press(text == "second" ? "Cancel" : "OK");
        }

        Assert.Null(Shown());
        // The medal window has no callback, so it adds no entry.
        Assert.Equal(new List<string> { "first Ok", "second Cancel", "third Ok", "fourth Ok" }, closed);
        // After the queue drains, the manager is ready to take new popups.
        Assert.True(main.popupWindowMananger.IsEnableToProcessPopup);
    }

    // A medal reward waits for the lobby; the lobby's notices follow it. A quick player closes each window at once,
    // while the notices are still being queued; a slow one reads each first.
    [Theory]
    [InlineData(0, new[] { NOTICE_MESSAGE.allAchievementClear, NOTICE_MESSAGE.channelOpened_3, NOTICE_MESSAGE.channelOpened_2 },
        new[] { "medal", "Channel 2 is now open.", "Channel 3 is now open.", "You earned all 180 stars!", "You got 5 LP." })]
    [InlineData(30, new[] { NOTICE_MESSAGE.allAchievementClear }, new[] { "medal", "You earned all 180 stars!", "You got 5 LP." })]
    public void LobbyRewardsAndNoticesShowOneAfterAnother(int readingFrames, NOTICE_MESSAGE[] notices, string[] expected)
    {
        Ready();
        main.popupWindowMananger.Enqueue(new PopupWindowContentsInfo { message = "medal", type = PopupWindowType.RewardMessage }, PopupWindowQueueType.OnLobby);
        Lobby(notices);
        // Kept so the pending and noticed lists can be checked after the windows close.
        PlayerInfo info = main.dataManager.playerData.playerInformation;

        List<string> shown = new List<string>();
        // The loop may catch one window more than expected, so an extra popup makes the comparison
        // fail instead of going unseen.
        while (shown.Count <= expected.Length && StepUntil(() => Shown() != null, 1))
        {
            // Zero frames closes each window as soon as it shows, while later notices are still
            // being queued.
            EngineHost.Step(readingFrames);
            shown.Add(Message());
            // Every window, reward or notice, is closed with OK.
            Press("OK");
        }

        Assert.Equal(expected, shown);
        // All pending notices were shown and taken off the list.
        Assert.Empty(info.shouldNotice_Notice);
        Array.Sort(notices);
        // The noticed list is compared with the sorted notices, so it holds them in enum order,
        // not the order they were added.
        Assert.Equal(notices, info.noticeMessageNoticed);
        AssertNoException();
    }

    // The older notice window: each pending notice in turn through its close button; tapping outside closes it.
    [Fact]
    public void MessagePopupShowsEachPendingNoticeInTurn()
    {
        Ready();
        PlayerInfo info = main.dataManager.playerData.playerInformation;
        // Two notices pending before the popup exists, to be shown in this order.
        info.shouldNotice_Notice.AddRange(new[] { NOTICE_MESSAGE.rankingModeOpened, NOTICE_MESSAGE.channelOpened_2 });
        RHUI_MessagePopup popup = Add<RHUI_MessagePopup>();
        popup.msgLabel = new GameObject("Label").AddComponent<UILabel>();
        popup.windowObj = new GameObject("Window");
        popup.windowObj.AddComponent<Animation>();
        popup.backgroundObj = new GameObject("Background");
        popup.backButtonObj = new GameObject("Back");
        popup.backButtonTempObj = new GameObject("BackTemp");
        // The back button closes both the window and the background in one press.
        popup.backButtonObj.AddComponent<RHUI_CloseNoticePopup>().closePopup = new List<GameObject> { popup.windowObj, popup.backgroundObj };
        GameObject close = new GameObject("Close");
        close.transform.parent = popup.windowObj.transform;
        UIButtonMessage closeMessage = close.AddComponent<UIButtonMessage>();
        closeMessage.target = popup.gameObject;
        // The close button sends InactivePopup to the popup, which moves on to the next pending
        // notice.
        closeMessage.functionName = "InactivePopup";
        foreach (GameObject part in new[] { popup.windowObj, popup.backgroundObj, popup.backButtonObj, popup.backButtonTempObj })
        {
            // All parts start inactive so ActivePopup has to turn on those it needs.
            part.SetActive(false);
        }

        // SendMessage calls ActivePopup by name, as a button message would.
        popup.SendMessage("ActivePopup");
        EngineHost.Step();
        Assert.Equal("Ranking mode is now open.", popup.msgLabel.text);
        Assert.True(popup.backButtonObj.activeSelf);
        EngineHost.Click(close);
        // The second notice shows right after the click without a frame step, and the window stays
        // open.
        Assert.Equal("Channel 2 is now open.", popup.msgLabel.text);
        Assert.True(popup.windowObj.activeSelf);
        EngineHost.Step();
        // Tapping outside through the back button closes the window now that no notice is left.
        EngineHost.Click(popup.backButtonObj);

        Assert.False(popup.windowObj.activeSelf);
        Assert.Empty(info.shouldNotice_Notice);
        // Both notices are marked noticed, in the order they were shown.
        Assert.Equal(new List<NOTICE_MESSAGE> { NOTICE_MESSAGE.rankingModeOpened, NOTICE_MESSAGE.channelOpened_2 }, info.noticeMessageNoticed);
        AssertNoException();
    }

    // The plain popup shows the content it is opened with; a button answers only the open it closes.
    [Fact]
    public void PlainPopupShowsItsContentAndAnswersEachOpenOnce()
    {
        GameObject window = new GameObject("Popup");
        // Inactive while built, so OpenPopup is what first shows the window.
        window.SetActive(false);
        RH_TEMP_Popup popup = window.AddComponent<RH_TEMP_Popup>();
        popup.systemNoticeObj = new GameObject("SystemNotice");
        popup.purchaseWithLP = new GameObject("PurchaseWithLP");
        // An empty list, so OpenPopup finds nothing more to switch on.
        popup.tureObjs = new List<GameObject>();
        GameObject ok = Button<UIButtonMessage>(b => { b.target = window; b.functionName = "OnOk"; });
        // "OnCancle" is the method name as the popup spells it; the answer it gives is spelled the
        // same way.
        GameObject cancel = Button<UIButtonMessage>(b => { b.target = window; b.functionName = "OnCancle"; });
        foreach (GameObject part in new[] { popup.systemNoticeObj, popup.purchaseWithLP, ok, cancel })
        {
            part.transform.parent = window.transform;
        }
        List<string> answers = new List<string>();

        // SystemNotice content turns on its own object and leaves the LP purchase object off.
        popup.OpenPopup(PopupContentType.SystemNotice, "notice", r => answers.Add("notice " + r));
        Assert.True(popup.systemNoticeObj.activeInHierarchy);
        Assert.False(popup.purchaseWithLP.activeSelf);
        EngineHost.Click(ok);
        // OK closes the whole window, not only its content.
        Assert.False(window.activeSelf);
        // Reopening with other content switches the shown object and replaces the callback.
        popup.OpenPopup(PopupContentType.PurchaseWithLP, "buy", r => answers.Add("buy " + r));
        Assert.True(popup.purchaseWithLP.activeInHierarchy);
        Assert.False(popup.systemNoticeObj.activeSelf);
        EngineHost.Click(cancel);

        Assert.False(window.activeSelf);
        // Each callback runs once with the button that closed its own open; the first one is not
        // called again by the Cancel.
        Assert.Equal(new List<string> { "notice Ok", "buy Cancle" }, answers);
        AssertNoException();
    }

    // The registry makes its own popups, or takes those the scene already holds (tagged Popup).
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OlderPopupRegistryOpensAndClosesTheUnlockPopups(bool sceneHoldsPopups)
    {
        // Made before the lobby so the registry can find it in the scene instead of making its
        // own.
        GameObject scenePopups = sceneHoldsPopups ? (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefebs/Popup/UI_Popup(New)", typeof(GameObject))) : null;
        Lobby();
        // Without a scene copy, the registry's own instance sits under the popup manager with
        // Unity's "(Clone)" suffix.
        Transform popups = sceneHoldsPopups ? scenePopups.transform : main.popupManager.transform.Find("UI_Popup(New)(Clone)");
        RHUI_StageManager stages = Add<RHUI_StageManager>();
        RHUI_ChannelManager channels = Add<RHUI_ChannelManager>();

        // The stage unlock popup is opened directly, without a button.
        stages.OpenStageUnlockPopup();
        GameObject stageOpen = popups.Find("StageOpen").gameObject;
        Assert.True(stageOpen.activeSelf);
        // Opening a popup through the registry marks the exit-popup state as open.
        Assert.Equal(RHUI_ExitPopupManager.PopupState.OPEN, RHUI_ExitPopupManager.state);
        EngineHost.Click(stageOpen.transform.Find("Close").gameObject);
        Assert.False(stageOpen.activeSelf);

        channels.OpenLockNoticePopup();
        GameObject channelOpen = popups.Find("ChannelOpen").gameObject;
        Assert.True(channelOpen.activeSelf);
        EngineHost.Click(channelOpen.transform.Find("Close").gameObject);
        Assert.False(channelOpen.activeSelf);
        // After both popups have closed, the exit-popup state is back to closed.
        Assert.Equal(RHUI_ExitPopupManager.PopupState.CLOSE, RHUI_ExitPopupManager.state);
        AssertNoException();
    }
}
