/*
 * RH_CP_PopupWindowContent is the base for parts of a popup: it stores which part it shows and the
 * window it reads from. PopupWindowInfo is a serialized inspector pair that ties a popup type to
 * its GameObject and exposes both read-only.
 */
using System;
using UnityEngine;

namespace Melmemex.UI
{
    public class RH_CP_PopupWindowContent : MonoBehaviour
    {
        public PopupWindowContentType contentType;
        public RH_CP_PopupWindow popupWindowComponent;
    }


    [Serializable]
    public class PopupWindowInfo
    {
        [SerializeField]
        PopupWindowType type;

        [SerializeField]
        GameObject popupObj;

        public PopupWindowType Type
        {
            get
            {
                return type;
            }
        }

        public GameObject PopupObj
        {
            get
            {
                return popupObj;
            }
        }
    }
}
