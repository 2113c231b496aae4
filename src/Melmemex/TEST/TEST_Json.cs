/*
 * Debug component that registers itself with the save-load helper and offers buttons to try JSON
 * round-trips, network status, asset-bundle checks and bulk download. Start indexes the
 * asset-bundle elements, waits for the main manager to report initialized, then registers itself
 * and queues itself for loading. The OnGUI buttons start coroutines or call helpers, and their
 * results are appended to jsonString, which the text area at the bottom shows. The download
 * coroutine copies progress and file name from the shared DownloadStateInfo into fields each frame
 * so OnGUI can draw them.
 */
using Melmemex.DeviceSystem;
using Melmemex.AssetBundle;
using Melmemex.Interfaces;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;
using Melmemex.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

namespace Melmemex.TEST
{
    public class TEST_Json : MonoBehaviour, IRH_Saveable
    {
        public Dictionary<string, RH_AssetBundleElelement> assetBundleDict = new Dictionary<string, RH_AssetBundleElelement>();

        public Dictionary<string, AssetState> assetDownState = new Dictionary<string, AssetState>();

        public string TargetURL
        {
            get { return null; }
        }

        public string PlayerPrefsKey
        {
            get { return "JSON_TEST"; }
        }

        IEnumerator Start()
        {
            RH_AssetBundleElelement[] assetBundleObjects = Resources.LoadAll<RH_AssetBundleElelement>("AssetBundleElements");

            foreach (RH_AssetBundleElelement asset in assetBundleObjects)
            {
                // Both dictionaries are keyed by the element's Name, so a later element with the
                // same Name replaces the earlier entry.
                this.assetBundleDict[asset.Name] = asset;
                // Every entry starts as not downloaded, with version 1.
                this.assetDownState[asset.Name] = new AssetState(asset.Name, false, 1);

                yield return null;
            }

            // Registration must wait until the main manager is initialized, because its save-load
            // helper is read right after.
            while (!RHSMainManager.Instance.isInitialized)
            {
                yield return null;
            }

            RH_SaveLoadHelper saveHelper = RHSMainManager.Instance.saveLoadHelper;

            saveHelper.AddSaveObject(this);
            saveHelper.loadQueue.Enqueue(this);
        }

        private string jsonString = string.Empty;
        void OnGUI()
        {
            if(GUILayout.Button("networkTest"))
            {
                StartCoroutine(this.networkCheck());
            }

            if (GUILayout.Button("json"))
            {
                // Serializes the current player information. The "josn Retireibve" button below
                // deserializes whatever jsonString holds at that moment.
                this.jsonString = JsonWriter.Serialize(RHSMainManager.Instance.dataManager.playerData.playerInformation);
            }

            if(GUILayout.Button("josn Retireibve"))
            {
                var info = JsonReader.Deserialize<PlayerInfo>(this.jsonString);
                Debug.Log(info.clearedStageList.ToString());
            }

            if(GUILayout.Button("clear"))
            {
                this.jsonString = string.Empty;
            }

            if(GUILayout.Button("assetCheck"))
            {
                StartCoroutine(this.CheckAssetBundle());
            }

            if(GUILayout.Button("assetDownload"))
            {
                DownloadStateInfo downloadState = RHSMainManager.Instance.assetBundleHelper.DownloadAllAsset(
                    (bool reult) => 
                    {
                        // Appends one line per callback, e.g. "downloadedTrue".
                        this.jsonString += "downloaded" + reult.ToString() + "\n";
                    }
                    );

                StartCoroutine(this.downloaded(downloadState));
            }

            // isdownloading, progress and downloadFilename are written by the downloaded coroutine
            // and only read here.
            if(this.isdownloading)
            {
                GUILayout.HorizontalSlider(progress, 0, 1); 
                GUILayout.Label(this.downloadFilename);
            }
            
            if(GUILayout.Button("change State"))
            {
                RHSMainManager.Instance.mainState = MAIN_STATE.FIRST_LOADING;
            }

            

            // The text area's return value is not stored, so it only displays jsonString.
            GUILayout.TextArea(this.jsonString);
        }

        float progress = 0;
        string downloadFilename = string.Empty;
        bool isdownloading = false;

        /// <summary>
        /// Polls the shared state every frame until it reports Complete. Until then isdownloading
        /// stays true and the slider keeps showing.
        /// </summary>
        IEnumerator downloaded(DownloadStateInfo info)
        {
            this.isdownloading = true;
            while(info.currentState != DOWNLOAD_STATE.Complete)
            {
                this.progress = info.progress;
                this.downloadFilename = info.currentDownloadingFaileName;
                yield return null;
            }
            this.isdownloading = false;
        }

        IEnumerator CheckAssetBundle()
        {
            RH_AssetBundleElelement[] assetElements = Resources.LoadAll<RH_AssetBundleElelement>(RHGameProperties.AssetBundleElementPath);

            foreach(RH_AssetBundleElelement asset in assetElements)
            {
                if(asset.IsDownloaded == false)
                {
                    this.jsonString += asset.Name + " is not downloaded.\n";
                }
                
                yield return null;
            }
        }

        IEnumerator networkCheck()
        {
            RH_NetworkHelper netHelper = RHSMainManager.Instance.networkHelper;

            // The callback appends the result and flips the local netstate, which the loop below
            // polls once per frame.
            NetworkState netstate = netHelper.GetNetworkState( (NETWORK_RESULT result) =>
                {
                    this.jsonString += result.ToString();
                    netstate = NetworkState.IsDone;
                });
            
            while(netstate != NetworkState.IsDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Returns a fixed one-entry dictionary for IRH_Saveable.
        /// </summary>
        public Dictionary<string, string> GetPostMsg()
        {
            Dictionary<string, string> test = new Dictionary<string, string>();
            test.Add("hehe", "test");
            return test;
        }

        /// <summary>
        /// Logs the received dictionary and always reports true.
        /// </summary>
        public bool SetValue(Dictionary<string, string> valueDict)
        {
            Debug.Log(valueDict);
            return true;
        }
    }

    /// <summary>
    /// Serializable per-bundle record of name, downloaded flag and version, as filled in Start.
    /// </summary>
    [System.Serializable]
    public class AssetState
    {
        [SerializeField]
        public string assetBundleName;
        [SerializeField]
        public bool downloaded;
        [SerializeField]
        public int version;

        public AssetState(string name, bool downloaded, int version)
        {
            this.assetBundleName = name;
            this.downloaded = downloaded;
            this.version = version;
        }
    }
}
