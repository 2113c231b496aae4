/*
 * On click, hides every listed object, or this object itself when the list is null. An empty list
 * hides nothing at all.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_CloseNoticePopup : MonoBehaviour {

    public List<GameObject> closePopup;

	void OnClick()
    {
        if (closePopup != null)
        {
            foreach (GameObject obj in closePopup)
            {
                obj.SetActive(false);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
