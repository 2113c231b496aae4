/*
 * On click, queues a Gift-type popup window to open immediately, with no message or callback set.
 */
using UnityEngine;
using Melmemex.Data;
using Melmemex.UI;

public class RHUI_OpenGiftMessage : MonoBehaviour 
{
	void OnClick () 
	{
        PopupWindowContentsInfo windowInfo = new PopupWindowContentsInfo();
        windowInfo.type = PopupWindowType.Gift;

        RHSMainManager.Instance.popupWindowMananger.Enqueue(windowInfo, PopupWindowQueueType.Immediatly);
	}
}
