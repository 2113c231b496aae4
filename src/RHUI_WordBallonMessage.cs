/*
 * On click, if the chosen character is not enabled, sends noticeMessage boxed as an object to the
 * ActiveWordBallon handler on messageTarget.
 */
using UnityEngine;

public class RHUI_WordBallonMessage : MonoBehaviour
{
	public USER_SELCTED_CHARCTER character;
	public NOTICE_MESSAGE noticeMessage;
	

	public GameObject messageTarget;

	private void OnClick()
	{
		bool isCharacterEnabled = RHSMainManager.Instance.dataManager.GetEnableCharacter((CHARACTER)character);

		if(!isCharacterEnabled) 
		{
			object target = noticeMessage;

			messageTarget.SendMessage("ActiveWordBallon", target);
		}
	}
}
