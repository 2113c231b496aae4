/*
 * Sets the text of an NGUI UILabel inside a popup each time the label is enabled. The text comes
 * from the owning RH_CP_PopupWindow's popupContentsInfo, and contentType decides whether it is the
 * message or the OK-button text. An empty value falls back to the label's own text, captured in
 * Awake. RH_CP_PopupWindow copies the strings in before it activates the window, so OnEnable sees
 * the current values. Awake runs only once, so defaultMessage keeps the text from the first wake.
 */
using UnityEngine;

namespace Melmemex.UI
{
    [AddComponentMenu("Melmemex/UI/PopupWindow NGUI Lable Content")]
    public class RH_CP_PopupContent_UILable : RH_CP_PopupWindowContent
    {
        public UILabel targetLabelComponent;

        [HideInInspector]
        public string defaultMessage;

        protected virtual void Awake()
        {
            // Falls back to a UILabel on the same GameObject. If there is none, the next line
            // throws.
            if (targetLabelComponent == null)
            {
                targetLabelComponent = gameObject.GetComponent<UILabel>();
            }           

            // Captured before any OnEnable can overwrite the label.
            defaultMessage = targetLabelComponent.text;
        }

        protected virtual void OnEnable()
        {
            if (popupWindowComponent != null && targetLabelComponent != null)
            {
                // Content types other than these two leave the label unchanged.
                switch (contentType)
                {
                    case PopupWindowContentType.Message:
                        if (string.IsNullOrEmpty(popupWindowComponent.popupContentsInfo.message))
                        {
                            targetLabelComponent.text = defaultMessage;
                        }
                        else
                        {
                            targetLabelComponent.text = popupWindowComponent.popupContentsInfo.message;
                        }
                        break;
                    case PopupWindowContentType.OkButton:
                        if (string.IsNullOrEmpty(popupWindowComponent.popupContentsInfo.okButtonString))
                        {
                            targetLabelComponent.text = defaultMessage;
                        }
                        else
                        {
                            targetLabelComponent.text = popupWindowComponent.popupContentsInfo.okButtonString;
                        }
                        break;
                }
            }
        }
    }
}
