/*
 * Debug GUI for composing popup windows and switching the main state. The operator types a message
 * and a button label, then picks a window type and a queue type. The Queue button sends a new
 * PopupWindowContentsInfo to the popup helper, and that window's close callback logs the result.
 * Two more buttons set the main state to LOBBY or CI_LOGO.
 */
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;
using Melmemex.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RH_TEST_InActiveObjGUI : MonoBehaviour
{
    public List<RH_TEST_InActiveObj> inActiveObjList;

    #region popupmanager

    private RH_PopupWindowHelper popupManager;
    /// <summary>
    /// Fetched from the maincore helper on first use and cached; it is fetched again while the
    /// lookup returns null.
    /// </summary>
    private RH_PopupWindowHelper PopupManager
    {
        get
        {
            if (popupManager == null)
            {
                popupManager = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_PopupWindowHelper>();
            }

            return this.popupManager;
        }
    }

    private PopupWindowQueueType queueType;
    private PopupWindowType windowType;
    private PopupWindowContentsInfo info1 = new PopupWindowContentsInfo()
    {
        message = "hehehe",
        okButtonString = "ok"
    };
    private PopupWindowContentsInfo info2 = new PopupWindowContentsInfo()
    {
        type = PopupWindowType.PurchaseWithLP,
        message = "haha",
        okButtonString = "he?"
    };
    private PopupWindowContentsInfo info3 = new PopupWindowContentsInfo()
    {
        message = "hehehe",
        okButtonString = "ok"
    };

    Queue<PopupWindowContentsInfo> queue = new Queue<PopupWindowContentsInfo>(5);

    private string message = string.Empty;
    private string button = string.Empty;
    #endregion

    void OnGUI()
    { 
        message = GUILayout.TextArea(message, new GUILayoutOption[0]);
        button = GUILayout.TextArea(button, new GUILayoutOption[0]);
        // The selection index is cast straight to the enum, so this relies on the enum values
        // running 0, 1, 2 in declaration order, matching Enum.GetNames. One column lays the
        // choices out vertically.
        windowType = (PopupWindowType)GUILayout.SelectionGrid((int)windowType, System.Enum.GetNames(typeof(PopupWindowType)), 1, new GUILayoutOption[0]);
        queueType = (PopupWindowQueueType)GUILayout.SelectionGrid((int)queueType, System.Enum.GetNames(typeof(PopupWindowQueueType)), 1, new GUILayoutOption[0]);

        if(GUILayout.Button("Queue"))
        {
            PopupWindowContentsInfo info = new PopupWindowContentsInfo()
            {
                message = this.message,
                okButtonString = this.button,
                type = this.windowType,
                callBackFunc = this.OnCLoseWindow
            };

            this.PopupManager.Enqueue(info, this.queueType);
        }

        if (GUILayout.Button("lobby state"))
        {
            RHSMainManager.Instance.mainState = MAIN_STATE.LOBBY;
        }

        if(GUILayout.Button("other state"))
        {
            RHSMainManager.Instance.mainState = MAIN_STATE.CI_LOGO;
        }
    }

    /// <summary>
    /// Receives the result when a queued window closes and logs it.
    /// </summary>
    private void OnCLoseWindow(PopupWindowResult type)
    {
        Debug.Log(type.ToString());
    }
}
