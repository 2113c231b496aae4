/*
 * Hides tutorial overlays: ActiveTutorial calls InactiveTutorial, which deactivates every listed
 * tutorial object and the touch blocker and clears isActiveTutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_Tutorial : MonoBehaviour 
{
	public List<GameObject> TutorialObjList;
	public GameObject touchProtect;	
	public List<GameObject> targetObjTransform;

	/// <summary>
	/// The field is hidden from the Inspector but stays public, so other scripts can read whether a
	/// tutorial is showing.
	/// </summary>
	[HideInInspector]
	public bool isActiveTutorial = false;
	
	private NOTICE_MESSAGE curTutorial;
	private Vector3 originColliderCenter;

	public void ActiveTutorial (NOTICE_MESSAGE tutorial)
	{
		InactiveTutorial();
	}
	
	void SetTutorial(NOTICE_MESSAGE tutorial)
	{
		curTutorial = tutorial;
	}

	int ConverIndexToInt(NOTICE_MESSAGE tutorial)
	{
		int index = 0;
		return index;
	}
	
	void InactiveTutorial()
	{
		foreach (GameObject obj in TutorialObjList)
		{
			obj.SetActive(false);
		}
		touchProtect.SetActive(false);
		isActiveTutorial = false;

        int targetKind = ConverIndexToInt(curTutorial);
    }
}
