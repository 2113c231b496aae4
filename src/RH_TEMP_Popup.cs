/*
 * Popup component that shows one content panel, either the system notice or the LP purchase, with
 * a message and optional button text. Each OpenPopup call registers an internal close handler and
 * an optional caller callback on OnPopupClosed. The button methods raise that event with their
 * result, and the internal handler clears all subscribers, hides both panels and deactivates the
 * popup. The base OpenPopup overload throws instead of opening anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Melmemex/UI/Popup")]
public class RH_TEMP_Popup : RHUI_Popup
{
    public string currentMessage = string.Empty;
    public string currentButtonString = string.Empty;

    public GameObject systemNoticeObj;
    public GameObject purchaseWithLP;
    public List<GameObject> tureObjs;

    public override void OpenPopup(PopupType type, CallBackPopup act, bool isDequeue = false, object sender = null)
    {
        throw new NotImplementedException(string.Format("Melmemex : Not Implemented : {0}", name));
    }

    public void OpenPopup(PopupContentType type, string message = "", Action<PopupResult> resultCallBack = null, object sender = null)
    {
        this.OpenPopup(type, new string[] { message }, resultCallBack, sender);
    }

    /// <summary>
    /// message[0] must exist, and message[1] sets the button text if present; a one-element array
    /// keeps the previous currentButtonString.
    /// </summary>
    public void OpenPopup(PopupContentType type, string[] message, Action<PopupResult> resultCallBack = null, object sender = null)
    {
        // Registered before the caller's callback, so it runs first on close. Nulling the event
        // there does not stop the caller's callback in the same raise, because the invocation list
        // was already captured, but it does drop both handlers before the next open.
        OnPopupClosed += RH_TEMP_Popup_OnPopupClosed;

        if (resultCallBack != null)
        {
            OnPopupClosed += resultCallBack;
        }

        currentMessage = message[0];
        if (message.Length > 1)
        {
            currentButtonString = message[1];
        }

        // Hides both panels and activates every object in tureObjs before the requested panel is
        // shown.
        ActiveRoutine();
        switch (type)
        {
            case PopupContentType.SystemNotice:
                systemNoticeObj.SetActive(true);
                break;
            case PopupContentType.PurchaseWithLP:
                purchaseWithLP.SetActive(true);
                break;
        }

        SetActivePopup(true);
    }

    public event Action<PopupResult> OnPopupClosed;

    void RH_TEMP_Popup_OnPopupClosed(PopupResult result)
    {
        OnPopupClosed = null;
        systemNoticeObj.SetActive(false);
        purchaseWithLP.SetActive(false);
        SetActivePopup(false);
    }

    void ActiveRoutine()
    {
        systemNoticeObj.SetActive(false);
        purchaseWithLP.SetActive(false);

        foreach (GameObject tureObj in tureObjs)
        {
            tureObj.SetActive(true);
        }
    }

    /// <summary>
    /// Each button handler raises OnPopupClosed with its own result, which reaches the caller's
    /// callback after the internal cleanup.
    /// </summary>
    public void OnOk()
    {
        OnPopupClosed(PopupResult.Ok);
    }
    public void OnBuy()
    {
        OnPopupClosed(PopupResult.Buy);
    }
    public void OnCancle()
    {
        OnPopupClosed(PopupResult.Cancle);
    }

    public void OnClose()
    {
        Debug.Log("aseg");
        OnPopupClosed(PopupResult.Close);
    }

    public void OnCloseOutSide()
    {
        OnPopupClosed(PopupResult.CloseOutSide);
    }

    public void OnBack()
    {
        OnPopupClosed(PopupResult.Back);
    }
}
