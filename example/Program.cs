// The start: does what the engine does from the scene files (which are not here) and no more. It starts the
// server stand-in, creates each scene's entry object when the game loads that scene, taps where a player would
// tap to go on (OK to the first start's download), and prints the log until the lobby has loaded.
using System;
using System.IO;
using Melmemex.UI;
using UnityEngine;

public static class Scenes
{
    // The title's start button, tapped once the title enables its collider.
    public static GameObject titleButton;
    static BoxCollider titleCollider;

    public static void Create(string scene)
    {
        switch (scene)
        {
            case "CI_Logo":
                GameObject logo = new GameObject("RH_CILOGO");
                logo.SetActive(false);
                RH_CILOGO ci = logo.AddComponent<RH_CILOGO>();
                ci.vinylLogoObject = new GameObject("vinylLogo");
                ci.koreaMarketLogoObject = new GameObject("koreaMarketLogo");
                ci.googleLogoObject = new GameObject("googleLogo");
                ci.googleLogoObject.AddComponent<Animation>();
                ci.fadeInAni = Resources.Load<AnimationClip>("fadeIn");
                ci.fadeOutAni = Resources.Load<AnimationClip>("fadeOut");
                logo.SetActive(true);
                break;
            case "intro":
                new GameObject("RHIntro_Temp").AddComponent<RHIntro_Temp>();
                break;
            case "Title_MelmeMexStation":
                GameObject title = new GameObject("TitleStation");
                title.SetActive(false);
                RH_TitleMelmeMexStation station = title.AddComponent<RH_TitleMelmeMexStation>();
                AnimationClip loop = Resources.Load<AnimationClip>("title_loop");
                loop.wrapMode = WrapMode.Loop;
                station.anim = title.AddComponent<Animation>();
                station.anim.clip = loop;
                station.animator = title.AddComponent<Animator>();
                station.outroObj = new GameObject("outro");
                station.outroObj.SetActive(false);
                titleButton = new GameObject("StartButton");
                station.startBtnCollider = titleCollider = titleButton.AddComponent<BoxCollider>();
                station.startBtnCollider.enabled = false;
                station.buttonSound = titleButton.AddComponent<UIButtonSound>();
                UIButtonMessage message = titleButton.AddComponent<UIButtonMessage>();
                message.target = title;
                message.functionName = "StartGame";
                title.SetActive(true);
                break;
            case "FirstLoading":
                new GameObject("FirstLoading").AddComponent<RH_CP_FIrstLoading>();
                break;
            case "Downloading":
                GameObject downloading = new GameObject("Downloading");
                downloading.SetActive(false);
                RH_CP_DownloadScene download = downloading.AddComponent<RH_CP_DownloadScene>();
                download.percentLabel = new GameObject("Percent").AddComponent<UILabel>();
                download.slider = new GameObject("Slider").AddComponent<UISlider>();
                downloading.SetActive(true);
                break;
            case "Lobby_Renewal":
                // The lobby's driver with its mode panels (indexed by UI_SCENE_STATE), result screens
                // (story, practice, ranking) and service buttons, all hidden until the driver shows one.
                GameObject lobby = new GameObject("UIManager");
                lobby.SetActive(false);
                RHUI_UIManager ui = lobby.AddComponent<RHUI_UIManager>();
                ui.sceneHandler = lobby.AddComponent<RHUI_UISceneHandler>();
                ui.sceneHandler.gameModeList = new System.Collections.Generic.List<GameObject>();
                ui.resultHandler = lobby.AddComponent<RHUI_ResultHandler>();
                ui.resultHandler.resultScreenList = new System.Collections.Generic.List<GameObject>();
                ui.systemServiceButtons = lobby.AddComponent<RHUI_SystemServicesButtons>();
                string[] parts = { "Episode", "TrackPlay", "RandomPlay", "ModeSelect",
                    "StoryResult", "TrackPlayResult", "RandomPlayResult", "SystemServicesButtons" };
                foreach (string part in parts)
                {
                    GameObject child = new GameObject(part);
                    child.SetActive(false);
                    child.transform.parent = lobby.transform;
                    if (ui.sceneHandler.gameModeList.Count < 4)
                    {
                        ui.sceneHandler.gameModeList.Add(child);
                    }
                    else if (ui.resultHandler.resultScreenList.Count < 3)
                    {
                        ui.resultHandler.resultScreenList.Add(child);
                    }
                    else
                    {
                        ui.systemServiceButtons.systemServicesButtons = child;
                    }
                }
                lobby.SetActive(true);
                // The lobby scene's state reporter: the main state becomes LOBBY.
                new GameObject("ChangeMainState").AddComponent<Melmemex.Components.RH_CP_ChangeMainState>();
                break;
        }
    }

    // Runs the boot from the logo screen until the lobby has loaded; false if it stalls.
    public static bool Boot(int maxFrames)
    {
        EngineHost.SceneLoaded += Create;
        Create("CI_Logo");
        return EngineHost.StepUntil(() =>
        {
            if (titleCollider != null && titleCollider.enabled)
            {
                EngineHost.Click(titleButton);
            }
            // The first loading asks to download the bundles the app does not ship: OK.
            RH_CP_PopupWindow question = UnityEngine.Object.FindObjectOfType<RH_CP_PopupWindow>();
            if (question != null && EngineHost.LoadedLevelName == "FirstLoading")
            {
                EngineHost.Click(question.transform.Find("OK").gameObject);
            }
            return EngineHost.LoadedLevelName == "Lobby_Renewal";
        }, maxFrames);
    }
}

public static class Program
{
    public static int Main()
    {
        // The server holds every bundle the app names, from the bundles' sources in Resources/.
        using (GameServer.Server server = new GameServer.Server(Path.Combine(Application.dataPath, "Resources", "AssetBundleBuild", "BuildSources")))
        {
            server.Start();
            Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", server.Address);
            bool reached = Scenes.Boot(60 * 120);
            Console.WriteLine(reached ? "The lobby has loaded." : "The boot did not reach the lobby.");
            return reached ? 0 : 1;
        }
    }
}
