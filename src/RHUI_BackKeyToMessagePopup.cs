using UnityEngine;

public class RHUI_BackKeyToMessagePopup : MonoBehaviour 
{
	public GameObject 				windowObj;
	public GameObject 				closeBtn;
	public RHUI_MessagePopup		msgPopup;

	void Update()
	{
		// if back button is pushed in close popup window
		if( Input.GetKeyDown(KeyCode.Escape) && windowObj.activeSelf == true && windowObj.animation.isPlaying == false)
		{
			UIButtonMessage buttonMsgCom = closeBtn.GetComponent<UIButtonMessage>();
			
			// if close popup	
			if( buttonMsgCom != null )
			{
				buttonMsgCom.SendMessage("OnClick");
			}
		}
	}
}
