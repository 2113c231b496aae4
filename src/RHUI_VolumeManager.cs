/*
 * Moves volume and sync settings between the main manager and the settings controls.
 * SetVolumeParameter loads the stored values into whichever controls are assigned, and
 * SetVolumeToDataManager writes back the statics that those controls update.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Info;

public class RHUI_VolumeManager : MonoBehaviour 
{
	public RHUI_MasterVolume masterVolume;
	public RHUI_SFXVolume sfxVolume;
	public RHUI_Sync syncValue;

    public void SetVolumeParameter()
    {   
        VolumeInfo volume = RHSMainManager.Instance.GetVolumeInfo();
        int sync = RHSMainManager.Instance.GetSyncInfo();
        
        if (masterVolume != null)
        {
            masterVolume.SetMasterVolume(volume.master);
        }
        if (sfxVolume != null)
        {
            sfxVolume.SetSFXVolume(volume.sfx);
        }
		// This uses Unity's object truth test, so a destroyed control counts as missing.
		if(syncValue)
		{
            syncValue.SetSyncStep(sync);
        }
    }

    public void SetVolumeToDataManager()
    {
        RHSMainManager.Instance.SetVolumeInfo(RHUI_MasterVolume.volume, RHUI_SFXVolume.volume);
        RHSMainManager.Instance.SetSyncInfo(RHUI_Sync.nowStep);
    }
}
