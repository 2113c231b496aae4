/*
 * Groups four refresh managers for the channel presentation. SetRefreshDirection re-triggers the
 * logo, channel name and on-air objects, while the noise objects are left out and are refreshed
 * only through SetRefreshNoise.
 */
using UnityEngine;

public class RHUI_ChannelDirectionManager : MonoBehaviour {
	
	public RHUI_GameObjectRefreshManager logoDirectMgr;
	public RHUI_GameObjectRefreshManager channelNameMgr;
	public RHUI_GameObjectRefreshManager noiseMgr;
	public RHUI_GameObjectRefreshManager onAirMgr;
	
	public void SetRefreshDirection() {
		SetRefreshLogo();
		SetRefreshChannelName();
		SetRefreshOnAirMark();
	}
	
	public void SetRefreshChannelName() {
		channelNameMgr.SetRefreshGameObject();
	}
	
	public void SetRefreshLogo() {
		logoDirectMgr.SetRefreshGameObject();
	}
	
	public void SetRefreshNoise()
    {
        noiseMgr.SetRefreshGameObject();
    }
	
	public void SetRefreshOnAirMark(){
		onAirMgr.SetRefreshGameObject();	
	}
}
