/*
 * Builds the playable stage from asset bundles. It waits for RHSMainManager and its asset bundle
 * helper to finish initializing, then reads the selected stage. It instantiates the GameCore
 * prefab from Resources, followed by the background, character and manager prefabs loaded from
 * bundles, all parented under a new "GameAsset" object. Each bundle instance has its renderers'
 * shaders re-resolved by FixShader, then ParseNoteData builds note parsers and audio clips for
 * every song and hands them to the scene's CAudio and CNote. The manager's gameDataLoaded flag
 * stays false from LoadStart until LoadFinished, after which this loader destroys its own
 * GameObject.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Melmemex.UI
{
    [AddComponentMenu("Melmemex/UI/Scene Master Scripts/Stage Loading Scene(Android)")]
    public class RH_CP_AssetLoader : MonoBehaviour
    {
        RHSMainManager mainMgr;

        SelectedStageInfo stageInfo;

        LOAD_STATES loadingState;

        /// <summary>
        /// Mirrors the load phase onto the shared manager: LoadStart clears gameDataLoaded and sets
        /// the game state to LOADING, LoadFinished sets gameDataLoaded, and any other state changes
        /// nothing.
        /// </summary>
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
        /// Returning IEnumerator makes Unity run Start as a coroutine, so the whole load chain
        /// below spreads over several frames.
        /// </summary>
        IEnumerator Start()
        {
            yield return StartCoroutine(LoadResources());
        }

        IEnumerator LoadResources()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }

            // Both waits poll once per frame with no timeout; the bundle helper must be ready
            // before LoadAsset is called further down.
            while (!mainMgr.isInitialized)
            {
                yield return null;
            }

            while (!mainMgr.assetBundleHelper.isInitialized)
            {
                yield return null;
            }

            stageInfo = mainMgr.selectedStageInfo;

            // Queue order is background, character, manager; each entry is a bundle asset name
            // looked up through the selected stage's background, character and manager values.
            string[] LoadingQueue = new string[]{
                MelmemexInfo.Game.BackgroundInfo.ResourceName[stageInfo.background],
                MelmemexInfo.Game.PlayerCharacterInfo.infoDict[stageInfo.character].prefebFilename,
                MelmemexInfo.Game.ManagerInfo.infoDict[stageInfo.manager].prefebFilename,
            };

            // Set before anything is instantiated, so the manager reports LOADING with
            // gameDataLoaded false for the whole build.
            ChangeLoadState(LOAD_STATES.LoadStart);

            GameObject GameAsset = new GameObject("GameAsset");

            // GameCore is loaded from Resources rather than a bundle and is created before any
            // bundle prefab, directly under GameAsset.
            GameObject coreObj = Instantiate(Resources.Load<GameObject>("Prefebs/GameCore/GameCore")) as GameObject;
            coreObj.transform.parent = GameAsset.transform;

            foreach (string assetName in LoadingQueue)
            {
                // The callback below captures this copy, so its error message names the asset
                // being loaded in this iteration.
                string loadingAssetName = assetName;
                GameObject obj = null;

                // Yielding the helper's return value suspends this coroutine until the load
                // completes; the callback instantiates the loaded object, and a null result throws
                // inside the callback.
                yield return mainMgr.assetBundleHelper.LoadAsset(loadingAssetName, (result) =>
                    {
                        if (result == null)
                        {
                            throw new Exception(string.Format("{0} : Loading Error on {1}", name, loadingAssetName));
                        }
                        obj = Instantiate(result) as GameObject;
                    }
                   );

                // obj stays null if the callback never assigned it, and then the asset is neither
                // parented nor shader-fixed.
                if (obj != null)
                {
                    obj.transform.parent = GameAsset.transform;
                    // FixShader yields once per renderer, so a prefab with 12 renderers delays the
                    // next queued asset by about 12 frames.
                    yield return StartCoroutine(FixShader(obj));
                }
            }

            yield return StartCoroutine(ParseNoteData());

            ChangeLoadState(LOAD_STATES.LoadFinished);

            // Only the loader's own GameObject is removed; GameAsset is a separate root object and
            // stays in the scene.
            Destroy(this.gameObject);
            yield break;
        }

        /// <summary>
        /// With a null songInfo nothing is handed to CAudio or CNote. Otherwise, for each index,
        /// the note XML is parsed into a new RHNoteParser and the sound is loaded from a bundle,
        /// waiting for each load before moving to the next index.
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

                yield return mainMgr.assetBundleHelper.LoadAsset(this.stageInfo.songInfo[i].soundFileName,
                        (result) =>
                        {
                            if (result == null)
                            {
                                throw new Exception(string.Format("{0} : Error on loading audiclip {1}.", name, stageInfo.songInfo[i].soundFileName));
                            }

                            // An object that is not an AudioClip leaves null in this slot, because
                            // the as cast yields null.
                            audioClips[i] = result as AudioClip;
                        }
                    );

            }

            while (audioClips.Length != this.stageInfo.songInfo.Length)
            {
                yield return null;
            }

            // Both components must exist among the loaded scene objects by now; a missing one
            // makes FindObjectOfType return null and the assignments below throw.
            CAudio audioMgr = FindObjectOfType<CAudio>();
            CNote noteMgr = FindObjectOfType<CNote>();
            audioMgr.musicAudioClips = audioClips;
            audioMgr.songInfos = this.stageInfo.songInfo;
            noteMgr.parsedNotes = parsedNotes;
        }

        void OnAssetLoadComplete(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                GameObject resultObj = Instantiate(obj) as GameObject;
                StartCoroutine(this.FixShader(resultObj));
            }
        }

        /// <summary>
        /// Re-resolves each renderer's shader by name with Shader.Find and assigns the result.
        /// Renderers using "Particles/Additive" instead get an RH_ResetMaterail component, and a
        /// name that Shader.Find cannot resolve leaves the shader unchanged. Reading
        /// render.material gives each renderer its own material instance. The coroutine yields once
        /// per renderer.
        /// </summary>
        IEnumerator FixShader(GameObject obj)
        {
            Renderer[] renderArray = obj.GetComponentsInChildren<Renderer>();

            foreach (Renderer render in renderArray)
            {
                string shaderName = render.material.shader.name;
                Shader newShader = Shader.Find(shaderName);
                if (shaderName == "Particles/Additive")
                {
                    render.gameObject.AddComponent<RH_ResetMaterail>();
                }
                else if (newShader != null)
                {
                    render.material.shader = newShader;
                }

                yield return null;
            }
        }


        void PrintDebug(object obj)
        {
        }
    }

}
