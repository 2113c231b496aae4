/*
 * Defines the popup registry entry and the base popup behaviour. A Popup entry pairs a PopupType
 * with its RHUI_Popup and carries the callback, sender and dequeue flag for one showing.
 * RHUI_Popup.OpenPopup stores the callback and type, then activates the object. ClosePopup runs
 * the callback and deactivates; if the popup came from the queue, it asks RHUI_PopupManager for
 * the next one.
 */
using System;
using UnityEngine;

[Serializable]
public class Popup
{
    public PopupType type;
    public RHUI_Popup popUp;

    [HideInInspector]
    public CallBackPopup eventHandler = null;

    [HideInInspector]
    public object sender = null;

    [HideInInspector]
    public bool isDequeue = false;


    //Copy constructor
    public Popup(Popup source)
    {
        type = source.type;
        popUp = source.popUp;
        eventHandler = source.eventHandler;
        sender = source.sender;
        isDequeue = source.isDequeue;
    }

    public Popup(PopupType type, RHUI_Popup popup, CallBackPopup eventHandler, object sender, bool isDequeue)
    {
        this.type = type;
        this.popUp = popup;
        this.eventHandler = eventHandler;
        this.sender = sender;
        this.isDequeue = isDequeue;
    }

}

public class RHUI_Popup : MonoBehaviour
{
    private PopupType type;
    protected CallBackPopup eventHandler = null;
    private bool isDequeue;

    public virtual void OpenPopup(PopupType type, CallBackPopup act, bool isDequeue = false, object sender = null)
    {
        if (act != null)
        {
            // Added with +=, so opening again before closing keeps the earlier callbacks, and
            // ClosePopup clears them all.
            eventHandler += act;
        }

        this.type = type;
        this.isDequeue = isDequeue;

        RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.OPEN;

        SetActivePopup(true);
    }

    public void ClosePopup()
    {
        if (eventHandler != null)
        {
            eventHandler.Invoke();
        }
        
        RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;

        eventHandler = null;
        SetActivePopup(false);

        if (isDequeue)
        {
            // Reset, like eventHandler above, before dequeuing, because the next queued entry may
            // reopen this same popup and set these fields again.
            isDequeue = false;
            var popupManager = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RHUI_PopupManager>();
            popupManager.DequeueToPopupQueue();
        }
    }

    protected void SetActivePopup(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }
}
