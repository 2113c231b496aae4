using UnityEngine;
using Melmemex.UI;

public class RHUI_OptionButton : MonoBehaviour {

    void OnClick()
    {
        PopupWindowContentsInfo sender = new PopupWindowContentsInfo { type = PopupWindowType.Option };
        RHSMainManager.Instance.popupWindowMananger.Enqueue(sender, PopupWindowQueueType.Immediatly);
    }
}
