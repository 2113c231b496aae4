/*
 * On every enable, shows this object's sprite only when the data manager reports the character
 * enabled, so the sprite reflects the current state each time it appears; a missing UISprite is
 * logged and nothing changes.
 */
using UnityEngine;

public class RHUI_SetActiveTVButtonSprite : MonoBehaviour 
{
	private UISprite enableTVButtonSprite;
	
	
	public CHARACTER character;
	
	void OnEnable()
	{
		enableTVButtonSprite = gameObject.GetComponent<UISprite>();
		
		if(enableTVButtonSprite != null)
		{
			SetActiveTVButtonSprite();
			return;
		}
		else
		{
			Debug.Log("ERROR!!! UISprite is NULL!");
			return;
		}
	}
	
	void SetActiveTVButtonSprite()
	{
        bool isEnable = RHSMainManager.Instance.dataManager.GetEnableCharacter(character);

		if(isEnable)
		{
			enableTVButtonSprite.enabled = true;
		}
		else
		{
			enableTVButtonSprite.enabled = false;
		}
	}
}
