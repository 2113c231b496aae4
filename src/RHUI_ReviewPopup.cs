/*
 * When enabled, shows the review request text held in desc, so desc must be set before activation.
 * On confirm, it opens a fixed store page, sets the shared popup state to CLOSE and hides itself.
 */
using UnityEngine;

public class RHUI_ReviewPopup : MonoBehaviour {

    [HideInInspector]
    public string desc = string.Empty;
    public UILabel reviewDescLabel;

    void OnEnable()
    {
        if (reviewDescLabel != null)
        {
            reviewDescLabel.text = desc;
        }
    }

    public void OpenReviewPageURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.melveno.melmemex1");
        RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;

        this.gameObject.SetActive(false);
    }
}
