/*
 * Activates every listed object when the private ActiveObject method is called by message name.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUtil_ActiveObject : MonoBehaviour 
{
	public List<GameObject> activeObj;
	
	private void ActiveObject()
	{
		foreach(GameObject obj in activeObj)
		{
			obj.SetActive(true);
		}
	}
}
