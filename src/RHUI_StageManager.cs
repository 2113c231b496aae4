/*
 * Refreshes the stage screen by toggling its parent object off and on, which reruns OnEnable on
 * the active components beneath it so they recompute from current state. It then refreshes the
 * stage buttons. It can also open the StageOpen popup when a popup manager is found.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

public class RHUI_StageManager : MonoBehaviour
{
    public GameObject stageParentObj;
    public RHUI_GameObjectRefreshManager stageButtonMgr;


    public void OpenStage()
    {
        stageParentObj.SetActive(false);
        stageParentObj.SetActive(true);
        
        stageButtonMgr.SetRefreshGameObject();
    } 

    public void OpenStageUnlockPopup()
    {
        RHUI_PopupManager popupMgr = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RHUI_PopupManager>();

        if (popupMgr != null)
        {
            popupMgr.ActivePopup(PopupType.StageOpen, null, null);
        }
    }


}
