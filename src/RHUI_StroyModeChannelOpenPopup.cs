/*
 * Opens this popup through the shared RHUI_Popup base; the SetPopupInfo step before it sets
 * nothing, label included.
 */
using UnityEngine;

public class RHUI_StroyModeChannelOpenPopup : RHUI_Popup
{
    public UILabel label;

    public override void OpenPopup(PopupType type, CallBackPopup act, bool isDequeue = false, object sender = null)
    {
        SetPopupInfo();

        base.OpenPopup(type, act, isDequeue, sender);
    }

    private void SetPopupInfo()
    {
    }
}
