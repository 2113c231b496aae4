// Job 19: what a player earns is kept on the device when the game closes, and synced with the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using JsonFx.Json;
using Melmemex.Item;
using Melmemex.Maincore.Helpers;
using Melmemex.Purchase;
using RHUtil.Data;
using RHUtil.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    static RHSMainManager Main
    {
        get { return RHSMainManager.Instance; }
    }

    static PlayerInfo Progress
    {
        get { return Main.dataManager.playerData.playerInformation; }
    }

    // The game's process ended and starts again: its static state goes too, not only the engine's.
    static void RestartProcess()
    {
        Restart();
        typeof(RHUI_UIData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        RHUI_MasterVolume.volume = 1f;
    }

    // Boots to the lobby; the boot's own log is the boot's tests' concern.
    static void Boot()
    {
        Assert.True(Scenes.Boot(60 * 60));
        EngineHost.Log.Clear();
    }

    void NewServer()
    {
        server.Dispose();
        StartServer();
    }

    Dictionary<string, string> ServerPart(string part)
    {
        return JsonReader.Deserialize<Dictionary<string, string>>(server.Saves[SystemInfo.deviceUniqueIdentifier][part]);
    }

    [Fact]
    public void ProgressIsThereAfterTheGameClosesAndStartsAgain()
    {
        StartServer();
        Boot();
        GameObject saver = new GameObject("DataSaver");
        saver.tag = "DataSaver";
        saver.AddComponent<RHDataSaver>();

        // Stage 1-1-5 cleared (2 LP), one LP spent on a coin pack, 700 of its coins spent on an item.
        Main.dataManager.StageCleared(RHData.GetID(1, 1, 5), new bool[] { true, false, false });
        Main.GoResult();
        EngineHost.Step();
        Main.purchaseHelper.Purchase(LP_PURCHASE_ITEM_TYPE.CoinPack1);
        Assert.True(Main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.PerfectLife));
        // The master volume slider moved, the story channel and episode picked in the lobby.
        GameObject master = new GameObject("MasterVolume");
        UISlider slider = master.AddComponent<UISlider>();
        slider.eventReceiver = master;
        master.AddComponent<RHUI_MasterVolume>();
        EngineHost.Step();
        slider.sliderValue = 0.25f;
        RHUI_UIData.Instance.SaveStoryMode(USER_SELCTED_CHARCTER.Wayne, EPISODE_STATE.Episode2);
        RHUI_UIData.Instance.SaveToFile();
        EngineHost.ApplicationQuit();
        AssertNoException();

        RestartProcess();
        NewServer();
        // The player switches away once while the game starts again, before the first loading has read the device's data.
        EngineHost.SceneLoaded += scene => { if (scene == "FirstLoading") EngineHost.ApplicationPause(true); };
        Boot();

        Assert.Contains(RHData.GetID(1, 1, 5), Progress.clearedStageList);
        Assert.Contains(RHData.GetID(1, 2, 1), Progress.enableStageList);
        Assert.Equal(0.25f, Main.GetVolumeInfo().master);
        Assert.Equal(300, Main.inventoryHelper.coin);
        Assert.Equal(1, Main.inventoryHelper.lp);
        Assert.Equal(1, Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].count);
        Assert.Equal(USER_SELCTED_CHARCTER.Wayne, RHUI_UIData.Instance.channel);
        Assert.Equal(EPISODE_STATE.Episode2, RHUI_UIData.Instance.ep);
        // The new server had nothing: the first loading sent it what the device kept.
        Assert.Equal("300", ServerPart("inventory")["coin"]);
    }

    [Fact]
    public void ProgressSentToTheServerComesBackOnAFreshDevice()
    {
        StartServer();
        Boot();
        Main.dataManager.StageCleared(RHData.GetID(1, 1, 1), new bool[] { true, true, false });
        Main.GoResult();
        Assert.True(StepUntil(() => EngineHost.Log.Contains("OKSaveAll")));
        AssertNoException();

        Environment.SetEnvironmentVariable("RH_PERSISTENT_DATA_PATH", Path.Combine(dataPath, "fresh"));
        RestartProcess();
        Boot();

        Assert.Contains(RHData.GetID(1, 1, 1), Progress.clearedStageList);
        Assert.Equal(2, Progress.earnedAchievementList.Count);
        Assert.Equal(2, Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].count);
    }

    [Fact]
    public void WhatChangedSinceTheLastResultIsThereAfterPauseAndQuit()
    {
        StartServer();
        Boot();
        // The first loading left the server a full copy; then the debug tool unlocks all, coins are earned, two items bought and equipped.
        new GameObject("Debug").AddComponent<RHUtil_Debug>().SendMessage("OnUnlockAllContentsMessage");
        EngineHost.Step();
        Main.inventoryHelper.EarnCoin(3000);
        Assert.True(Main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.PerfectLife));
        Assert.True(Main.inventoryHelper.AddItem(ITEM_EFFECT_TYPE.HammersHigh));
        Main.inventoryHelper.EquipItem(ITEM_EFFECT_TYPE.PerfectLife, true);
        Main.inventoryHelper.EquipItem(ITEM_EFFECT_TYPE.HammersHigh, true);
        int coin = Main.inventoryHelper.coin;
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationQuit();
        EngineHost.Step();
        AssertNoException();

        RestartProcess();
        Boot();

        Assert.Equal(coin, Main.inventoryHelper.coin);
        Assert.Equal(1, Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].count);
        Assert.True(Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.PerfectLife].equiped);
        Assert.True(Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.HammersHigh].equiped);
        Assert.Equal(PrineTro.SaveDataUtil.GetAllStageIDList(), Progress.enableStageList);
    }

    [Fact]
    public void ANewPlayerStartsFromTheDefaults()
    {
        StartServer();
        Boot();

        Assert.Equal(new List<StageID> { RHData.GetID(1, 1, 1) }, Progress.enableStageList);
        Assert.Equal(0.75f, Main.GetVolumeInfo().sfx);
        Assert.Equal(0, Main.inventoryHelper.coin);
        Assert.Equal(USER_SELCTED_CHARCTER.Ann, RHUI_UIData.Instance.channel);
        Assert.Equal(EPISODE_STATE.Episode1, RHUI_UIData.Instance.ep);
    }

    [Fact]
    public void APartialSaveOnTheServerGivesWayToTheDevicesData()
    {
        StartServer();
        Boot();
        NewServer();
        // The options popup on closing sends the game state alone.
        Main.saveLoadHelper.Save(SaveType.SaveGameState);
        Assert.True(StepUntil(() => EngineHost.Log.Contains("OKSaveGameState")));
        Main.dataManager.StageCleared(RHData.GetID(1, 1, 1), new bool[3]);
        // The player quits offline: the device keeps everything, the server the partial save.
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", null);
        EngineHost.ApplicationQuit();
        EngineHost.Step();
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", server.Address);

        RestartProcess();
        Boot();

        Assert.Contains(RHData.GetID(1, 1, 1), Progress.clearedStageList);
        Assert.Equal("2", ServerPart("inventory")["PerfectLife"]);
        Assert.Contains(RHData.GetID(1, 1, 1), RHDataIO.LoadFromSerializedString<PlayerInfo>(ServerPart("gameState")["gameStatement"]).clearedStageList);
    }

    [Fact]
    public void AnOlderInventorySaveWithoutLpPremiumPackOrANewerItemLoads()
    {
        // A saved inventory holding item counts and coins but no "lp" or "PremiumPack" key, nor the good-luck item's.
        Dictionary<string, string> older = new Dictionary<string, string> { { "coin", "1500" } };
        foreach (ITEM_EFFECT_TYPE type in Enum.GetValues(typeof(ITEM_EFFECT_TYPE)))
        {
            if (type == ITEM_EFFECT_TYPE.GoodLuck)
            {
                continue;
            }
            older[type.ToString()] = type == ITEM_EFFECT_TYPE.FeverBoost ? "3" : "0";
            older[type + "Equip"] = "False";
        }
        RHDataIO.SaveData(older, RH_UserInfo.UserID + "_ItemEvenetory_Temp_");
        StartServer();
        Boot();

        Assert.Equal(1500, Main.inventoryHelper.coin);
        Assert.Equal(3, Main.inventoryHelper.itemInventoryDict[ITEM_EFFECT_TYPE.FeverBoost].count);
        Assert.Equal(0, Main.inventoryHelper.lp);
        Assert.False(Main.inventoryHelper.PremiumPack);
    }
}
