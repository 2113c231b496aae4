/*
 * Builds the play stage when the loader starts. Awake takes the RHSMainManager singleton, and
 * Start passes the selected songs, character, manager and background to the LoadStage coroutine.
 * LoadStage unloads unused assets and forces a collection, then flags loading. It additively loads
 * the battle scene and then the background scene, stores each song's parsed notes and music clip
 * in the AudioManager and NoteManager, and spawns the character and manager prefabs. Last, it
 * marks the data as loaded and destroys the GameStarter object. StoreDataToGameScene finds those
 * two managers by name, so it runs only after both scene loads.
 */
using UnityEngine;
using System.Collections;
using System;

public class RHStageLoader : MonoBehaviour 
{
	private RHSMainManager		mainMgr;
	
	void Awake()
	{
		// Cached in Awake so that Start, which runs later, can read selectedStageInfo.
		mainMgr = RHSMainManager.Instance;
	}
	
	void			Start()
	{
		SelectedStageInfo selectStageInfo = mainMgr.selectedStageInfo;
		StartCoroutine(LoadStage(selectStageInfo.songInfo, selectStageInfo.character, selectStageInfo.manager, selectStageInfo.background));
	}
	
	public IEnumerator LoadStage(SongInfo[] songInfos, CHARACTER character, MANAGER mananger, BACKGROUND background)
	{
		// 0.5초 기다리게 만든다.
		// 이전 씬에서 뭔가 일어나고 나서,
		// 프로텍션 아이큐 꺼진 다음부터 로딩이 일어나서 그런가.
		yield return new WaitForSeconds(0.5f);
		
		//캐쉬를 리셋합니다.
		AsyncOperation async = Resources.UnloadUnusedAssets();
		// Polls once per frame until the unload finishes, so the collection that follows runs on
		// the trimmed asset set.
		while (!async.isDone)
		{
			yield return null;
		}
		
		//프리픽스를 리셋합니다.
		System.GC.Collect();
		
		//로딩 중인 상태로 바꿉니다.
		ChangeLoadState(LOAD_STATES.LoadStart);
		
		//본전투 씬을 로드합니다.
		async = Application.LoadLevelAdditiveAsync("gameScene_renewal");

		// Additive loading keeps this loader's scene, and with it this coroutine, alive through
		// the load.
		while (!async.isDone)
		{
			yield return null;
		}
		
		// 배경을 로드합니다.
		async = Application.LoadLevelAdditiveAsync(background.ToString());
		// The BACKGROUND value's name is used as the scene name, so each enum member must match a
		// scene in the build.
		while (!async.isDone)
		{
			yield return null;
		}
		
		//노트와 음악 데이터를 가져와서 파싱을 전부 시키고, 노트 매니저와 오디오 매니저에 넘겨줍니다.
		ParseAndStoreData(songInfos);
		
		//캐릭터를 로드합니다.
		LoadCharacter(character);

		//아이템 매니져를 오브젝트로 배치시킵니다. 아이템이 없을 경우 기본 매니저가 로딩됩니다.
		LoadManager(mananger);
		

		//gameDataLoaded의 값이 true가 될 때 AssetLoad 씬에서 뜬 카메라의 비활성이 일어난다.
		ChangeLoadState(LOAD_STATES.LoadFinished);

		// Game Info 를 갖고 있는 오브젝트 제거. DontDestroyOnLoad 로 해서 다른 씬에도 생성되므로 지운다.
		Destroy(GameObject.FindWithTag("GameStarter"));
	}
	
	//캐릭터를 로딩합니다.
	GameObject		LoadCharacter(CHARACTER character)
	{
        // infoDict throws if the character has no entry. The path is Prefebs/Characters/ followed
        // by that entry's prefebFilename.
        string prefebName = "Prefebs/Characters/" + MelmemexInfo.Game.PlayerCharacterInfo.infoDict[character].prefebFilename;
		return Instantiate(Resources.Load(prefebName, typeof(GameObject))) as GameObject;
	}
	
	GameObject      LoadManager(MANAGER manager)
	{
        string managerFilename = "Prefebs/Managers/" + MelmemexInfo.Game.ManagerInfo.infoDict[manager].prefebFilename;
		return Instantiate(Resources.Load(managerFilename, typeof(GameObject))) as GameObject;
	}
	
	//파싱이 끝나 받은 RHNoteParser데이터와 AudioClip을 가지고, 매니져에 저장시킵니다.
	void			StoreDataToGameScene(RHNoteParser[] parsedNotes, AudioClip[] musicClips, SongInfo[] songInfos)
	{
		// 오디오 매니저에 노래들을 보낸다.
		CAudio audioMgr = GameObject.Find("AudioManager").GetComponent<CAudio>();
		
		// 노트 매니저에 파싱된 노트들을 저장한다.
		CNote noteMgr = GameObject.Find("NoteManager").GetComponent<CNote>();

		//1. 로딩된 음악 데이터를 저장시킵니다.
		audioMgr.musicAudioClips			= musicClips;
		// The clip, song info and parser arrays share indexes, so element i of each belongs to the
		// same song.
		audioMgr.songInfos					= songInfos;

		//2. 로딩된 노트파일 데이터를 저장 시킵니다.
		noteMgr.parsedNotes					= parsedNotes;
	}
	
	//데이터를 파싱해서, 노트매니저와, 오디오 매니저에 저장시킵니다.
	void			ParseAndStoreData(SongInfo[] songInfos)
	{
		RHNoteParser[]	parsedNotes		= new RHNoteParser[songInfos.Length];
		AudioClip[]		musicClips		= new AudioClip[songInfos.Length];
		
		for(int i = 0; i < songInfos.Length; i++)
		{
			parsedNotes[i]				= new RHNoteParser();
			// If a note file is missing, this parser logs it and keeps null arrays, but the song
			// still keeps its slot.
			parsedNotes[i].LoadNoteXml(songInfos[i].noteFileName);
			// Resources.Load returns null for a missing sound file, which leaves a null clip at
			// that index.
			musicClips[i]				= Resources.Load<AudioClip>(songInfos[i].soundFileName);
		}
		
		// 오디오 매니저와 노트 매니저에 저장시킨다.
		StoreDataToGameScene(parsedNotes, musicClips, songInfos);
	}
	
	void		ChangeLoadState(LOAD_STATES states)
	{
		// LoadStart also switches gameState to LOADING, while LoadFinished changes only the loaded
		// flag.
		switch(states)
		{
		case LOAD_STATES.LoadStart:
			mainMgr.gameDataLoaded				= false;
			mainMgr.gameState					= GAME_STATE.LOADING;
			break;
			
		case LOAD_STATES.LoadFinished:
			mainMgr.gameDataLoaded				= true;
			break;
		}
	}
}
