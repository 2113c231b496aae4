/*
 * When the stage starts, reads the selected stage from the RHSMainManager singleton and starts a
 * coroutine. The coroutine unloads unused assets, forces a garbage collection, then additively
 * loads gameScene_renewal and the background scene, hands the parsed charts and clips to CAudio and
 * CNote, spawns the character and manager, and marks the data loaded. ChangeLoadState holds the
 * same loading-flag transitions as RHStageLoader, where LoadStart also sets gameState to LOADING.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Melmemex.Components
{
    [AddComponentMenu("Melmemex/Game Core/Stage Loader - Release")]
    public class RH_CP_StageLoader : MonoBehaviour
    {
        private RHSMainManager	mainMgr;

        void Awake()
        {
            // Cached in Awake so that Start can read selectedStageInfo.
            mainMgr = RHSMainManager.Instance;
        }

        void Start()
        {
            SelectedStageInfo selectStageInfo = mainMgr.selectedStageInfo;
            StartCoroutine( LoadStage( selectStageInfo.songInfo, selectStageInfo.character, selectStageInfo.manager, selectStageInfo.background ) );
        }

        IEnumerator LoadStage ( SongInfo[] songInfoArray, CHARACTER character, MANAGER manager, BACKGROUND background )
        {
            // 캐시 리셋.
            yield return ResetSystemCache();
            ChangeLoadState( LOAD_STATES.LoadStart );
            
            //본전투 씬을 로드합니다.
            AsyncOperation async = Application.LoadLevelAdditiveAsync( "gameScene_renewal" );
            while ( !async.isDone )
            {
                yield return null;
            }

            async = Application.LoadLevelAdditiveAsync( background.ToString() );
            while ( !async.isDone )
            {
                yield return null;
            }

            RHNoteParser[] parsedNotes = new RHNoteParser[ songInfoArray.Length ];
            AudioClip[] musicClips = new AudioClip[ songInfoArray.Length ];
            for ( int i = 0; i < songInfoArray.Length; i++ )
            {
                parsedNotes[i] = new RHNoteParser();
                parsedNotes[i].LoadNoteXml( songInfoArray[i].noteFileName );
                musicClips[i] = Resources.Load<AudioClip>( songInfoArray[i].soundFileName );
            }
            CAudio audioMgr = FindObjectOfType<CAudio>();
            audioMgr.musicAudioClips = musicClips;
            audioMgr.songInfos = songInfoArray;
            FindObjectOfType<CNote>().parsedNotes = parsedNotes;

            Instantiate( Resources.Load( "Prefebs/Characters/" + MelmemexInfo.Game.PlayerCharacterInfo.infoDict[character].prefebFilename ) );
            Instantiate( Resources.Load( "Prefebs/Managers/" + MelmemexInfo.Game.ManagerInfo.infoDict[manager].prefebFilename ) );
            ChangeLoadState( LOAD_STATES.LoadFinished );
        }

        IEnumerator ResetSystemCache()
        {
            //캐쉬를 리셋합니다.
            AsyncOperation async = Resources.UnloadUnusedAssets();
            // Polls once per frame until the unload finishes, so the collection that follows runs
            // afterwards.
            while ( !async.isDone )
            {
                yield return null;
            }

            //프리픽스를 리셋합니다.
            System.GC.Collect();
        }

        void ChangeLoadState ( LOAD_STATES state )
        {
            switch ( state )
            {
            //로딩 중인 상태로 바꿉니다.
                case LOAD_STATES.LoadStart :
                    mainMgr.gameDataLoaded = false;
                    mainMgr.gameState = GAME_STATE.LOADING;
                    break;

            //gameDataLoaded의 값이 true가 될 때 AssetLoad 씬에서 뜬 카메라의 비활성이 일어난다.
                case LOAD_STATES.LoadFinished :
                    mainMgr.gameDataLoaded = true;
                    break;
            }
        }
    }
}
