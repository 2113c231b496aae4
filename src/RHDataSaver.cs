/*
 * Keeps one tagged object alive across scene loads; when the application quits, it copies the
 * current volume and sync values into the data manager and then saves.
 */
using UnityEngine;

/// <summary>
/// Data saver.
/// </summary>
public class RHDataSaver : MonoBehaviour 
{
	void Awake() 
	{
		if (GameObject.FindGameObjectsWithTag ("DataSaver").Length > 1) 
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
        RHSMainManager.Instance.dataManager.SetVolumeInfo(RHUI_MasterVolume.volume, RHUI_SFXVolume.volume);
        RHSMainManager.Instance.SetSyncInfo(RHUI_Sync.nowStep);
		RHSMainManager.Instance.dataManager.SaveData ();
	}
}
