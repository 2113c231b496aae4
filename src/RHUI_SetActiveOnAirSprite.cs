/*
 * When enabled, shows the on-air background sprite only if the data manager reports the current
 * channel and episode's first stage as enabled; the check always uses stage 1, whatever stage this
 * sprite sits on.
 */
using UnityEngine;
using Melmemex.Info;
using RHUtil.Data;

public class RHUI_SetActiveOnAirSprite : MonoBehaviour 
{

    private UISprite onAirBGSprite;
	// Use this for initialization
	void OnEnable ()
	{
        onAirBGSprite = gameObject.GetComponent<UISprite>();

        if (onAirBGSprite != null)
        {
            SetActiveOnAirBGSprite();
        } else
        {
            Debug.Log("ERROR!!! UISprite is NULL");
        }
	}

    private void SetActiveOnAirBGSprite()
    {
        StageID stageID = RHData.GetID((int)RHUI_ChannelInfo.CurrentChannel + 1, (int)RHUI_Episode.curEpState + 1, 1);

        bool isOnAirStatus = (RHSMainManager.Instance.dataManager.GetEnableStage(stageID));
        
        if (isOnAirStatus)
        {
            onAirBGSprite.enabled = true;
        } else
        {
            onAirBGSprite.enabled = false;
        }
    }
}
