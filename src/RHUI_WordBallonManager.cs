/*
 * Shows one word balloon at a time, tracked in a static field shared by every manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_WordBallonManager : MonoBehaviour 
{
	public static GameObject curWordBallon;

	public List<GameObject> wordBallonList;
	
	/// <summary>
	/// RHUI_WordBallonMessage calls this through SendMessage with a boxed NOTICE_MESSAGE. It hides
	/// the current balloon and shows the first listed balloon that matches, and does nothing when
	/// no balloon matches.
	/// </summary>
	private void ActiveWordBallon(object value)
	{
		NOTICE_MESSAGE wordBallonState = (NOTICE_MESSAGE)value;

		foreach(GameObject wordBallonObj in wordBallonList)
		{
			RHUI_WordBallonInfo wordBallon
				= wordBallonObj.GetComponent<RHUI_WordBallonInfo>();

			if(wordBallon != null && wordBallon.wordBallonInfo == wordBallonState)
			{
				if(curWordBallon != null)
				{
					curWordBallon.SetActive(false);
				}

				wordBallonObj.SetActive(true);
				curWordBallon = wordBallonObj;
				return;
			}
		}
	}
	
	public void InActiveWordBallon()
	{
		foreach(GameObject wordBallon in wordBallonList)
		{
			wordBallon.SetActive(false);
		}
	}
}
