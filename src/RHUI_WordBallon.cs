/*
 * Holds a word balloon object. Start caches the first UILabel found under it, inactive children
 * included. InactiveWordBallon hides the balloon, either directly or after duration seconds
 * through the DelayInActiveWordBallon coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHUI_WordBallon : MonoBehaviour 
{
	public GameObject			wordBallon;
	public List<Transform>		postionList;
	private UILabel				ballonLabel;
	private float				duration = 2.0f;
	
	void Start()
	{
		FindUILabelComponent();
	}
	
	void ActiveWordBallon(object value)
	{
	
	}
	
	IEnumerator DelayInActiveWordBallon()
	{
		yield return new WaitForSeconds(duration);
		
		InactiveWordBallon();
	}
	
	public void InactiveWordBallon()
	{
		if(wordBallon != null)
		{	
			wordBallon.SetActive(false);
		}
	}
	
	void FindUILabelComponent()
	{
		if(wordBallon != null)
		{
			UILabel[] labels = wordBallon.GetComponentsInChildren<UILabel>(true);
			
			if(labels.Length != 0)
			{	
				ballonLabel = labels[0];
			}
		}
	}	
}
