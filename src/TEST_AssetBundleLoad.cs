/*
 * Debug harness for asset bundles listed by RH_AssetBundleElelement resources. Start indexes the
 * elements by object name. DownloadAll fetches every bundle not yet on disk from a fixed remote
 * base into persistentDataPath, and LoadAssetObject reads a downloaded bundle back and hands its
 * main asset to a callback. OnGUI also drives a separate RH_Downloader component and shows its
 * DownloadStateInfo. The progress field is shared: the downloader's event and DownloadAll both
 * write it, while DrawProgress shows it only while the downloader's state is progressing.
 */
using Melmemex.AssetBundle;
using Melmemex.DeviceSystem;
using Melmemex.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TEST_AssetBundleLoad : MonoBehaviour
{
    private string resourcePath = "AssetBundleElements";
    /// <summary>
    /// Both dictionaries share the same keys: the element's object name, set in Start.
    /// </summary>
    Dictionary<string, RH_AssetBundleElelement> resourceDict = new Dictionary<string, RH_AssetBundleElelement>();
    Dictionary<string, bool> resourceLoadState = new Dictionary<string, bool>();

    public GUISkin guiSkin;
    public Vector2 resolOrigin;

    private bool isLoaded = false;
    private bool toggle = false;

    private Vector2 scrollPos = new Vector2();

    private RH_Downloader downloader;
    private DownloadStateInfo downloadState;
    private float progress;
    /// <summary>
    /// Megabytes (bytes / 1024 / 1024) fetched so far by DownloadAll, reset to zero at its start.
    /// </summary>
    private float downloaded;


    private bool isDownloadProgressing;

	// Use this for initialization
	IEnumerator Start ()
    {
        RH_AssetBundleElelement[] assetArray = Resources.LoadAll<RH_AssetBundleElelement>(resourcePath);

        foreach(RH_AssetBundleElelement asset in assetArray)
        {
            // Keys use the Unity object name, so when two elements share a name only the last one
            // is kept. One element is indexed per frame.
            resourceDict[asset.name] = asset;
            resourceLoadState[asset.name] = false;
            yield return null;
        }
        
        Debug.Log("Load Complete.");
        isLoaded = true;
	}

    /// <summary>
    /// Refreshes the loaded flags from each element's IsDownloaded, one key per frame, then calls
    /// OnFinish if given.
    /// </summary>
    private IEnumerator ReCheck(System.Action OnFinish = null)
    {
        foreach(string key in resourceDict.Keys)
        {
            resourceLoadState[key] = resourceDict[key].IsDownloaded;
            yield return null;
        }

        if(OnFinish != null)
        {
            OnFinish();
        }
    }

    /// <summary>
    /// Every failure path (unknown key, bundle not downloaded, load error) calls result with (null,
    /// null) before stopping, so callers get one callback either way.
    /// </summary>
    private IEnumerator LoadAssetObject(string key, System.Action<string, Object> result = null)
    {
        if(resourceDict.ContainsKey(key) == false)
        {
            if (result != null)
            {
                result(null, null);
            }

            Debug.Log("not Contains");
            yield break;
        }

        if(resourceDict[key].IsDownloaded == false)
        {
            if (result != null)
            {
                result(null, null);
            }

            Debug.Log("Not Downloaded");
            yield break;
        }

        string url = string.Empty;

        // Nested bundles are read from inside the application archive through a jar:file URL under
        // assets/. Others are read from the file that DownloadAll wrote in persistentDataPath.
        if(resourceDict[key].IsNestedAsset)
        {
            url = "jar:file://" + Application.dataPath + "!/assets/" + resourceDict[key].AssetBundleName;
        }
        else
        {
            url = "file://" + System.IO.Path.Combine(Application.persistentDataPath, resourceDict[key].AssetBundleName);
        }

        Debug.Log("start download Fron : " + url);
        using(WWW www = new WWW(url))
        {
            yield return www;

            if(string.IsNullOrEmpty(www.error) == false)
            {
                if (result != null)
                {
                    result(null, null);
                }

                Debug.Log("error : " + www.error);
                yield break;
            }

            if(result != null)
            {
                result(key, www.assetBundle.mainAsset);
            }

            System.GC.Collect();
            Debug.Log("LOad Complelte");
            // Unloading with false frees the bundle but keeps the main asset already passed to
            // result, so the callback's object stays usable.
            www.assetBundle.Unload(false);
            www.Dispose();
        }
    }

    private void OnDownloadFinished(bool success)
    { }

    void OnGUI()
    {
        if(guiSkin != null)
        {
            GUI.skin = guiSkin;
        }

        // The RH_Downloader is added on the first GUI pass and reused afterwards.
        if(this.downloader == null)
        {
            this.downloader = this.gameObject.AddComponent<RH_Downloader>();
        }

        if(GUILayout.Button("test"))
        {
            downloadState = this.downloader.StartDownload(this.resourceDict, this.OnDownloadFinished);
            downloader.progressChangeEvent += downloader_progressChangeEvent;
        }

        if(downloadState != null)
        {
            if(downloadState.isProgressing)
            {
                GUILayout.Label(downloadState.currentDownloadingFaileName);
                // Progress is a 0–1 fraction shown as a whole percent, e.g. 0.374 → 37.
                GUILayout.Label(((int)(downloadState.progress * 100)).ToString());
            }
        }

        if(GUILayout.Button("list"))
        {
            string toDraw = string.Empty;
            toDraw += RHGameProperties.AndroidAssetPath + "\n";

            foreach (string asset in this.resourceDict.Keys)
            {
                toDraw += string.Format("name : {0}, downloaded {1}\n", asset, this.resourceDict[asset].IsDownloaded);
            }
            Debug.Log(toDraw);
        }

        toggle = GUILayout.Toggle(toggle, "showList");
        if(toggle)
        {
            scrollPos = GUILayout.BeginScrollView(scrollPos);

            foreach(string key in resourceDict.Keys)
            {
                GUILayout.Label(System.IO.Path.Combine(Application.persistentDataPath, this.resourceDict[key].AssetBundleName));
                GUILayout.BeginHorizontal();

                // The placeholders are out of order: {1} is the loaded flag and {2} is the
                // downloaded flag.
                GUILayout.Label(string.Format("{0} : download : {2}, Loaded : {1}, crc : {3}", key, resourceLoadState[key], resourceDict[key].IsDownloaded, resourceDict[key].CRC));
                if(GUILayout.Button("Load"))
                {
                    StartCoroutine(this.LoadAssetObject(key, this.OnResourceLoaded));
                }

                if(GUILayout.Button("play"))
                {
                    // Play starts a load only for downloaded bundles; OnPlayLoaded casts the
                    // loaded asset to AudioClip.
                    if(resourceDict[key].IsDownloaded)
                    {
                        StartCoroutine(this.LoadAssetObject(key, this.OnPlayLoaded));
                    }
                }

                GUILayout.EndHorizontal();
            }
            GUILayout.EndScrollView();
        }

        if(GUILayout.Button("Download"))
        {
            StartCoroutine(this.DownloadAll());
        }

        DrawProgress();
    }

    private void downloader_progressChangeEvent(float progressFloat)
    {
        progress = progressFloat;
    }

    void DrawProgress()
    {
        if(downloadState != null)
        {
            if(downloadState.isProgressing)
            {
                GUILayout.HorizontalSlider(progress, 0, 1, GUILayout.Width(400));
            }
        }
    }

    /// <summary>
    /// Bundles are downloaded one at a time in queue order. The first error calls
    /// OnDownloadFinish(false) and ends the coroutine, leaving later bundles undownloaded and
    /// isDownloadProgressing true.
    /// </summary>
    private IEnumerator DownloadAll(System.Action<bool> OnDownloadFinish = null)
    {
        isDownloadProgressing = true;
        this.downloaded = 0f;
        Queue<string> downloadQueue = new Queue<string>();

        long totalSize = 0;
        float totalSizeFloat = 0f;

        foreach (string asset in resourceDict.Keys)
        {
            if(resourceDict[asset].IsDownloaded == false)
            {
                downloadQueue.Enqueue(asset);
                // ByteSize is a string parsed as a byte count; long.Parse throws if it is not a
                // whole number.
                totalSize += long.Parse(this.resourceDict[asset].ByteSize);
            }
            yield return null;
        }
        
        // Converts bytes to megabytes, e.g. 3145728 → 3.0. When nothing is queued the total stays
        // 0, but the loop below never runs, so nothing is divided by it.
        totalSizeFloat = ((totalSize / 1024f)/1024f);

        while (downloadQueue.Count > 0)
        {
            string key = downloadQueue.Dequeue();
            string assetBundleName = this.resourceDict[key].AssetBundleName;

            using (WWW www = new WWW("http://assets.example/1_0_asset/" + assetBundleName))
            {
                while (!www.isDone)
                {
                    yield return null;
                }
                
                if(string.IsNullOrEmpty(www.error) == false)
                {
                    if(OnDownloadFinish != null)
                    {
                        OnDownloadFinish(false);
                    }

                    Debug.Log(www.url + " " + www.error);
                    yield break;
                }

                string targetPath = System.IO.Path.Combine(Application.persistentDataPath, assetBundleName);
                Debug.Log(targetPath);

                // FileMode.Create overwrites any existing file of the same name.
                System.IO.FileStream fw = new System.IO.FileStream(targetPath, System.IO.FileMode.Create,
                    System.IO.FileAccess.ReadWrite);
                fw.Write(www.bytes, 0, www.bytes.Length);
                fw.Close();
                fw.Dispose();

                this.downloaded += (www.bytesDownloaded / 1024f / 1024f);
                // Running fraction by size, e.g. 1.5 of 3.0 megabytes → 0.5.
                progress = this.downloaded / totalSizeFloat;

                if (OnDownloadFinish != null)
                {
                    // Called once per saved file, not once for the whole batch.
                    OnDownloadFinish(true);
                }

                // Unload(true) also destroys objects loaded from the bundle; only the saved bytes
                // remain.
                www.assetBundle.Unload(true);
                www.Dispose();

                yield return null;
            }
        }

        this.isDownloadProgressing = false;
    }

    private void OnPlayLoaded(string key, Object obj)
    {
        // Stops the attached audio source before playing the clip. The cast throws if the bundle's
        // main asset is not an AudioClip.
        this.audio.Stop();
        this.audio.PlayOneShot((AudioClip)obj);
    }

    private void OnResourceLoaded(string key, UnityEngine.Object obj)
    {
        Debug.Log(key + ":" + (obj != null ? obj.name : "failed:"));
        // Marks the key as loaded when an object arrived.
        resourceLoadState[key] = obj != null;
    }
}
