/*
 * Defines OnFever and OnFeverEnd message handlers whose bodies do nothing.
 */
using UnityEngine;

public class RH_SendMassageReceiver : MonoBehaviour {
	public void OnFever()
	{
	}
	
	public void OnFeverEnd()
	{
	}
}
