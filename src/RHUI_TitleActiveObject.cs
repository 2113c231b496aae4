/*
 * Hides prevObject once, in Start, the first time this object is active; later activations don't
 * repeat it, and a null prevObject is skipped.
 */
using UnityEngine;

/// <summary>
/// RH Title Active Object.
/// 
/// prevObject != null & This Object Active 일 경우 prevObject 을 Disalbe 해주는 Utility Script
/// 
/// </summary>
public class RHUI_TitleActiveObject : MonoBehaviour 
{

    public GameObject prevObject = null;    // prevObject 를 Active 시 이 오브젝트를 Disable 

    void Start()
    {
        if (prevObject != null)
            prevObject.SetActive(false);
    }
}
