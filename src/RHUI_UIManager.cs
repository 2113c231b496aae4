/*
 * Drives the lobby scene. On start it shows the result screen after a finished play, returns to
 * the previous mode after an aborted one, or otherwise opens mode selection, and it sets up
 * interstitial ads for users without the premium pack. Scene state is kept in static fields, so it
 * survives the level load into gameplay and back. DelayedGoGamePlay sets isGamePlay before
 * starting a stage, and Start reads and clears that flag when the lobby loads again. Mode switches
 * pass the old and new state to the scene handler, which swaps the visible panels, and selections
 * are written through RHUI_UIData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex;
using Melmemex.Components;
using Melmemex.UI;
using Melmemex.Purchase;
using Melmemex.Data;
using Melmemex.Info;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

public class RHUI_UIManager : MonoBehaviour
{
	/// <summary>
	/// Default means that no mode panel has been shown yet, which tells the scene handler there is
	/// no previous panel to hide.
	/// </summary>
	private static UI_SCENE_STATE currentSceneState = UI_SCENE_STATE.Default;

	/// <summary>
	/// Only DelayedGoGamePlay sets this and only Start clears it, which makes it the signal that
	/// the lobby was reloaded after a stage.
	/// </summary>
	private static bool isGamePlay;

	public static UI_SCENE_STATE CurrentSceneState 
	{ 
		get { return currentSceneState; } 
		set { currentSceneState = value;} 
	}

	public static bool IsGamePlay  
	{
		get { return isGamePlay; } 
	}

	public RHUI_UISceneHandler sceneHandler;
	public RHUI_ResultHandler resultHandler;
	public RHUI_SystemServicesButtons systemServiceButtons;
	public GameObject messagePopup;
	public RHUI_UserPlayCount userPlayCounter;
	/// <summary>
	/// True while an interstitial requested from the result screen is pending; Update polls the ad
	/// manager until it reports the ad opened and then returns to the lobby.
	/// </summary>
	private bool isIADSOpen = false;

	void Awake()
	{
        AudioListener.pause = false;
        RHSMainManager.Instance.uiManagerLoaded = true;
	}

	void InitState ()
	{
	}

	void OnEnable()
	{
		Debug.Log(CurrentSceneState.ToString());	
	}

	void Start()
	{
		// An aborted play skips the result screen and goes straight back to the mode that was
		// active; the early return also skips ad initialisation.
		if(IsGamePlay && RHSMainManager.Instance.playAborted)
		{
			isGamePlay = false;
			GoLobby(CurrentSceneState);
            return;
		}
		
		if(IsGamePlay)
		{
			isGamePlay = false;
			GoResult(); 
		}
		else
		{
			GoModeSelectScene();
		}

        RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
        // Premium-pack owners get no interstitials, so the ad manager is never initialised for
        // them.
        if (inventory.PremiumPack == true)
            return;

        AdMobManager admob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
        admob.InitailizeInterstitialsAds();

	}
 
	void OnApplicationFocus(bool focus)
	{
		// Losing focus saves the selections the same way quitting does, because a mobile app can
		// be ended in the background without OnApplicationQuit running.
		if(focus == false)
		{
			OnApplicationQuit();
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Pausing saves the selections for the same reason that losing focus does.
		if(pause == true)
		{
			OnApplicationQuit();
		}
	}

	void OnApplicationQuit()
	{
		RHUI_UIData.Instance.SaveToFile();
	}

	void GoModeSelectScene ()
	{
		systemServiceButtons.SetActive(false);

		// The old state is captured before it is overwritten so the handler can hide that state's
		// panel.
		UI_SCENE_STATE beforeState = CurrentSceneState;
		SetNowState(UI_SCENE_STATE.ModeSelect);

		sceneHandler.ActiveGameMode(CurrentSceneState, beforeState);
	}


	void GoGameMode(UI_SCENE_STATE targetState)
	{
		// States other than the three play modes change no panel; they only reach the notice popup
		// call.
		switch(targetState)
		{
		case UI_SCENE_STATE.Episode:	
			GoStroyMode();
			break;
		case UI_SCENE_STATE.TrackPlay:
			GoTrackPlayMode();
			break;
		case UI_SCENE_STATE.RandomPlay:
			GoRandomPlayMode();
			break;
		}
		ActiveNoticePopup();
	}

	void GoStroyMode ()
	{
		systemServiceButtons.SetActive(true);
		
		UI_SCENE_STATE beforeState = CurrentSceneState;	
		SetNowState(UI_SCENE_STATE.Episode);
		
		sceneHandler.ActiveGameMode(CurrentSceneState, beforeState);
		// For Episode this persists nothing; the story channel and episode are saved when a stage
		// starts.
		SaveCurrentSceneData(); 
	}	

	void GoTrackPlayMode()
	{
		systemServiceButtons.SetActive(true);
		
		UI_SCENE_STATE beforeState = CurrentSceneState;
		SetNowState(UI_SCENE_STATE.TrackPlay);
		
		sceneHandler.ActiveGameMode(CurrentSceneState, beforeState);
		SaveCurrentSceneData();
	}

	void GoRandomPlayMode()
	{
		systemServiceButtons.SetActive(true);
		
		UI_SCENE_STATE beforeState = CurrentSceneState;
		SetNowState(UI_SCENE_STATE.RandomPlay);
		
		sceneHandler.ActiveGameMode(CurrentSceneState, beforeState);
		SaveCurrentSceneData();
	}


	void GoCreditScene ()
	{		
		Application.LoadLevel("Credit");
	}

	void GoResult ()
	{		
		Debug.Log(CurrentSceneState.ToString());
		resultHandler.ActiveResultScreen(CurrentSceneState, true);
	}
	void GoGamePlay ()
	{
		// The 2.5 s delay runs through Invoke, so CancelInvoke or destroying this object before
		// then stops the stage from starting.
		Invoke("DelayedGoGamePlay", 2.5f);
	}
	void DelayedGoGamePlay()
	{
		// This is set before the stage loads so that Start knows a play happened when the lobby
		// comes back.
		isGamePlay = true;
		RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;

        AdMobManager admob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();

        // Plays are counted toward interstitials only while GetStageLockState(1, 3, 1) reports
        // UNLOCK; before that the counter stays unchanged.
        Melmemex.Info.STAGE_LOCK_STATE state = RHSMainManager.Instance.Info_State.GetStageLockState(1, 3, 1);

        if (state == Melmemex.Info.STAGE_LOCK_STATE.Unlocked)
            admob.playCounter.PlayCount++;

		if(CurrentSceneState == UI_SCENE_STATE.Episode)
		{
            RHUI_UIData.Instance.SaveStoryMode(RHUI_ChannelInfo.CurrentChannel, RHUI_Episode.curEpState);
            RHUI_UIData.Instance.SaveToFile();

            // The selection enums are zero-based and the stage API takes one-based numbers, so
            // each value is shifted up by one: channel 0, episode 2 and stage 0 start chapter 1,
            // episode 3, stage 1.
            int chapter = (int)RHUI_ChannelInfo.CurrentChannel + 1;
            int episode = (int)RHUI_Episode.curEpState + 1;
            int stage = (int)RHUI_StageInfo.CurrentStage + 1;

            RHSMainManager.Instance.StartStoryStage(chapter, episode, stage);	
		}
		else if(CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
            int characterNo = (int)RHUI_PracticeCharacterSelectInfo.CurCharacter;
            // The character is converted through its integer value, so USER_SELCTED_CHARCTER and
            // CHARACTER must list the characters in the same order.
            CHARACTER character = (CHARACTER)characterNo;
            
            RHUI_UIData.Instance.SaveTrackPlay(RHUI_PracticeCharacterSelectInfo.CurCharacter, RHUI_EntrancePopHandler.practiceModeMusicID);
            RHUI_UIData.Instance.SaveToFile();
			RHSMainManager.Instance.StartTrackPlay(character, RHUI_EntrancePopHandler.practiceModeMusicID);
		}
        else if (currentSceneState == UI_SCENE_STATE.RandomPlay)
        {
            int characterNo = (int)RHUI_RankingCharacterSelectInfo.CurCharacter;
            CHARACTER character = (CHARACTER)characterNo;

            RHUI_UIData.Instance.SaveRandomPlay(RHUI_RankingCharacterSelectInfo.CurCharacter);
            RHUI_UIData.Instance.SaveToFile();
            // Random play always starts on Shuffle difficulty, whatever else was selected.
            RHSMainManager.Instance.StartRandomStage(character, LEVEL_OF_DIFFICULTY.Shuffle);
        }
        else
        {
            // Any state that is not a play mode falls back to the scene handler's generic stage
            // start.
            sceneHandler.LoadStage();
        }
	}

	void GoLobbyFromResult()
	{
        // The result screen is always closed here; the only question is whether the return to the
        // lobby happens now or after an interstitial.
        RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
        if (inventory.PremiumPack == true)
        {
            resultHandler.ActiveResultScreen(CurrentSceneState, false);
            GoLobby(CurrentSceneState);
            return;
        }

        AdMobManager admob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
        Melmemex.Info.STAGE_LOCK_STATE state = RHSMainManager.Instance.Info_State.GetStageLockState(1, 3, 1);
        if (state == Melmemex.Info.STAGE_LOCK_STATE.Unlocked)
        {
            // Past 25 counted plays no interstitials are shown; at counts 5, 10, 15, 20 and 25 one
            // is shown. For example, the result of the fifth counted play shows an ad, and the sixth
            // goes straight back to the lobby.
            if (admob.playCounter.PlayCount > RHUI_UserPlayCount.MAX_PLAY_COUNT_TO_SHOW_AD)
            {
                resultHandler.ActiveResultScreen(CurrentSceneState, false);
                GoLobby(CurrentSceneState);
            }
            else
            {
                if (admob.playCounter.PlayCount == 5 || admob.playCounter.PlayCount == 10 || admob.playCounter.PlayCount == 15 || admob.playCounter.PlayCount == 20 || admob.playCounter.PlayCount == 25)
                {
                    resultHandler.ActiveResultScreen(CurrentSceneState, false); // result off
                    // The lobby is not re-entered here; Update does that once the ad manager
                    // reports the ad opened.
                    isIADSOpen = true;
                    admob.DisplayInterstitialsAds();
                }
                else
                {
                    resultHandler.ActiveResultScreen(CurrentSceneState, false);
                    GoLobby(CurrentSceneState);
                }
            }
        }
        else
        {
            resultHandler.ActiveResultScreen(CurrentSceneState, false);
            GoLobby(CurrentSceneState);
        }
	}

    void Update ()
    {
        if (isIADSOpen)
        {
            AdMobManager admob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();

            if (admob.IsIADOpened == true)
            {
                GoLobby(CurrentSceneState);
                // Both flags are cleared so that the return to the lobby happens only once per ad.
                admob.IsIADOpened = false;
                isIADSOpen = false;
            }
        }
    }

	void GoLobby (UI_SCENE_STATE state)
	{
		GoGameMode(state);
	}


	void SaveCurrentSceneData() 	// processing game mode click
	{
        if (CurrentSceneState == UI_SCENE_STATE.Episode)
        {
          
        }
        else
        {
            RHUI_UIData.Instance.SaveGameMode(CurrentSceneState);
        }
		
	}

	void InitState (UI_SCENE_STATE state)
	{
		currentSceneState = state;
	}

	void SetNowState(UI_SCENE_STATE nowState)
	{
		currentSceneState = nowState;
	}

	void ActiveNoticePopup()
	{
		StartCoroutine(OpenMessagePopup());
	}

	IEnumerator OpenMessagePopup()
	{
		if(CurrentSceneState == UI_SCENE_STATE.Episode)
		{
            yield return new WaitForSeconds(0.0f);
		}
		else if(CurrentSceneState != UI_SCENE_STATE.Episode)
		{
			yield return new WaitForSeconds(0.4f);
		}
    }
}
