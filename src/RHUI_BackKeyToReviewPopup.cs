/*
 * Lets the Escape key dismiss the review popup by replaying the close button's click, but only
 * once the play button's animation has stopped.
 */
using UnityEngine;

public class RHUI_BackKeyToReviewPopup : MonoBehaviour {

    public GameObject playBtn;
    public GameObject closeBtn;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && playBtn.animation.isPlaying == false)
        {
            RHUI_ButtonSound button = closeBtn.GetComponent<RHUI_ButtonSound>();
            if (button != null)
            {
                // SendMessage calls OnClick on every component of the close button's object that
                // defines it.
                button.SendMessage("OnClick");
            }

            RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;

            this.gameObject.SetActive(false);
        }
    }
}
