/*
 * Builds the same stage scene as the bundle loader but entirely from Resources. Init waits for
 * RHSMainManager and captures the selected stage, then the GameCore prefab and the background,
 * character and manager prefabs are instantiated synchronously under a new "GameAssetPC" root.
 * ParseNoteData parses each song's note XML, loads its clip from the Sound/MR folder, and passes
 * parsers, clips and song info to the scene's CAudio and CNote. gameDataLoaded is cleared at
 * LoadStart and set at LoadFinished, after which the loader destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Melmemex.UI
{
    [AddComponentMenu("Melmemex/UI/Scene Master Scripts/Stage Loading Scene(PC)")]
    public class RH_CP_AssetLoaderPC : MonoBehaviour
    {
        /// <summary>
        /// Resources-relative root that queue entries and sound paths are appended to, e.g.
        /// "AssetBundleBuild/BuildSources/Characters/" followed by the character's prefab file
        /// name.
        /// </summary>
        const string resourcePath = @"AssetBundleBuild/BuildSources";

        RHSMainManager mainMgr;

        SelectedStageInfo stageInfo;

        LOAD_STATES loadingState;

        void ChangeLoadState(LOAD_STATES state)
        {
            switch (state)
            {
                case LOAD_STATES.LoadStart:
                    mainMgr.gameDataLoaded = false;
                    mainMgr.gameState = GAME_STATE.LOADING;
                    break;
                case LOAD_STATES.LoadFinished:
                    mainMgr.gameDataLoaded = true;
                    break;
            }
        }

        /// <summary>
        /// Start returns void here, so the load coroutine is started and left to run on its own.
        /// </summary>
        void Start()
        {
            StartCoroutine(LoadResources());
        }

        IEnumerator LoadResources()
        {
            // Init must finish first, because stageInfo, which the queue is built from, is only
            // assigned there.
            yield return StartCoroutine(Init());

            string[] LoadingQueue = new string[]{
                @"Background/" + MelmemexInfo.Game.BackgroundInfo.ResourceName[stageInfo.background],
                @"Characters/" + MelmemexInfo.Game.PlayerCharacterInfo.infoDict[stageInfo.character].prefebFilename,
                @"Managers/" + MelmemexInfo.Game.ManagerInfo.infoDict[stageInfo.manager].prefebFilename,
            };

            ChangeLoadState(LOAD_STATES.LoadStart);
            
            GameObject GameAsset = new GameObject("GameAssetPC");

            GameObject coreObj = Instantiate(Resources.Load<GameObject>("Prefebs/GameCore/GameCore")) as GameObject;
            coreObj.transform.parent = GameAsset.transform;

            foreach (string assetName in LoadingQueue)
            {
                // Each prefab is loaded and instantiated within the same frame; this path does no
                // shader re-resolution and no per-asset waiting.
                GameObject obj = Instantiate(Resources.Load<GameObject>(resourcePath + "/" + assetName)) as GameObject;

                // Unity's implicit bool conversion of an Object is false for null and for
                // destroyed objects.
                if (obj)
                {
                    obj.transform.parent = GameAsset.transform;
                }
            }

            yield return StartCoroutine(ParseNoteData());

            ChangeLoadState(LOAD_STATES.LoadFinished);

            Destroy(this.gameObject);
        }

        /// <summary>
        /// Nothing inside yields after the null check, so the whole loop runs in a single frame; a
        /// clip path that does not resolve leaves null at that index, since Resources.Load returns
        /// null.
        /// </summary>
        IEnumerator ParseNoteData()
        {
            if (this.stageInfo.songInfo == null)
            {
                yield break;
            }

            RHNoteParser[] parsedNotes = new RHNoteParser[this.stageInfo.songInfo.Length];
            AudioClip[] audioClips = new AudioClip[this.stageInfo.songInfo.Length];

            for (int i = 0; i < this.stageInfo.songInfo.Length; i++)
            {
                parsedNotes[i] = new RHNoteParser();
                parsedNotes[i].LoadNoteXml(this.stageInfo.songInfo[i].noteFileName);

                audioClips[i] = Resources.Load<AudioClip>(resourcePath + @"/Sound/MR/" + this.stageInfo.songInfo[i].soundFileName);
            }

            CAudio audioMgr = FindObjectOfType<CAudio>();
            CNote noteMgr = FindObjectOfType<CNote>();
            audioMgr.musicAudioClips = audioClips;
            audioMgr.songInfos = this.stageInfo.songInfo;
            noteMgr.parsedNotes = parsedNotes;
        }

        /// <summary>
        /// Unlike the bundle loader, this waits only for the manager and not for the asset bundle
        /// helper, since every asset comes from Resources.
        /// </summary>
        IEnumerator Init()
        {
            if (this.mainMgr == null)
            {
                this.mainMgr = RHSMainManager.Instance;
            }
            
            while (!this.mainMgr.isInitialized)
            {
                yield return null;
            }

            this.stageInfo = this.mainMgr.selectedStageInfo;

            yield break;
        }
    }

}
