/*
 * A generic popup window. Opening it copies the text into popupContentsInfo, subscribes the
 * caller's callback and then this window's CloseWindow to OnCloseEvent, and activates the
 * GameObject. Each button handler raises OnCloseEvent with its own result. Because CloseWindow is
 * subscribed, any button hides the window and clears every subscriber, so each opening starts with
 * no handlers. Awake also calls CloseWindow, hiding the window when it first wakes.
 */
using UnityEngine;
using System;

using Melmemex;
using Melmemex.UI;

[AddComponentMenu("Melmemex/UI/Popup Window")]
public class RH_CP_PopupWindow : MonoBehaviour 
{
    
    public PopupWindowContentsInfo popupContentsInfo = new PopupWindowContentsInfo();

    public event Action<PopupWindowResult> OnCloseEvent;

    void Awake()
    {
        CloseWindow();
    }
    
    public void OpenPopupWindow()
    {

        if (gameObject != null)
        {
            // Added after the caller's callback, so the callback sees the result first and the
            // window closes after it.
            OnCloseEvent += CloseWindow;
            this.gameObject.SetActive(true);
        }
    }
    
    public void OpenPopupWindow (PopupWindowContentsInfo popupContents) 
    {
        // A null argument leaves the message strings from the previous opening in place.
        if (popupContents != null)
        {
            popupContentsInfo.message = popupContents.message;
            popupContentsInfo.okButtonString = popupContents.okButtonString;
            if (popupContents.callBackFunc != null)
            {
                OnCloseEvent += popupContents.callBackFunc;
            }
        }

        OpenPopupWindow();
    }
    

    /// <summary>
    /// closeResult is ignored. The parameter lets the method match Action&lt;PopupWindowResult&gt;,
    /// so it can be a subscriber.
    /// </summary>
    public void CloseWindow(PopupWindowResult closeResult = PopupWindowResult.Default)
    {
        InActiveWindow();
        ResetEvent();
    }

    void InActiveWindow()
    {
        if (gameObject != null)
        {
            this.gameObject.SetActive(false);
        }

    }

    void ResetEvent()
    {
        // Drops every subscriber, including handlers that other components added.
        OnCloseEvent = null;
    }

    /// <summary>
    /// Does nothing when nothing is subscribed, for example before the window has been opened.
    /// </summary>
    void OnOK()
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(PopupWindowResult.Ok);
        }
    }

    void OnBuy()
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(PopupWindowResult.Buy);
        }
    }

    void OnCancel()
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(PopupWindowResult.Cancel);
        }
    }

    void OnClose()
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(PopupWindowResult.Close);
        }
    }

    void OnCloseOutSide()
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(PopupWindowResult.CloseOutSide);
        }
    }
}
