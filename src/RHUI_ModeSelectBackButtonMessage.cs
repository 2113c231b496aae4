/*
 * Forwards a click to the mode select manager's GoBack.
 */
using UnityEngine;

public class RHUI_ModeSelectBackButtonMessage : MonoBehaviour 
{
	public RHUI_ModeSelectManager mgr;
	void OnClick()
	{
		mgr.GoBack();
	}
}
