/*
 * Runs the first loading scene as one coroutine. Once the asset bundle helper is ready, it checks
 * connectivity, posts the user ID to compare the client version, fetches the asset bundle version
 * table, may ask the user to download data, loads local saves, syncs save data with the server,
 * and finally loads Lobby_Renewal. A version mismatch stops the sequence at a popup that opens the
 * store page or quits. Server save data either overwrites the local inventory and player state or,
 * when absent, is replaced by an upload of the local save. networkEnable and versionDifferent
 * carry results from the check coroutines back to Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Melmemex.Maincore.Helpers;

namespace Melmemex.UI
{
    public class RH_CP_FIrstLoading : MonoBehaviour
    {
        RHSMainManager mainMgr;
        RHStringHandler stringHandler;
        RH_AssetBundleHelper assetHelper;

        string dataDownloadURL = string.Empty;
        bool networkEnable;
        bool versionDifferent;

        IEnumerator Start()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }

            // Polls once per frame until the helper reports it is initialized.
            while (RHSMainManager.Instance.assetBundleHelper.isInitialized == false)
            {
                yield return null;
            }

            if (stringHandler == null)
            {
                stringHandler = mainMgr.dataManager.stringHandler;
            }

            if (assetHelper == null)
            {
                assetHelper = mainMgr.assetBundleHelper;
            }

            if (assetHelper.isInitialized == false)
            {
                yield return null;
            }

            // 네트워크 체크 및 로그인 정보 받아오기
            yield return StartCoroutine(CheckNetwork());
            // Stored on the manager before any post is made; the requests below run whatever this
            // value is.
            mainMgr.Info_System.IsNetworkEnable = networkEnable;
            yield return StartCoroutine(LoginAndVersionCheck());
            // A different version ends startup here, leaving the version popup's callback to open
            // the store page or quit.
            if (versionDifferent)
            {
                yield break;
            }
            yield return StartCoroutine(GetAssetBundleVersionJsonFromServer());

            // When the helper still needs an update, DataCheck shows a must-download popup and
            // waits; OK loads the Downloading scene and any other answer quits.
            if (assetHelper.isNeedToUpdate == true)
            {
                yield return StartCoroutine(DataCheck());
            }

            // Local saves are loaded before the server fetch, so if the server holds no save,
            // UpdateServerSaveData uploads these local values.
            yield return mainMgr.saveLoadHelper.LoadAll(null);
            yield return StartCoroutine(RetreiveDataFromServer());

            // Set even when a server request failed, since RetreiveDataFromServer simply returns
            // on a network error.
            mainMgr.saveLoadHelper.netSaveChecked = true;
            Application.LoadLevel("Lobby_Renewal");
        }

        /// <summary>
        /// Posts a "get" request with a fixed client version and stores the deserialized
        /// string-keyed AssetBundleVersionInfo table on the asset helper; a network error leaves
        /// the helper's table unchanged.
        /// </summary>
        IEnumerator GetAssetBundleVersionJsonFromServer()
        {
            Dictionary<string, string> postDict = new Dictionary<string, string>();
            postDict.Add("behaviour", "get");
            postDict.Add("clientVersion", "1.1");

            string url = @"http://2.rh-station.example/assetVersion";

            WWW www = mainMgr.networkHelper.Post(url, postDict);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }

            Dictionary<string, AssetBundleVersionInfo> assetVersionInfoDict = JsonReader.Deserialize<Dictionary<string, AssetBundleVersionInfo>>(www.text);
            Debug.Log(www.text);
            Debug.Log(assetVersionInfoDict.Count);
            assetHelper.versionInfoDict = assetVersionInfoDict;
        }

        // 서버로부터 save Data 가져옴
        IEnumerator RetreiveDataFromServer()
        {
            Dictionary<string, string> postStr = new Dictionary<string, string>
            {
                { "Behaviour", "RetreiveData" }
            };

            string url = "http://2.rh-station.example";
            WWW www = mainMgr.networkHelper.Post(url, postStr);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }

            // The reply is a JSON object whose inventory and gameState values are themselves JSON
            // strings, which are deserialized a second time below.
            Dictionary<string, string> dataDict = JsonReader.Deserialize<Dictionary<string, string>>(www.text);

            // A null inventory or gameState means the server has no usable save, so the local save
            // is uploaded instead of being applied.
            if (dataDict["inventory"] == null || dataDict["gameState"] == null)
            {
                yield return StartCoroutine(UpdateServerSaveData());
            }
            else
            {
                mainMgr.inventoryHelper.SetValue(JsonReader.Deserialize<Dictionary<string, string>>(dataDict["inventory"]));
                mainMgr.dataManager.playerData.SetValue(JsonReader.Deserialize<Dictionary<string, string>>(dataDict["gameState"]));
            }

        }

        // 서버에 세이브 업데이트함.
        IEnumerator UpdateServerSaveData()
        {
            // Each part is serialized to a JSON string and sent as a form field alongside the
            // SaveData behaviour; the reply is only logged.
            Dictionary<string, string> dataDict = new Dictionary<string, string>();
            dataDict["Behaviour"] = "SaveData";
            dataDict["inventory"] = JsonWriter.Serialize(mainMgr.inventoryHelper.GetPostMsg());
            dataDict["gameState"] = JsonWriter.Serialize(mainMgr.dataManager.playerData.GetPostMsg());

            string url = "http://2.rh-station.example";
            WWW www = mainMgr.networkHelper.Post(url, dataDict);
            yield return www;

            Debug.Log(www.text);
        }

        IEnumerator DataCheck()
        {
            // popupResult starts at Default and the popup callback overwrites it; the loop below
            // waits for that change.
            PopupWindowResult popupResult = PopupWindowResult.Default;
            PopupWindowContentsInfo info = new PopupWindowContentsInfo()
            {
                message = stringHandler.questionMessageDict[QUESTION_MESSAGE_TYPE.dataDown_must],
                callBackFunc = (Melmemex.UI.PopupWindowResult result) =>
                {
                    popupResult = result;
                }
            };

            mainMgr.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);

            while (popupResult == PopupWindowResult.Default)
            {
                yield return null;
            }

            switch (popupResult)
            {
                case PopupWindowResult.Ok:
                    Application.LoadLevel("Downloading");
                    break;
                default:
                    Application.Quit();
                    break;
            }
        }

        /// <summary>
        /// Posts the user ID with a client version field; a request error returns without setting
        /// versionDifferent, so startup continues.
        /// </summary>
        IEnumerator LoginAndVersionCheck()
        {
            Dictionary<string, string> systemInfo = new Dictionary<string, string>
            {
                { "userID", mainMgr.Info_System.UserID },
                { "clientVersion", "1.0"}
            };

            string url = "http://2.rh-station.example/userData";
            WWW www = mainMgr.networkHelper.Post(url, systemInfo);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }

            // 버전 다름
            if (www.text != "1.1")
            {
                versionDifferent = true;
                DrawVersionDiffrentWindow();
                yield break;
            }
        }

        /// <summary>
        /// Waits for the connectivity callback to replace Default; only ServerDead disables
        /// networking, and every other result counts as online.
        /// </summary>
        IEnumerator CheckNetwork()
        {
            RHDebug("Internet Check...");
            NETWORK_RESULT netResult = NETWORK_RESULT.Default;
            yield return RHSMainManager.Instance.networkHelper.GetconnectivityAsync((result) =>
                {
                    netResult = result;
                });

            while (netResult == NETWORK_RESULT.Default)
            {
                yield return null;
            }

            if (netResult == NETWORK_RESULT.ServerDead)
            {
                RHDebug("No network connections or server has dead.");
                networkEnable = false;
            }
            else
            {
                RHDebug("Internet is okay and server is okay.");

                networkEnable = true;
            }
        }

        /// <summary>
        /// On close, the popup's callback opens the store page for OK and quits the application for
        /// any other result.
        /// </summary>
        void DrawVersionDiffrentWindow()
        {
            PopupWindowContentsInfo info = new PopupWindowContentsInfo()
            {
                message = mainMgr.dataManager.stringHandler.questionMessageDict[QUESTION_MESSAGE_TYPE.versionUp_must],
                callBackFunc = OnVersionDiffrentWindowClosed
            };

            mainMgr.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);
        }

        void OnPopupWindowClosed(PopupWindowResult result)
        {
            switch (result)
            {
                case PopupWindowResult.Ok:
                    Application.LoadLevel("Downloading");
                    break;
                default:
                    Application.Quit();
                    break;
            }
        }

        void OnVersionDiffrentWindowClosed(PopupWindowResult result)
        {
            switch (result)
            {
                case PopupWindowResult.Ok:
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.melveno.rhStation1");
                    break;
                default:
                    Application.Quit();
                    break;
            }
        }

        void RHDebug(object message)
        {
        }
    }
}
