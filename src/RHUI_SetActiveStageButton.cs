/*
 * When enabled, makes the stage button clickable by enabling its BoxCollider for Unlocked or
 * CouldBeUnlocked stages and disabling it otherwise. NGUI routes clicks through colliders, so this
 * decides whether the button's OnClick handlers can fire.
 */
using UnityEngine;
using System.Collections;
using Melmemex.Info;
using RHUtil.Data;

public class RHUI_SetActiveStageButton : MonoBehaviour 
{

    private BoxCollider boxCollider;
    public STAGE_STATE stage;
	// Use this for initialization
	void OnEnable ()
	{
        boxCollider = gameObject.GetComponent<BoxCollider>();

        if (boxCollider != null)
        {
            OpenButton();
        }
        else
        {
            Debug.Log("ERROR!!! BoxCollider is NULL");
        }
	}

    private IEnumerator EnableButton()
    {
        while (!RHSMainManager.Instance.uiManagerLoaded)
        {

            yield return null;
        }
    }

    /// <summary>
    /// Being public, it can be called again to re-evaluate the collider without re-enabling the
    /// object. The lock state is looked up with one-based channel, episode and stage numbers.
    /// </summary>
    public void OpenButton()
    {
        Melmemex.Info.STAGE_LOCK_STATE stagelockState = RHSMainManager.Instance.Info_State.GetStageLockState((int)RHUI_ChannelInfo.CurrentChannel + 1,(int)RHUI_Episode.curEpState + 1, (int)stage + 1);
        
        if ((stagelockState == Melmemex.Info.STAGE_LOCK_STATE.Unlocked) || (stagelockState == Melmemex.Info.STAGE_LOCK_STATE.CouldBeUnlocked))
        {
            boxCollider.enabled = true;
        }
        else
        {
            boxCollider.enabled = false;
        }
    }
    
    private void DebugLog()
    {
        StageID debugid = RHData.GetID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, (int)stage + 1);
        
        Melmemex.Info.STAGE_LOCK_STATE debugStageLockState = RHSMainManager.Instance.Info_State.GetStageLockState(debugid);
        
    }

}
