// Job 1: the boot, logo → intro → title → first loading → lobby, with the server stand-in answering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootUploadsTheLocalDataWhenTheServerHasNone()
    {
        StartServer();
        List<MAIN_STATE> states = new List<MAIN_STATE>();
        RHSMainManager.Instance.onMainStateChanged += states.Add;

        Assert.True(Scenes.Boot(60 * 60));

        Assert.Equal("Lobby_Renewal", EngineHost.LoadedLevelName);
        Assert.Contains(MAIN_STATE.TITLE, states);
        // The first start downloaded the bundles the app does not ship.
        Assert.Contains("Loaded level Downloading", EngineHost.Log);
        Assert.True(File.Exists(Path.Combine(dataPath, "Player_lita")));
        EngineHost.Step(1);
        Assert.Equal(MAIN_STATE.LOBBY, states[states.Count - 1]);
        Assert.True(RHSMainManager.Instance.saveLoadHelper.netSaveChecked);
        Dictionary<string, string> upload = server.Saves[SystemInfo.deviceUniqueIdentifier];
        Assert.Equal(RHSMainManager.Instance.inventoryHelper.GetPostMsg()["coin"], JsonReader.Deserialize<Dictionary<string, string>>(upload["inventory"])["coin"]);
        AssertNoException();
    }

    [Fact]
    public void BootFetchesTheServersDataOnAFreshDevice()
    {
        StartServer();
        Assert.True(Scenes.Boot(60 * 60));
        Dictionary<string, string> inventory = RHSMainManager.Instance.inventoryHelper.GetPostMsg();
        inventory["coin"] = "4321";
        Post("{\"userID\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Behaviour\":\"SaveInventoryData\",\"inventory\":" + JsonWriter.Serialize(JsonWriter.Serialize(inventory)) + "}");

        Environment.SetEnvironmentVariable("RH_PERSISTENT_DATA_PATH", Path.Combine(dataPath, "fresh"));
        Restart();
        Assert.True(Scenes.Boot(60 * 60));

        Assert.Equal("4321", RHSMainManager.Instance.inventoryHelper.GetPostMsg()["coin"]);
    }

    // The server is down at the first start's ping and back before OK is pressed on the offline popup.
    [Fact]
    public void FirstStartDownloadsTheBundlesOnceTheServerIsBack()
    {
        StartServer();
        server.Stop();
        GameObject watcher = new GameObject("ServerBack");
        UnityEngine.Object.DontDestroyOnLoad(watcher);
        watcher.AddComponent<OnFirstPopup>().action = () => server.Start(int.Parse(server.Address.Split(':')[1]));

        Assert.True(Scenes.Boot(60 * 60));

        Assert.Null(watcher.GetComponent<OnFirstPopup>().action);
        foreach (string bundle in Downloaded)
        {
            Assert.True(File.Exists(Path.Combine(dataPath, bundle)), bundle);
        }
        AssertNoException();
    }

    // Late: the popup opens in a coroutine after Update, and the boot presses its OK once the frame ends.
    class OnFirstPopup : MonoBehaviour
    {
        public Action action;

        void LateUpdate()
        {
            if (action != null && FindObjectOfType<RH_CP_PopupWindow>() != null)
            {
                action();
                action = null;
            }
        }
    }

    // The server wants a newer client: the first loading stops at the update popup, whose OK opens the store.
    [Fact]
    public void BootStopsAtTheUpdatePopupWhenTheServerWantsANewerClient()
    {
        StartServer();
        server.ClientVersion = "1.2";

        Assert.False(Scenes.Boot(60 * 60));

        Assert.Equal("FirstLoading", EngineHost.LoadedLevelName);
        Assert.Contains(EngineHost.Log, l => l.StartsWith("Application.OpenURL"));
    }

    // On a later start the server answers the ping, then fails the login, the bundle versions and the saved data:
    // the start goes on to the lobby with the device's own data, and asks for no update.
    [Fact]
    public void BootGoesOnWhenTheServerFailsEveryRequestButThePing()
    {
        StartServer();
        Assert.True(Scenes.Boot(60 * 60));
        server.Stop();
        Restart();

        using (Answering(server.Address, path => path == "/ping" ? "pingOK" : null))
        {
            Assert.True(Scenes.Boot(60 * 60));
        }

        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception") || l.StartsWith("Application.OpenURL"));
    }

    [Fact]
    public void EscapeOnTheTitleAsksAndOkQuits()
    {
        EngineHost.SceneLoaded += Scenes.Create;
        Scenes.Create("CI_Logo");
        Assert.True(StepUntil(() => RHSMainManager.Instance.mainState == MAIN_STATE.TITLE));

        EngineHost.PressKey(KeyCode.Escape);
        RH_CP_PopupWindow window = null;
        Assert.True(StepUntil(() => (window = UnityEngine.Object.FindObjectOfType<RH_CP_PopupWindow>()) != null));
        EngineHost.Click(window.transform.Find("OK").gameObject);

        Assert.Contains("Application.Quit", EngineHost.Log);
    }

    void Post(string json)
    {
        using (HttpClient client = new HttpClient())
        {
            client.PostAsync("http://" + server.Address + "/", new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
        }
    }
}
