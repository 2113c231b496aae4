/*
 * Tracks asset bundles listed as RH_AssetBundleElelement resources, works out which ones must be
 * downloaded, and loads main assets from bundles. Start runs StartInit on the first-loading main
 * state. StartInit restores the saved local version table and starts Initialize, which asks the
 * server for its latest version number, registers every element, queues undownloaded elements and,
 * when the server is ahead, compares per-bundle versions in MakeDownloadQueue. DownloadAllAsset
 * hands that queue to an RH_Downloader, while LoadAsset and the LoadQueue pass read bundles from
 * the package or from persistent storage, with state reporting the current phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using Melmemex.Network;
using System.IO;
using Melmemex.AssetBundle;
using System;
using Melmemex.Interfaces;
using Melmemex.DeviceSystem;
using Melmemex.UI;
using Melmemex.Character;
namespace Melmemex.Maincore.Helpers
{
    /// <summary>
    /// One queued load request. assetName is a key of assetBundleDict, which is the element's
    /// object name and not its bundle file name. result receives the bundle's main asset, or null
    /// when loading fails.
    /// </summary>
    public class LoadQueueInfo
    {
        public string assetName;
        public Action<UnityEngine.Object> result;

        public LoadQueueInfo()
        {

        }

        public LoadQueueInfo(string name, Action<UnityEngine.Object> result)
        {
            assetName = name;
            this.result = result;
        }
    }



    public class RH_AssetBundleHelper : MonoBehaviour
    {   
        /// <summary>
        /// Initialize sets this when any element is still undownloaded or the download queue ends
        /// up non-empty; nothing in this class resets it to false.
        /// </summary>
        public bool isNeedToUpdate = false;
        /// <summary>
        /// Becomes true only at the end of Initialize, after the download queue is final.
        /// </summary>
        public bool isInitialized = false;
       
        
        private HELPER_ASSET_BUNDLE_STATE state;
        RH_Downloader downloader;

      
        /// <summary>
        /// Local version table keyed by bundle file name. StartInit restores it and Initialize adds
        /// an entry for every element that had none, so MakeDownloadQueue can index it for any
        /// element.
        /// </summary>
        public  Dictionary<string, AssetBundleVersionInfo> assetVersionInfoDict;
        /// <summary>
        /// Server version table keyed by bundle file name. Only MakeDownloadQueue sets it, and it
        /// is passed to the downloader, so it stays null unless that request succeeded.
        /// </summary>
        public Dictionary<string, AssetBundleVersionInfo> versionInfoDict;

        /// <summary>
        /// Keyed by the element object's name, which is what load requests use; the bundle file
        /// name is read from the element.
        /// </summary>
        private Dictionary<string, RH_AssetBundleElelement> assetBundleDict = new Dictionary<string, RH_AssetBundleElelement>();

        //for tracking load & download process
        public Queue<LoadQueueInfo> LoadQueue = new Queue<LoadQueueInfo>();
        /// <summary>
        /// Storage key under which StartInit looks for the saved local version table.
        /// </summary>
        public string assetVersionInfoPrebsKey = "_assetVersionInfo_";
        
        /// <summary>
        /// Highest version seen on the client: the largest stored version, raised further by the
        /// packaged version of any undownloaded element.
        /// </summary>
        public int currentLastestAssetVersion = 0;
        /// <summary>
        /// Filled from the server's plain-text reply in GetLastestAssetVersion; it stays 0 if the
        /// request fails or the text is not an integer.
        /// </summary>
        public int serverLastestAssetVersion =0;
       

        // when update asset bundle to newest version from server, this queue is used
        public Queue<RH_AssetBundleElelement> downloadQueue = new Queue<RH_AssetBundleElelement>();

        public HELPER_ASSET_BUNDLE_STATE State { get { return state; } }
        /// <summary>
        /// Subscribes first and then calls the handler directly, so initialization starts even
        /// though no state change event has fired yet.
        /// </summary>
        void Start()
        {
            RHSMainManager.Instance.onMainStateChanged += Instance_onMainStateChanged;
            Instance_onMainStateChanged(MAIN_STATE.FIRST_LOADING);
        }

        void Instance_onMainStateChanged(MAIN_STATE mainState)
        {
            switch (mainState)
            {
                case MAIN_STATE.FIRST_LOADING:
                    {
                        // Once Initialize has finished, later FIRST_LOADING events do nothing.
                        if (isInitialized == false)
                        {
                            StartInit();
                        }
                        break;
                    }
            }
        }

        public void StartInit()
        {

            

            // Returns null when nothing is stored under the key; that case is handled below by
            // starting with an empty table.
            assetVersionInfoDict = RHUtil.IO.RHDataIO.LoadData<Dictionary<string, AssetBundleVersionInfo>>(assetVersionInfoPrebsKey);

            if (assetVersionInfoDict == null)
            {
                assetVersionInfoDict = new Dictionary<string, AssetBundleVersionInfo>();
                Debug.Log("There is no AssetbundleVersion Info.");
            }
            StartCoroutine(Initialize());
        }

        
        /// <summary>
        /// Precondition: Initialize has finished, so downloadQueue and versionInfoDict are filled.
        /// The downloader consumes both and reports completion through OnDownloadFinish and
        /// DownloadFinishEvent.
        /// </summary>
        public DownloadStateInfo DownloadAllAsset(Action<bool> OnDownloadFinish)
        {

            state = HELPER_ASSET_BUNDLE_STATE.Downloading;
            downloader = gameObject.AddComponent<RH_Downloader>();
            // RemoveDownloader sets state back to Idle on any outcome but removes the component
            // only on success, so after a failure the downloader stays attached.
            downloader.DownloadFinishEvent += RemoveDownloader;
            return downloader.StartDownloadByQueue(downloadQueue, versionInfoDict, OnDownloadFinish);

        }

        private void RemoveDownloader(bool result)
        {
            if (result == true)
            {
                Destroy(downloader);
                downloader = null;
            }
            state = HELPER_ASSET_BUNDLE_STATE.Idle;
        }

        /// <summary>
        /// The server version query runs to completion first, because the comparison after the
        /// element loop needs serverLastestAssetVersion. Each element takes one frame, so
        /// initialization is spread over as many frames as there are elements.
        /// </summary>
        IEnumerator Initialize()
        {

            state = HELPER_ASSET_BUNDLE_STATE.DataInitializing;
            yield return StartCoroutine((GetLastestAssetVersion()));

            //load all asset files in folder. if bundle has just name and version info, this code is for just initialize.
            RH_AssetBundleElelement[] assetArray = Resources.LoadAll<RH_AssetBundleElelement>(RHGameProperties.AssetBundleElementPath);
            foreach (RH_AssetBundleElelement element in assetArray)
            {


                // A later element with the same object name replaces the earlier one.
                assetBundleDict[element.name] = element;
                
                //check assetBundle Validation
                //if dont have any history about this assetbundle, add info to local assetversion dict.
                if (assetVersionInfoDict.ContainsKey(element.AssetBundleName) == false)
                {
                    // A new entry records the packaged version with an empty download path, so
                    // this bundle counts as being at its own version when compared with the
                    // server.
                    AssetBundleVersionInfo info = new AssetBundleVersionInfo()
                    {
                        assetFileName = element.AssetBundleName,
                        downloadPath = string.Empty,
                        version = element.Version
                    };
                    assetVersionInfoDict.Add(element.AssetBundleName, info);
                    
                }
                //find lastest asset version on client
                if (currentLastestAssetVersion < assetVersionInfoDict[element.AssetBundleName].version)
                {
                    currentLastestAssetVersion = assetVersionInfoDict[element.AssetBundleName].version;
                }

                
                
                //if asset hasn't downloaded yet, Download. bundle will be perserved unless upgrade to new version from server.
                if (element.IsDownloaded == false)
                {
                    isNeedToUpdate = true;
                    // Elements are queued here without a duplicate check, but MakeDownloadQueue
                    // checks Contains before adding, so each element object is queued at most once
                    // overall.
                    downloadQueue.Enqueue(element);
                    if (currentLastestAssetVersion < element.Version)
                    {
                        currentLastestAssetVersion = element.Version;
                    }

                }
                yield return null;
            }

            // Provisional state; it can still become NeedUpdate below once the server comparison
            // adds entries.
            state = isNeedToUpdate==true ? HELPER_ASSET_BUNDLE_STATE.NeedUpdate : HELPER_ASSET_BUNDLE_STATE.Idle;


            Debug.Log("lastest Assetbundle Version on server" + serverLastestAssetVersion.ToString());
            Debug.Log("current Assetbundle version on client" + currentLastestAssetVersion.ToString());
            //find changes of file. and download
            if (currentLastestAssetVersion < serverLastestAssetVersion || isNeedToUpdate == true)
            {
                yield return StartCoroutine(MakeDownloadQueue());
            }
            
            //if there is a file what needed to be downloaded, if then set need to update flag.
            if (downloadQueue.Count > 0)
            {
                isNeedToUpdate = true;
                state = HELPER_ASSET_BUNDLE_STATE.NeedUpdate;
               
            }
            isInitialized = true;
        }

        /// <summary>
        /// Fetches the server's full version table and queues each known element whose bundle has a
        /// higher server version than the local table. On a request error it logs and leaves both
        /// the queue and versionInfoDict unchanged.
        /// </summary>
        IEnumerator MakeDownloadQueue()
        {
            Dictionary<string, string> postDict = new Dictionary<string, string>();
            postDict.Add("behaviour", "get");
            postDict.Add("clientVersion", "1.1");
            string url = "http://2.gameserver.example/assetVersion";
            var www = RHSMainManager.Instance.networkHelper.Post(url, postDict);
                
            yield return www;

            if ((www.error != null) && (www.error != ""))
            {
                Debug.Log(www.error);
                yield break;
            }

            versionInfoDict = JsonReader.Deserialize<Dictionary<string,AssetBundleVersionInfo>>(www.text);

            foreach (var key in assetBundleDict.Keys)
            {
                string assetBundleName = assetBundleDict[key].AssetBundleName;
                //compare server version & client version
                if (versionInfoDict.ContainsKey(assetBundleName) && assetVersionInfoDict[assetBundleName].version < versionInfoDict[assetBundleName].version)
                {
                    if (!downloadQueue.Contains(assetBundleDict[key]))
                    {
                        downloadQueue.Enqueue(assetBundleDict[key]);
                    }
                }
            }

        }

        /// <summary>
        /// Posts a version check and parses the plain-text reply as an integer into
        /// serverLastestAssetVersion.
        /// </summary>
        IEnumerator GetLastestAssetVersion()
        {
             

            Dictionary<string, string> postDict = new Dictionary<string, string>();
            postDict.Add("behaviour", "checkLastestAssetVersion");
            postDict.Add("clientVersion", "1.1");
            string url = "http://2.gameserver.example/assetVersion";

            //connect to game server using post. and get basic informations.
            var www = RHSMainManager.Instance.networkHelper.Post(url, postDict);

            yield return www;

            //if there is no error receive basicinfo as json format.
            if ((www.error != null) && (www.error != ""))
            {
                Debug.Log("server Error");
                yield break;
            }
            int.TryParse(www.text, out serverLastestAssetVersion);
        }

        /// <summary>
        /// Starting Coroutine to dequeue q. 
        /// </summary>
        public Coroutine ProcessLoadingQueue()
        {
    
            
            // Callers enqueue LoadQueueInfo items into LoadQueue first; the returned coroutine can
            // be yielded to wait until the queue is empty.
            return StartCoroutine(CoLoadAsset());
        }

        /// <summary>
        /// Drains LoadQueue in order, one bundle at a time. Every queued name must be a key of
        /// assetBundleDict, because the indexer is used without a check, and unlike LoadAsset the
        /// downloaded flag is not checked. A failed read calls result with null and moves on to the
        /// next item.
        /// </summary>
        IEnumerator CoLoadAsset()
        {
          
           state =  HELPER_ASSET_BUNDLE_STATE.DataLoaing;
           while (LoadQueue.Count > 0)
            {
                string url = string.Empty ;
                LoadQueueInfo element = LoadQueue.Dequeue();
                if (assetBundleDict[element.assetName].IsNestedAsset == true)
                {
                    // Nested bundles are read from the assets folder inside the application
                    // archive at Application.dataPath; all others are read from the persistent
                    // data folder.
                    url = "jar:file://" + Application.dataPath + "!/assets/" + assetBundleDict[element.assetName].AssetBundleName;
                }
                else
                {
                    url = "file://" + Path.Combine(Application.persistentDataPath, assetBundleDict[element.assetName].AssetBundleName);
                }

                using (var asset = new WWW(url))
                {
                    yield return asset;
                    if(!string.IsNullOrEmpty(asset.error))
                    {
                        if(element.result != null)
                        {
                            element.result(null);
                        }
                        Debug.Log(string.Format("Error : {0}",asset.error));
                        continue;
                    }
                    if(element.result != null)
                    {
                        element.result(asset.assetBundle.mainAsset);
                    }
                    // Unload(false) releases the bundle but keeps the main asset already handed to
                    // the callback alive. It runs after the callback so that the callback receives
                    // a usable object.
                    asset.assetBundle.Unload(false);
                    asset.Dispose();
                }
            }
            // State returns to Idle only after the whole queue has been drained.
            state = HELPER_ASSET_BUNDLE_STATE.Idle;
        }

        /// <summary>
        /// Loads one asset by its element name and passes the main asset, or null on any failure,
        /// to result. Unlike the queue, it refuses elements that are not marked as downloaded.
        /// </summary>
        public Coroutine LoadAsset(string assetName, Action<UnityEngine.Object> result)
        {
            return StartCoroutine(CoLoadAsset(assetName, result));
        }
        IEnumerator CoLoadAsset(string assetName, Action<UnityEngine.Object> result)
        {
            state = HELPER_ASSET_BUNDLE_STATE.DataLoaing;

            if (assetBundleDict.ContainsKey(assetName) == false)
            {
                if (result != null)
                {
                    result(null);
                }
                Debug.Log(string.Format("Requested to Load a resource : {0}, But AssetBundle Dict doesn't have any info for it.", assetName));
                yield break;
            }


            if (assetBundleDict[assetName].IsDownloaded == false)
            {
                if (result != null)
                {
                    result(null);
                }
                Debug.Log(string.Format("Requested to Load a resource : {0}, But requested asset hasn't been downloaded", assetName));
                yield break;
            }

            string url = string.Empty;
            if (assetBundleDict[assetName].IsNestedAsset == true)
            {
                url = "jar:file://" + Application.dataPath + "!/assets/" + assetBundleDict[assetName].AssetBundleName;
            }
            else
            {
                url = "file://" + Application.persistentDataPath + "/" + assetBundleDict[assetName].AssetBundleName;
            }

            using (var asset = new WWW(url))
            {
                yield return asset;
                if (!string.IsNullOrEmpty(asset.error))
                {
                    if (result != null)
                    {
                        result(null);
                    }
                    Debug.Log(string.Format("Error : {0}", asset.error));
                    yield break;
                }
                if (result != null)
                {
                    result(asset.assetBundle.mainAsset);
                }
                asset.assetBundle.Unload(false);
                asset.Dispose();
            }
            state = HELPER_ASSET_BUNDLE_STATE.Idle;

        }
    }
        
}
