/*
 * Switches between two button objects in buttonList, showing the one at the Play index (0) or the
 * Paues index (1) and hiding the other; the list needs at least two entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_JukeboxButtonActive : MonoBehaviour
{
	private enum JUKEBOX_BUTTON
	{
		Play,
		Paues,
		MaxValue,
		Default = 3,
	}
	public List<GameObject> buttonList;

	public void ActivePlayButton()
	{
		buttonList[(int)JUKEBOX_BUTTON.Play].SetActive(true);
		buttonList[(int)JUKEBOX_BUTTON.Paues].SetActive(false);
	}
	
	public void ActivePauseButoon()
	{
		buttonList[(int)JUKEBOX_BUTTON.Play].SetActive(false);
		buttonList[(int)JUKEBOX_BUTTON.Paues].SetActive(true);
	}

}
