/*
 * Toggles the service button group; ReActive turns it off and on so that its components' OnDisable
 * and OnEnable run again.
 */
using UnityEngine;

public class RHUI_SystemServicesButtons : MonoBehaviour 
{
	public GameObject systemServicesButtons;
	
	public void SetActive( bool isActive )
	{
		if(systemServicesButtons != null)
		{
			systemServicesButtons.SetActive(isActive);
		}
		else
		{
			Debug.Log("ERROR!!! GameObject is NULL");
		}
	}
	
	public void ReActive ()
	{
		SetActive(false);
		SetActive(true);
	}
}
