/*
 * On an Escape press while the window is not animating, plays the back button's click and sends
 * functionName to the optional target. It then sets the shared exit popup state to CLOSE and hides
 * this object.
 */
using UnityEngine;

public class RHUI_BackKeyToOptionPopup : MonoBehaviour 
{
	public GameObject 	windowObj;
	public GameObject 	backBtn;
	
	public GameObject 	messageTargetObj;
	public string 	functionName;
	
	void Update()
	{
		// if back button is pushed in close popup window
		if( Input.GetKeyDown(KeyCode.Escape) && windowObj.animation.isPlaying == false)
		{
			RHUI_ButtonSound buttonSoundCom = backBtn.GetComponent<RHUI_ButtonSound>();
			
			if( buttonSoundCom != null ) {
				buttonSoundCom.SendMessage("OnClick");
			}
			
			if( messageTargetObj != null ) {
				messageTargetObj.SendMessage( functionName );
			}
			
			RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;
			this.gameObject.SetActive(false);
		}
	}
}
