/*
 * Toggles the in-game pause overlay and opens its sub-popups. Objects in enabledObjectList are
 * hidden while the overlay and its typography show, and shown again when it closes. Each popup
 * opener first hides every entry of popupList, so only one stays visible, and settings go through
 * the popup manager instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.UI;

public class RHUI_PauseScreen : MonoBehaviour 
{
	public GameObject pauseButton;
	public GameObject gageInfo;
	public GameObject score;
	public GameObject combo;
	public GameObject musicInfo;
	public GameObject pauseScreen;
	public GameObject pauseTypo;
	public List<GameObject> popupList;
	
	/// <summary>
	/// Restart and Exit serve as indexes into popupList, so the list must hold the restart popup at
	/// 0 and the exit popup at 1.
	/// </summary>
	private enum INGAME_POPUP
	{
		Restart,
		Exit,
		Setting,
		MaxValue,
		Default,
	}
	
	List<GameObject> enabledObjectList;

	void Start () 
	{
		enabledObjectList = new List<GameObject>(){pauseButton};
	}
	
	public void EnabledPauseScreen(bool isEnable)
	{
		foreach( GameObject iter in enabledObjectList)
		{
			
			iter.SetActive(!isEnable);
		}
		pauseScreen.SetActive(isEnable);
		pauseTypo.SetActive(isEnable);
	}

	private void OpenRestartPopup()
	{
		InactivePopupList();
		popupList[(int)INGAME_POPUP.Restart].SetActive(true);
		

	}
	
	private void OpenExitPopup()
	{
		InactivePopupList();
		popupList[(int)INGAME_POPUP.Exit].SetActive(true);
	}
	
	private void OpenSettingPopup()
	{
		InactivePopupList();
		PopupWindowContentsInfo popupInfo = new PopupWindowContentsInfo();
		popupInfo.type = PopupWindowType.Option;
		RHSMainManager.Instance.popupWindowMananger.Enqueue(popupInfo, PopupWindowQueueType.Immediatly);
	}
	
	private void InactivePopupList()
	{
		foreach(GameObject iter in popupList)
		{
			iter.SetActive(false);
		}
	}

}
