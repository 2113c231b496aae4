/*
 * Forwards each Escape press to the result close handler as an OnClick message.
 */
using UnityEngine;

public class RHUI_BackKeyToResult : MonoBehaviour 
{
	public RHUI_ResultCloseMessage	resultCloseMsg;

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			resultCloseMsg.SendMessage("OnClick");
		}
	}
}
