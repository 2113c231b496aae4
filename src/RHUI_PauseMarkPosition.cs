/*
 * Each time the object is enabled, moves it to one of two fixed local heights, depending on
 * whether the inventory helper reports the premium pack; x and z stay as they are.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

public class RHUI_PauseMarkPosition : MonoBehaviour {
    
    private float premiumPackPosY = -4.5f;
    private float freeUserPosY = 75;
    void OnEnable () 
    {
        RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
        if(inventory.PremiumPack)
        {
            transform.localPosition = new Vector3( transform.localPosition.x, premiumPackPosY, transform.localPosition.z );
        }
        else
        {
            transform.localPosition = new Vector3( transform.localPosition.x, freeUserPosY, transform.localPosition.z );
        }
    }
}
