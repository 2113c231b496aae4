/*
 * Shows one mode panel at a time. gameModeList is indexed by the UI_SCENE_STATE value, so its
 * order must match that enum, and stage loading is handed to the main manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex;
using Melmemex.Data;
using Melmemex.Components;
using Melmemex.Maincore;

public class RHUI_UISceneHandler : MonoBehaviour 
{
	public List<GameObject> gameModeList;

	public void ActiveGameMode(UI_SCENE_STATE currentState, UI_SCENE_STATE prevState) 
	{	
        // Default has no panel to hide, and re-entering the same state leaves its panel on.
        if (currentState != prevState && prevState != UI_SCENE_STATE.Default)
        {
			gameModeList[(int)prevState].SetActive(false);
        }

        gameModeList[(int)currentState].SetActive(true);	
	}
	
	public void LoadStage() 
	{
        // 스테이지 로드
        RHSMainManager.Instance.StartStage();
	}
	
	IEnumerator StartLoadingScreen()
	{
		yield return new WaitForSeconds(1.3f);
	}
}
