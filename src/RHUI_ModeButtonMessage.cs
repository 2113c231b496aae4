/*
 * On click, sends the message named by methodName to targetObject, passing this button's
 * GameObject. It sends only while the RHUI_ModeButtonActive found under this object reports
 * Active.
 */
using UnityEngine;

public class RHUI_ModeButtonMessage : MonoBehaviour
{
    public GameObject targetObject = null;
    public string methodName = null;

    private RHUI_ModeButtonActive modeActive = null;
    private void Awake()
    {
        modeActive = gameObject.GetComponentInChildren<RHUI_ModeButtonActive>();
        if(modeActive == null)
        {
        }
    }

    void OnClick()
    {
        if( string.IsNullOrEmpty( methodName ) )
        {
            return;
        }

        if( targetObject == null )
        {
            // With no target set, falls back to this object and keeps it, so later clicks also
            // send here.
            targetObject = gameObject;
        }

        if(modeActive.activeState == ACTIVE_BUTTON.Active)
        {
            targetObject.SendMessage( methodName, gameObject, SendMessageOptions.DontRequireReceiver );
        }
    }
}
