/*
 * On click, asks the main manager's popup window manager to show the option window, queued with
 * the Immediatly type.
 */
using UnityEngine;
using Melmemex.UI;

public class RHUI_OptionButton : MonoBehaviour {

    void OnClick()
    {
        PopupWindowContentsInfo windowInfo = new PopupWindowContentsInfo { type = PopupWindowType.Option };
        RHSMainManager.Instance.popupWindowMananger.Enqueue(windowInfo, PopupWindowQueueType.Immediatly);
    }
}
