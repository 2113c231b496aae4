/*
 * Toggles every listed channel button off and then on so each one re-evaluates its state, both on
 * request and whenever the purchase helper raises TestEvent while this component is enabled.
 */
using UnityEngine;

public class RHUI_ChannelButtonManager : MonoBehaviour
{
	
	public System.Collections.Generic.List<GameObject> channelButtonList;
    void OnEnable()
    {
        RHSMainManager.Instance.purchaseHelper.TestEvent += new System.Action(purchaseHelper_TestEvent);
    }

    void OnDisable()
    {
        // Removing a newly built delegate still works because delegates with the same target and
        // method compare equal.
        RHSMainManager.Instance.purchaseHelper.TestEvent -= new System.Action(purchaseHelper_TestEvent);
    }

    void purchaseHelper_TestEvent()
    {
        SetRefreshChannelButtons();
    }
    
    public void SetRefreshChannelButtons()
    {      
        // Every button is deactivated before any is reactivated, so each one goes through
        // OnDisable and OnEnable and reads the shared channel state again.
        foreach(GameObject channelButton in channelButtonList)
        {
            channelButton.SetActive(false);
        }
        foreach(GameObject channelButton in channelButtonList)
        {
            channelButton.SetActive(true);
        }
    }
	
}
