/*
 * On each enable, starts a coroutine that waits for the UI manager to load before copying the
 * random-play character into the ranking selection. The list view is built at once, without
 * waiting for that coroutine.
 */
using UnityEngine;
using System.Collections;

public class RHUI_RankingModeManager : MonoBehaviour {


	public RHUI_RankingModeListView listView;

	// Use this for initialization
	void Awake () 
	{
	
	}
	
	void OnEnable()
	{
		StartCoroutine( EnableLoad() );
		
		listView.CreateRankingModeListView();
	}
	
	System.Collections.IEnumerator EnableLoad()
	{
		while( RHSMainManager.Instance.uiManagerLoaded == false) yield return null;
		
		// play selected character->ranking selected character
		RHUI_RankingCharacterSelectInfo.CurCharacter = RHUI_UIData.Instance.randomPlaySelectedCharacter;
	}

}
