/*
 * Opens the option popup after loading the saved master volume, effect volume and sync step from
 * the main manager into their controls.
 */
using UnityEngine;

public class RHUI_OptionPopup : RHUI_Popup {
    public RHUI_MasterVolume masterVolume;
    public RHUI_SFXVolume sfxVolume;
    public RHUI_Sync syncValue;

    // Use this for initialization
    public override void OpenPopup(PopupType type, CallBackPopup act, bool isDequeue = false, object sender = null)
    {
        SetPopupInfo();

        base.OpenPopup(type, act, isDequeue, sender);
    }

    private void SetPopupInfo()
    {
        SetVolumeParameter();
    }

    private void SetVolumeParameter()
    {
        VolumeInfo volume = RHSMainManager.Instance.GetVolumeInfo();
        int sync = RHSMainManager.Instance.GetSyncInfo();
         
        masterVolume.SetMasterVolume(volume.master);
        sfxVolume.SetSFXVolume(volume.sfx);

        // The sync control is optional, while the master and SFX controls must be assigned.
        if (syncValue)
        {
            syncValue.SetSyncStep(sync);
        }
    }
}
