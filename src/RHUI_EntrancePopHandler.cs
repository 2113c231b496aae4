/*
 * Opens the entrance popup with one info panel, picked from InfoObjList by the InfoList index. In
 * the matching scene state it first hides the mode's word balloon. CloseEntrancePop hides the
 * popup and every panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_EntrancePopHandler : MonoBehaviour 
{
	/// <summary>
	/// Values index InfoObjList, so that list must hold the episode, practice and ranking panels in
	/// this order.
	/// </summary>
	enum InfoList
	{
		Episode = 0,
		Practice,
		Ranking
	}
	
	public GameObject			entrancePopObj;
	public List<GameObject>		InfoObjList;
	public RHUI_WordBallonManager	practiceModeWordballonManager;
	public RHUI_WordBallonManager	rankingModeWordballonManager;
	
	[HideInInspector]
	public static string		practiceModeMusicID = string.Empty;
	
	public void OpenEntrancePopEpisode()
	{
		SetActiveObject(true);
		InfoObjList[(int)InfoList.Episode].SetActive(true);
	}
	
	public void OpenEntrancePopPractice(string musicID, int episodeIndex)
	{
		if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay && practiceModeWordballonManager != null)
		{
			practiceModeWordballonManager.InActiveWordBallon();
		}
		
		// Static field, shared by every instance and kept after the popup closes.
		practiceModeMusicID = musicID;
		
		// Closing first hides any panel still active from an earlier open; the episode and ranking
		// openers do not do this.
		CloseEntrancePop();
		SetActiveObject(true);
		InfoObjList[(int)InfoList.Practice].SetActive(true);
	}
	
	public void OpenEntrancePopRanking()
	{
		if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay && rankingModeWordballonManager != null)
		{
			rankingModeWordballonManager.InActiveWordBallon();
		}
		
		SetActiveObject(true);
		InfoObjList[(int)InfoList.Ranking].SetActive(true);
	}
	
	public void SetActiveObject(bool isActive)
	{
		entrancePopObj.SetActive(isActive);
	}
	
	public void CloseEntrancePop()
	{
		SetActiveObject(false);
		
		foreach(GameObject obj in InfoObjList)
		{
			obj.SetActive(false);
		}
	}
}
