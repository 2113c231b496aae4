/*
 * Registry filled in the inspector; FindPopup returns the first entry with the given type, or null
 * if none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class RHUI_PopupList : MonoBehaviour
{
    public List<Popup> popupList;

	public Popup FindPopup(PopupType popupType)
    {
        return popupList.Find((Popup pop) => { return pop.type == popupType; });
    }
}
