/*
 * Opens this popup by way of the base RHUI_Popup flow, with an empty SetPopupInfo run first.
 */
using UnityEngine;

public class RHUI_NetworkFailPopup : RHUI_Popup
{
    // Use this for initialization
    public override void OpenPopup(PopupType type, CallBackPopup act, bool isDequeue = false, object sender = null)
    {
        SetPopupInfo();

        base.OpenPopup(type, act, isDequeue, sender);
    }

    private void SetPopupInfo()
    {
    }
}
