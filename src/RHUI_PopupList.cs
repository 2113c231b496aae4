using System.Collections.Generic;
using UnityEngine;

public class RHUI_PopupList : MonoBehaviour
{
    public List<Popup> popupList;

	public Popup FindPopup(PopupType poupType)
    {
        Popup p = popupList.Find((Popup pop) => { return pop.type == poupType; });
        return p;
    }
}
