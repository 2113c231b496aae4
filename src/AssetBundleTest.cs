/*
 * Test harness that loads every asset-info ScriptableObject under the Resources folder
 * "AssetBundleInfo" and shows one button per listed asset. A click starts LoadAsset, which fetches
 * that asset's bundle from url, loads the named GameObject from it asynchronously and passes it to
 * a callback. The callback destroys the previously spawned object and instantiates the new one.
 * The list drives the buttons, and the dictionary lets LoadAsset find an asset's bundle name by
 * the asset's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Melmemex.ScriptableObjects;

public class AssetBundleTest : MonoBehaviour {

    private GameObject currentObj = null;

    private List<AssetInfo> assetList = new List<AssetInfo>();
    /// <summary>
    /// Keyed by asset name: a later entry with the same name replaces an earlier one here, while
    /// assetList keeps both.
    /// </summary>
    private Dictionary<string, AssetInfo> assetDict = new Dictionary<string, AssetInfo>();

    /// <summary>
    /// Path relative to a Resources folder, as used by Resources.LoadAll.
    /// </summary>
    string path = "AssetBundleInfo";
    string url = "http://server.example:8080/MelmemexStationTest/";

    private Vector2 uiAssetScrollPosition = new Vector2();

	// Use this for initialization
	void Start () {
        var assetBundleInfoList = Resources.LoadAll<RH_SO_AssetInfo>(path);
        foreach( RH_SO_AssetInfo bundleInfo in assetBundleInfoList )
        {
            assetList.AddRange(bundleInfo.AssetInfoList);
            Debug.Log(bundleInfo.name + " added");

            foreach (AssetInfo info in bundleInfo.AssetInfoList)
            {
                assetDict[info.Name] = info;
            }
        }
	}

    void OnGUI()
    {
        if (0 < assetList.Count)
        {
            uiAssetScrollPosition = GUILayout.BeginScrollView(uiAssetScrollPosition);
            foreach (AssetInfo info in assetList)
            {
                if (GUILayout.Button(info.Name + " : " + info.AssetBundleName))
                {
                    StartCoroutine(LoadAsset(info.Name, (obj) =>
                        {
                            if (obj == null)
                                return;

                            // Keeps at most one spawned object alive by destroying the last one
                            // before instantiating the new one.
                            if (currentObj != null)
                                Destroy(currentObj);

                            currentObj = GameObject.Instantiate(obj) as GameObject;
                        }));
                }
            }
            GUILayout.EndScrollView();
        }
    }

    IEnumerator LoadAsset( string assetName, System.Action<GameObject> result )
    {
        // Waits one frame before doing any work.
        yield return null;
        Debug.Log("start");

        if (!assetDict.ContainsKey(assetName))
        {
            Debug.LogError("there is no " + assetName + ".");
            yield break;
        }

        // The bundle file name is the bundle name plus ".unity3d", so a bundle named "ui" is
        // fetched from url + "ui.unity3d".
        string assetBundleName = assetDict[assetName].AssetBundleName + ".unity3d";

        // With version 3, a cached copy is used only if it was stored with that same version, and
        // any other number makes Unity download the bundle again.
        WWW assetDownload = WWW.LoadFromCacheOrDownload(url + assetBundleName, 3);
        while (!assetDownload.isDone)
        {
            Debug.Log("downloading.. " + assetBundleName + " : " + assetDownload.progress.ToString());
            yield return null;
        }

        // On a download error, the coroutine logs it and ends without calling result.
        if (!string.IsNullOrEmpty(assetDownload.error))
        {
            Debug.LogError("Error : " + assetDownload.error);
            yield break;
        }

        // The asset is looked up inside the bundle by the same name used as the dictionary key,
        // and if no GameObject has that name, request.asset is null and result receives null.
        AssetBundleRequest request = assetDownload.assetBundle.LoadAsync(assetName, typeof(GameObject));
        while (!request.isDone)
        {
            Debug.Log("importing" + request.progress.ToString());
            yield return null;
        }

        result( request.asset as GameObject );
        assetDownload.assetBundle.Unload(false);
        assetDownload.Dispose();
    }
}
