/*
 * When enabled, asks the main manager for this mode's ACTIVE_BUTTON state and turns the balloon
 * message on unless that state is Active. It then shows only the activeList entry at the state's
 * int value.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ModeButtonActive : MonoBehaviour
{
	public UI_SCENE_STATE modeButtonState;
	public List<GameObject> activeList = null;
	public RHUI_WordBallonMessage ballonMessage;
	[HideInInspector]
	public ACTIVE_BUTTON activeState;

	void OnEnable()
	{
		// 解放情報を元に各自answer設定
		activeState = RHSMainManager.Instance.GetGameModeActive(modeButtonState);

		ActiveButtonMessage();
		ActiveModeButton();
	}

	private void ActiveModeButton()
	{
		if (activeList.Count == 0)
		{
			return;
		}

		foreach (var obj in activeList)
		{
			obj.SetActive(false);
		}

		// activeList must hold an entry at every ACTIVE_BUTTON value that GetGameModeActive can
		// return.
		activeList[(int)activeState].SetActive(true);
	}

	private void ActiveButtonMessage()
	{
		if (activeState == ACTIVE_BUTTON.Active)
		{
			ballonMessage.enabled = false;
		}
		else
		{
			ballonMessage.enabled = true;
		}
	}
}
