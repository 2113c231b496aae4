/*
 * Extends the character-select button message with a target object and empty enable and click
 * handlers.
 */
using UnityEngine;

public class RHUI_RankingCharacterSelectMessage : RHUI_CharacterSelectButtonMessage 
{

	public GameObject target;
	
	void OnEnable()
	{
	}
	
	void OnClick()
	{
	}
}
