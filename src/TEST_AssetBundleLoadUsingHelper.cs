/*
 * Debug GUI over the main manager's asset-bundle helper. One button starts a full download and
 * shows its progress, and a text field plus a button load one asset by name and log it.
 */
using Melmemex.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TEST_AssetBundleLoadUsingHelper : MonoBehaviour
{
    DownloadStateInfo downloadInfo;
    RHSMainManager mainMgr;
    string assetBundleName = string.Empty;
    Object loadedAsset;

    void OnGUI()
    {
        if(this.mainMgr == null)
        {
            // Cached here before the buttons run, so LoadAssets can use mainMgr once it starts.
            this.mainMgr = RHSMainManager.Instance;
        }

        if(GUILayout.Button("Download"))
        {
            this.downloadInfo = RHSMainManager.Instance.assetBundleHelper.DownloadAllAsset(
                (bool result) => 
                {
                    this.DownloadComplete(result);
                }
                );
        }

        if(this.downloadInfo != null)
        {
            if (this.downloadInfo.isProgressing)
            {
                GUILayout.HorizontalSlider(this.downloadInfo.progress, 0, 1, GUILayout.Width(400));
                GUILayout.Label(this.downloadInfo.currentDownloadingFaileName);
                GUILayout.Label(this.downloadInfo.ProgressPercent.ToString());
            }
        }

        assetBundleName = GUILayout.TextField(assetBundleName);

        if (GUILayout.Button("Load Asset"))
        {
            // An empty name returns before a load starts; nothing else in OnGUI follows this
            // point.
            if(string.IsNullOrEmpty(assetBundleName))
            {
                return;
            }

            StartCoroutine(LoadAssets(assetBundleName));
        }
    }

    IEnumerator LoadAssets(string key)
    {
        // The callback stores the asset. LoadComplete runs only after waiting on what LoadAsset
        // returns, and logs whatever loadedAsset holds then.
        yield return this.mainMgr.assetBundleHelper.LoadAsset(key, (Object asset) => { this.loadedAsset = asset; });
        LoadComplete();
    }

    void LoadComplete()
    {
        Debug.Log("loadComplete : " + this.loadedAsset);
    }

    void DownloadComplete(bool result)
    {
        Debug.Log("downloadCOmplete");
    }
}
