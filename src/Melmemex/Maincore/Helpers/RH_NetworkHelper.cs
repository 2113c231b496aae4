/*
 * Checks whether the game server is reachable by posting a ping form and expecting the reply text
 * "pingOK". The check comes in three forms: a blocking one, a coroutine that retries behind an
 * offline popup until a ping succeeds, and a callback-based one that starts the ping and returns
 * at once. Post builds JSON requests for other helpers and adds the user ID. NetworkResultParse
 * turns replies of '#'-separated key^value pairs into a dictionary. The offline popup's only way
 * forward is Ok, since any other answer quits the application.
 */
using UnityEngine;
using System.Collections;
using Melmemex.Interfaces;
using JsonFx.Json;
using System.Collections.Generic;
using System;
using Melmemex.AssetBundle;
using Melmemex.Maincore;
using Melmemex.UI;


namespace Melmemex.Maincore.Helpers
{
    public class RH_NetworkHelper : MonoBehaviour
    {
        /// <summary>
        /// Seconds of real time a ping may run before it counts as timed out, in both
        /// GetConnectivity and CoGetConnectivity.
        /// </summary>
        const float maxTimeOut = 5f;

        /// <summary>
        /// Set true only by CoGetConnectivity on a successful ping, which also ends its retry loop.
        /// </summary>
        bool netEnable = false;


        /// <summary>
        /// Separators used by NetworkResultParse: '#' between entries and '^' between key and
        /// value.
        /// </summary>
        char[] indexParseChar = new char[] { '#' };
        char[] key_value_parseChar = new char[] { '^' };
        /// <summary>
        /// Synchronized ping. if ping is not reachable you will wait for ping result, Be sure to check network before call this.
        /// command format : {hostUrl}/ping
        /// </summary>
        /// <returns></returns>
        public NETWORK_RESULT GetConnectivity()
        {
            // Fails at once, without sending a request, when the device reports no network.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return NETWORK_RESULT.Error_505;
            }

            WWWForm form = new WWWForm();
            form.AddField("ping", "test");

            var startTime = Time.realtimeSinceStartup;
            using (var www = new WWW("http://2.gameserver.example/ping", form))
            {
                

                // Spins without yielding and measures with realtimeSinceStartup, because frame
                // time does not advance inside this loop. Once more than maxTimeOut seconds pass,
                // it returns Error_TimeOut.
                while (!www.isDone)
                {
                    if (Time.realtimeSinceStartup - startTime > maxTimeOut)
                    {
                        return NETWORK_RESULT.Error_TimeOut;
                        
                    }
                }
                if (!string.IsNullOrEmpty(www.error))
                {
                    return NETWORK_RESULT.Error_505;
                }
                // Any reply other than exactly "pingOK" falls through to Error_505.
                if (www.text == "pingOK")
                {
                    return NETWORK_RESULT.Success;
                }
                
            }
            return NETWORK_RESULT.Error_505;
        }

        public Coroutine GetconnectivityAsync(Action<NETWORK_RESULT> result)
        {
            return StartCoroutine(CoGetConnectivity(result));
        }
        /// <summary>
        /// Repeats until a ping returns "pingOK". Each failure first calls result with the error
        /// and then waits for the player to accept the offline popup, so result can be called
        /// several times before the final Success.
        /// </summary>
        IEnumerator CoGetConnectivity(Action<NETWORK_RESULT> result)
        {
            netEnable = false;
            while (netEnable == false)
            {
                // With no network it reports Error_TimeOut and waits on the popup, then still
                // attempts a ping in the same pass.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    if (result != null)
                    {
                        result(NETWORK_RESULT.Error_TimeOut);
                    }
                    netEnable = false;
                    yield return StartCoroutine(DrawNetConnectPopup());
                    
                }

                WWWForm form = new WWWForm();
                form.AddField("ping", "test");
                var startTime = Time.realtimeSinceStartup;
                using (var www = new WWW("http://2.gameserver.example/ping", form))
                {
                    bool isPopupWindowClosed = false;
                    while (!www.isDone)
                    {
                        if (Time.realtimeSinceStartup - startTime > maxTimeOut)
                        {
                            if (result != null)
                            {
                                result(NETWORK_RESULT.Error_TimeOut);
                            }

                            netEnable = false;
                            yield return StartCoroutine(DrawNetConnectPopup());
                            // After the popup closes, the same request keeps running and gets a
                            // fresh maxTimeOut window.
                            startTime = Time.realtimeSinceStartup;
                        }
                        yield return null;
                    }
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        if (result != null)
                        {
                            result(NETWORK_RESULT.Error_505);
                        }

                        netEnable = false;
                        yield return StartCoroutine(DrawNetConnectPopup());
                    }
                    else
                    {
                        if (www.text == "pingOK")
                        {
                            if (result != null)
                            {
                                result(NETWORK_RESULT.Success);
                            }

                            netEnable = true;
                            break;
                        }
                        else
                        {
                            if (result != null)
                            {
                                result(NETWORK_RESULT.Error_505);
                            }

                            netEnable = false;
                            yield return StartCoroutine(DrawNetConnectPopup());
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Shows the offline notice and yields until Ok sets isPopupclosed; popupResult, when
        /// given, receives true at that moment.
        /// </summary>
        IEnumerator DrawNetConnectPopup(Action<bool> popupResult = null)
        {
            bool isPopupclosed = false;
            var popupWindowParam = new PopupWindowContentsInfo
            {
                message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.offline],
                callBackFunc = delegate(PopupWindowResult result)
                {
                    switch (result)
                    {
                        case PopupWindowResult.Ok:
                            isPopupclosed = true;
                            if(popupResult != null)
                            {
                                popupResult(true);
                            }
                            break;
                        // Any answer other than Ok quits the application.
                        default:
                            Application.Quit();
                            break;
                    }
                },
            };

            RHSMainManager.Instance.popupWindowMananger.Enqueue(popupWindowParam, PopupWindowQueueType.Immediatly);
            while (!isPopupclosed)
            {
                //wait until popup is closed
                yield return null;
            }
        }

        /// <summary>
        /// When the device has no network, it reports Error_505 and returns IsDone. Otherwise it
        /// starts the ping and returns PreTasking at once, and the outcome reaches the caller only
        /// through result.
        /// </summary>
        public NetworkState GetNetworkState(Action<NETWORK_RESULT> result)
        {
          
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (result != null)
                {
                    result(NETWORK_RESULT.Error_505);
                }
                return NetworkState.IsDone;
            }
            NetworkState netState = NetworkState.PreTasking;

            StartCoroutine(CoGetNetworkState(netState, result));
            return netState;
        }

        IEnumerator CoGetNetworkState(NetworkState netState,Action<NETWORK_RESULT> result)
        {
            netState = NetworkState.PreTasking;
            
            WWWForm form = new WWWForm();
            form.AddField("ping", "test");
            string pingUrl = "http://2.gameserver.example/ping";
            using (var www = new WWW(pingUrl, form))
            {

                netState = NetworkState.Connecting;
                yield return www;
                Debug.Log(www.text);
                if (!string.IsNullOrEmpty(www.error))
                {
                    netState = NetworkState.IsDone;
                    if (result != null)
                    {
                        result(NETWORK_RESULT.Error_505);
                    }
                    yield break;
                }

                // As in the other checks, only "pingOK" counts as Success.
                if (www.text =="pingOK")
                {
                    netState = NetworkState.IsDone;
                    if (result != null)
                    {
                        result(NETWORK_RESULT.Success);
                    }

                    yield break;
                }
                netState = NetworkState.IsDone;
                if (result != null)
                {
                    result(NETWORK_RESULT.Error_505);
                }
            }
            
        }

        /// <summary>
        /// Writes userID into the caller's own dictionary, then sends the dictionary as a UTF-8
        /// JSON body with matching Content-Type and Content-Length headers. The request starts when
        /// the WWW is constructed, and the caller yields on the returned object. Example: a
        /// dictionary holding behaviour and clientVersion goes out with userID as a third key.
        /// </summary>
        public WWW Post(string url, Dictionary<string, string> contentDict)
        {
            contentDict["userID"] = RHSMainManager.Instance.Info_System.UserID;
            WWWForm form = new WWWForm();
            var headers = form.headers;

            var jsonContent = JsonWriter.Serialize(contentDict);
            headers["Content-Type"] = "application/json";
            headers.Add("Content-Length", System.Text.Encoding.UTF8.GetByteCount(jsonContent));
            var encoding = new System.Text.UTF8Encoding();
            var www = new WWW(url, encoding.GetBytes(jsonContent), headers);
            return www;
        }

        /// <summary>
        /// Waits for the request, then passes either Success with the parsed reply or Error_505
        /// with null to the callback.
        /// </summary>
        IEnumerator WaitForRequest(WWW www, Action<NETWORK_RESULT, Dictionary<string, string>> OnCompleteCallBack = null)
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                if (OnCompleteCallBack != null)
                {
                    OnCompleteCallBack(NETWORK_RESULT.Success, NetworkResultParse(www.text));
                }
            }
            else
            {
                if (OnCompleteCallBack != null)
                {
                    OnCompleteCallBack(NETWORK_RESULT.Error_505, null);
                }
            }

        }

        /// <summary>
        /// Example: "a^1#b^2" gives a = 1 and b = 2. Empty entries such as those from "##" are
        /// dropped, and a repeated key keeps its last value. Null or empty text returns null rather
        /// than an empty dictionary.
        /// </summary>
        public Dictionary<string, string> NetworkResultParse(string resultStr)
        {
            if (!string.IsNullOrEmpty(resultStr))
            {
                Dictionary<string, string> resultDict = new Dictionary<string, string>();
                //parsing
                string[] indexSplit = resultStr.Split(indexParseChar, StringSplitOptions.RemoveEmptyEntries);  // result index sep
                foreach (string indexStr in indexSplit)
                {
                    // Only the first two parts are used, so any text after a second '^' is left
                    // out of the value: "a^1^2" stores a = 1.
                    string[] singleSplit = indexStr.Split(key_value_parseChar, StringSplitOptions.None);   // single index info split
                    resultDict[singleSplit[0]] = singleSplit[1];
                }
                return resultDict;
            }
            return null;
        }
    }
}
