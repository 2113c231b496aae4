/*
 * On an Escape press, when no delayed click is pending and the play button is not animating, plays
 * the close button's click, marks the exit popup state as closed and hides this popup.
 */
using UnityEngine;

public class RHUI_BackKeyToEntrancePopup : MonoBehaviour 
{
	public GameObject 				playBtn;
	public GameObject 				closeBtn;
	public RHUI_DelayFromOnClick	delayFromOnClick;
	
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape) && delayFromOnClick.isPushed == false && playBtn.animation.isPlaying == false) {
			RHUI_ButtonSound buttonSoundCom = closeBtn.GetComponent<RHUI_ButtonSound>();
			if( buttonSoundCom != null ) {
				buttonSoundCom.SendMessage("OnClick");
			}
			
			RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;
			this.gameObject.SetActive(false);
		}
	}
}
