/*
 * Owns the popup registry and a first-in, first-out queue of popups shown one after another. On
 * enable it finds the Popup-tagged object, loading the prefab from Resources if none exists, and
 * takes its RHUI_PopupList. Queued entries open only through DequeueToPopupQueue. Each carries
 * isDequeue set, so its ClosePopup calls DequeueToPopupQueue again and chains the queue.
 * ActivePopup opens a popup at once, outside the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RHUI_PopupManager : MonoBehaviour
{
    private RHUI_PopupList popupList;
    /// <summary>
    /// 5 is only the starting capacity; the queue grows as needed.
    /// </summary>
    private Queue<Popup> popupQueue = new Queue<Popup>(5);

    private void OnEnable()
    {
        GameObject popupGameObject = GameObject.FindGameObjectWithTag("Popup");

        if (popupGameObject == null)
        {
            string path = "Prefebs/Popup/UI_Popup(New)";
            GameObject popup = Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
            popup.transform.parent = this.transform;
            popupGameObject = popup;
        }
        popupList = popupGameObject.GetComponentInChildren<RHUI_PopupList>();
    }

    public void EnqueueToPopupQueue(PopupType type, CallBackPopup act = null, object sender = null)
    {
        Popup foundPopup = popupList.FindPopup(type);

        if (foundPopup != null)
        {
            // A new entry is built so the registry's own entry holds no callback or sender.
            Popup queuedPopup = new Popup(foundPopup.type, foundPopup.popUp, act, sender, true);
            popupQueue.Enqueue(queuedPopup);
        }
        else
        {
            Debug.Log("ERRORR!!!!!! Find Fail! Popup is NULL");
        }
    }

    public void DequeueToPopupQueue()
    {
        if (popupQueue.Count == 0)
        {
            return;
        }

        Popup nextPopup = popupQueue.Dequeue();

        nextPopup.popUp.OpenPopup(nextPopup.type, nextPopup.eventHandler, nextPopup.isDequeue, nextPopup.sender);
    }

    public void ActivePopup(PopupType type, CallBackPopup act = null, object sender = null)
    {
        Popup foundPopup = popupList.FindPopup(type);

        if (foundPopup != null)
        {
            // isDequeue defaults to false here, so closing this popup does not advance the queue.
            foundPopup.popUp.OpenPopup(type, act);
        }
        else
        {
            Debug.Log("ERRORR!!!!!! Find Fail! Popup is NULL");
        }
    }

    public void ActivePopup(PopupContentType type, string message = "", System.Action<PopupResult> resultCallBack = null, object sender = null)
    {
        ActivePopup(type, new string[] { message }, resultCallBack, sender);
    }

    public void ActivePopup(PopupContentType type, string[] message, System.Action<PopupResult> resultCallBack = null, object sender = null)
    {
        // Content-type popups all use the G6Temp registry entry, whose component must be an
        // RH_TEMP_Popup, or the cast throws.
        Popup foundPopup = popupList.FindPopup(PopupType.G6Temp);

        if (foundPopup != null)
        {
            ((RH_TEMP_Popup)foundPopup.popUp).OpenPopup(type, message, resultCallBack, sender);
        }
        else
        {
            Debug.Log("ERRORR!!!!!! Find Fail! Popup is NULL");
        }
    }
}
