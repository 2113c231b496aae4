/*
 * Goes on a popup window. While the window is enabled it sets the back-button manager's UI state
 * to sendState, and Escape sends each configured target its message once per enable. On disable it
 * restores the state recorded on enable, or customState instead.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/UI/Back Button Window")]
public class RHUI_BackButtonComponent : MonoBehaviour
{
	public bool restoreStateWhenClose = true;
	public IN_GAME_UI_STATE sendState = IN_GAME_UI_STATE.Popup;
	public bool customRestoreState = false;
	public IN_GAME_UI_STATE customState = IN_GAME_UI_STATE.Popup;
	public RHUI_BackButtonComponent.BackButtonTargetObj[] messageTargetObjects;
	public RHUI_BackButtonManager	backBtnManager;
	
	IN_GAME_UI_STATE preState;
	bool messageSent = false;

	[System.Serializable]
	public class BackButtonTargetObj
	{
		public GameObject targetObject;
		public string messageToSend = "CloseTween";
	}
	
	void OnEnable ()
	{
		// Must be read before SetUIState below overwrites currentState.
		if(restoreStateWhenClose)
			preState = backBtnManager.currentState;
		
        backBtnManager.SetUIState( sendState );
        messageSent = false;
	}

	void OnDisable ()
	{
		if(restoreStateWhenClose)
        {
            if (!customRestoreState)
            {
                backBtnManager.currentState = preState;
            }
            else
            {
                backBtnManager.currentState = customState;
            }
        }
			
	}

	void OnBackButton ()
	{
		foreach(BackButtonTargetObj btnObj in messageTargetObjects)
		{
		
			// Targets with an empty message or no object are skipped; messageSent changes only
			// after the loop, so every valid target still gets its message.
			if( btnObj.messageToSend != string.Empty &&
				btnObj.targetObject != null 		&&
				messageSent == false )
			{
				btnObj.targetObject.SendMessage(btnObj.messageToSend);
			}
		}
		messageSent = true;
	}
	// Update is called once per frame
	void Update () {
        // messageSent blocks repeat presses until the window is disabled and enabled again.
        if (Input.GetKeyDown(KeyCode.Escape) && !messageSent)
        {
            OnBackButton();
        }
	}
}
