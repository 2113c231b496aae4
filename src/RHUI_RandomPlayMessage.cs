/*
 * On click, while enabled, sends fuctionName to targetObject with default options; without a
 * target nothing happens.
 */
using UnityEngine;

public class RHUI_RandomPlayMessage : MonoBehaviour
{
    public GameObject targetObject;
    public string fuctionName;

    void OnClick()
    {
        if(!enabled)
        {
            return;
        }

        if(targetObject != null)
        {
            targetObject.SendMessage( fuctionName );
        }
    }
}
