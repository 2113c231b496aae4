/*
 * Downloads asset bundles one at a time with WWW inside coroutines and writes each one under
 * Application.persistentDataPath. Each of the two entry points creates a fresh DownloadStateInfo
 * in state, starts a coroutine, and returns that state at once so the caller can poll it. The
 * queue variant takes URLs from versionInfoDict and records each bundle's new version after saving
 * it. The dictionary variant picks only elements that are not yet downloaded and uses a fixed base
 * URL. Both stop at the first error and report false through DownloadFinishEvent, and report true
 * after the last bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Melmemex.AssetBundle;

namespace Melmemex.Network
{
    public class RH_Downloader : MonoBehaviour
    {



        /// <summary>
        /// Returns before any network work starts. OnDownloadFinish is attached for this run only.
        /// </summary>
        public DownloadStateInfo StartDownloadByQueue(Queue<RH_AssetBundleElelement> downloadQueue,  Dictionary<string,AssetBundleVersionInfo> versionInfoDict, System.Action<bool> OnDownloadFinish)
        {
            state = new DownloadStateInfo(this);
            StartCoroutine(CoDownloadAssetsByQueue(downloadQueue, versionInfoDict, OnDownloadFinish));
            return state;
        }

        public DownloadStateInfo StartDownload(Dictionary<string, RH_AssetBundleElelement> assetBundleDict, System.Action<bool> OnDownloadFinish)
        {
            state = new DownloadStateInfo(this);
            StartCoroutine(DownloadAssets(assetBundleDict, OnDownloadFinish));
            return state;
        }

        /// <summary>
        /// Replaced by each Start call, so it always refers to the most recent run.
        /// </summary>
        public DownloadStateInfo state { get; private set; }

        /// <summary>
        /// Raised once after each bundle is written, with the fraction of bytes done so far.
        /// </summary>
        public event System.Action<float> progressChangeEvent;
        public event System.Action<bool> DownloadFinishEvent;



        IEnumerator CoDownloadAssetsByQueue(Queue<RH_AssetBundleElelement> downloadQueue, Dictionary<string,AssetBundleVersionInfo> versionInfoDict, System.Action<bool> OnDownloadFinish)
        {
            Debug.Log("downloadQueue : " + downloadQueue.Count.ToString());

            // Detached again on both the error path and the success path. Other handlers attached
            // to this shared event are also called.
            DownloadFinishEvent += OnDownloadFinish;

            state.isProgressing = true;
            state.CurrentState = DOWNLOAD_STATE.ProcessingPreTasks;

            // Each ByteSize string is parsed as Int64, and a non-numeric string throws and ends
            // the coroutine. The loop waits one frame per element.
            foreach(RH_AssetBundleElelement element in downloadQueue)
            {
                state.totalByteSIze += System.Int64.Parse(element.ByteSize);
                yield return null;
            }
            // Converts bytes to megabytes. For example, 3,145,728 bytes gives 3.0.
            state.totalMbSize = state.totalByteSIze / 1024f / 1024f;

            // Uses Peek rather than Dequeue, so an element leaves the caller's queue only after
            // its file and version are saved. On error, the failed bundle and all later ones stay
            // queued.
            while (downloadQueue.Count > 0)
            {
                RH_AssetBundleElelement element = downloadQueue.Peek();
                string assetBundleName = element.AssetBundleName;

                state.CurrentState = DOWNLOAD_STATE.WaitForConnect;
                state.currentDownloadingFaileName = assetBundleName;
                // This displayed URL is built from the fixed base. The request below uses
                // downloadPath from versionInfoDict instead.
                state.currentProgressingURL = "http://storage.example/bundles/" + assetBundleName;

                // versionInfoDict must hold every queued bundle name, otherwise the indexer
                // throws.
                string url = versionInfoDict[assetBundleName].downloadPath;
                Debug.Log(url);

                using (WWW asset = new WWW(url))
                {

                    state.CurrentState = DOWNLOAD_STATE.Downloading;

                    // Checks completion once per frame.
                    while (!asset.isDone)
                    {
                        yield return null;
                    }


                    // On error the state becomes Error, finish reports false, and the remaining
                    // queue is left as it is.
                    if (!string.IsNullOrEmpty(asset.error))
                    {
                        state.errorString = asset.error;
                        state.CurrentState = DOWNLOAD_STATE.Error;
                        if (DownloadFinishEvent != null)
                        {
                            DownloadFinishEvent(false);
                        }
                        DownloadFinishEvent -= OnDownloadFinish;
                        yield break;
                    }

                    // The file is named after the bundle. FileMode.Create overwrites any file
                    // already there.
                    string targetPath = Path.Combine(Application.persistentDataPath, assetBundleName);
                    FileStream fw = new FileStream(targetPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    fw.Write(asset.bytes, 0, asset.bytes.Length);
                    fw.Close();
                    fw.Dispose();

                    // Progress is measured in downloaded bytes. For example, with a 4 MB total, a
                    // 1 MB first bundle gives 0.25. A zero total gives a non-finite value.
                    state.downloadedMbSize += asset.bytesDownloaded / 1024f / 1024f;
                    state.progress = state.downloadedMbSize / state.totalMbSize;
                    if (progressChangeEvent != null)
                    {
                        progressChangeEvent(state.progress);
                    }


                    // Reading assetBundle loads the downloaded bytes as a bundle. Unload(true)
                    // releases it and everything it loaded, so only the file on disk is kept.
                    asset.assetBundle.Unload(true);
                    asset.Dispose();

                    // The version is recorded and persisted after each bundle, so bundles finished
                    // before a failure keep their new version. The helper's dictionary must
                    // already contain the name.
                    string prebsKey = RHSMainManager.Instance.assetBundleHelper.assetVersionInfoPrebsKey;
                    RHSMainManager.Instance.assetBundleHelper.assetVersionInfoDict[assetBundleName].version = versionInfoDict[assetBundleName].version;
                    RHUtil.IO.RHDataIO.SaveData<Dictionary<string,AssetBundleVersionInfo>>(RHSMainManager.Instance.assetBundleHelper.assetVersionInfoDict, prebsKey);
                    downloadQueue.Dequeue();

                }

                yield return null;
            }

            // Reached only after every queued bundle succeeds. Progress is set to exactly 1 here,
            // whatever the byte totals add up to.
            state.isProgressing = false;
            state.progress = 1f;
            state.CurrentState = DOWNLOAD_STATE.Complete;
            if (DownloadFinishEvent != null)
            {
                DownloadFinishEvent(true);
            }
            DownloadFinishEvent -= OnDownloadFinish;


        }

        /// <summary>
        /// Builds a local queue of the keys whose element is not IsDownloaded and sums only their
        /// sizes. It still waits one frame for every key, including skipped ones.
        /// </summary>
        IEnumerator DownloadAssets(Dictionary<string, RH_AssetBundleElelement> assetBundleDict, System.Action<bool> OnDownloadFinish)
        {
            DownloadFinishEvent += OnDownloadFinish;

            Queue<string> downloadQueue = new Queue<string>();

            state.isProgressing = true;
            state.CurrentState = DOWNLOAD_STATE.ProcessingPreTasks;

            foreach (string key in assetBundleDict.Keys)
            {
                if (!assetBundleDict[key].IsDownloaded)
                {
                    downloadQueue.Enqueue(key);
                    state.totalByteSIze += System.Int64.Parse(assetBundleDict[key].ByteSize);
                }
                yield return null;
            }
            state.totalMbSize = state.totalByteSIze / 1024f / 1024f;

            while (downloadQueue.Count > 0)
            {
                // Dequeued before downloading. No version is recorded in this variant.
                string key = downloadQueue.Dequeue();
                string assetBundleName = assetBundleDict[key].AssetBundleName;

                state.CurrentState = DOWNLOAD_STATE.WaitForConnect;
                state.currentDownloadingFaileName = assetBundleName;
                state.currentProgressingURL = "http://storage.example/bundles/" + assetBundleName;

                // Requests the same fixed-base URL that is shown in currentProgressingURL.
                using (WWW asset = new WWW("http://storage.example/bundles/" + assetBundleName))
                {

                    state.CurrentState = DOWNLOAD_STATE.Downloading;
                   
                    while (!asset.isDone)
                    {
                        yield return null;
                    }


                    if (!string.IsNullOrEmpty(asset.error))
                    {
                        state.errorString = asset.error;
                        state.CurrentState = DOWNLOAD_STATE.Error;
                        if (DownloadFinishEvent != null)
                        {
                            DownloadFinishEvent(false);
                        }
                        DownloadFinishEvent -= OnDownloadFinish;
                        yield break;
                    }

                    string targetPath = Path.Combine(Application.persistentDataPath, assetBundleName);
                    FileStream fw = new FileStream(targetPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    fw.Write(asset.bytes, 0, asset.bytes.Length);
                    fw.Close();
                    fw.Dispose();

                    state.downloadedMbSize += asset.bytesDownloaded / 1024f / 1024f;
                    state.progress = state.downloadedMbSize / state.totalMbSize;
                    if (progressChangeEvent != null)
                    {
                        progressChangeEvent(state.progress);
                    }


                    asset.assetBundle.Unload(true);
                    asset.Dispose();

                }

                yield return null;
            }

            state.isProgressing = false;
            state.progress = 1f;
            state.CurrentState = DOWNLOAD_STATE.Complete;
            if (DownloadFinishEvent != null)
            {
                DownloadFinishEvent(true);
            }
            DownloadFinishEvent -= OnDownloadFinish;


        }
    }
}
