/*
 * Lives across scene loads and saves the game data through the main manager when focus is lost,
 * when the app pauses, or when it quits.
 */
using UnityEngine;

public class RHUtil_DataSaver : MonoBehaviour 
{
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	void OnApplicationFocus(bool focus)
	{
		if(!focus)
		{
			OnApplicationQuit();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			OnApplicationQuit();
		}
	}
	
	void OnApplicationQuit()
	{
		RHSMainManager.Instance.dataManager.SaveData();
		Debug.Log("DataSaved");
	}
}
