/*
 * On click, passes this button's character as a boxed object to messageTarget's SelectCharacter,
 * but only when the data manager reports that character enabled.
 */
using UnityEngine;

public class RHUI_CharacterSelectMessage : MonoBehaviour 
{
	public USER_SELCTED_CHARCTER character;
	public GameObject messageTarget;

	void OnClick () 
	{
        bool isEnable = RHSMainManager.Instance.dataManager.GetEnableCharacter((CHARACTER)character);

		if(isEnable)
		{
            messageTarget.SendMessage("SelectCharacter", character);
        }
	}
}
