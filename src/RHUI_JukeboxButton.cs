/*
 * On click, sends the configured message to targetObject, then hides its mark sprites and turns
 * off its BoxCollider. The button takes no further clicks until ActiveButton turns both back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_JukeboxButton : MonoBehaviour
{
	public List<GameObject>	buttonMarkSprites;
	public GameObject	targetObject;
	public string		function;
	
	private BoxCollider boxColider;
	
	void Start()
	{
		boxColider = this.gameObject.GetComponent<BoxCollider>();
	}
	
	void OnClick()
	{
		targetObject.SendMessage(function);
		InActiveButton();
	}
	
	public void ActiveButton()
	{
		foreach(GameObject obj in buttonMarkSprites)
		{
			obj.SetActive(true);
		}
		
		if(boxColider != null)
		{
			boxColider.enabled = true;
		}
	}
	
	public void InActiveButton()
	{
		foreach(GameObject obj in buttonMarkSprites)
		{
			obj.SetActive(false);
		}
		
		if(boxColider != null)
		{
			boxColider.enabled = false;
		}
	}
}
