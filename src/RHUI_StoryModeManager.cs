/*
 * Coordinates story-mode channel and episode changes. On each enable it waits until the UI manager
 * is loaded, then restores the saved channel and episode. Stepping channels records a target
 * episode, moves the channel, opens that episode with its stage and presentation refresh, and then
 * re-triggers the noise and music objects.
 */
using UnityEngine;
using System.Collections;

public class RHUI_StoryModeManager : MonoBehaviour {
	
	public RHUI_ChannelManager channelMgr;
	public RHUI_EpisodeManager episodeMgr;
	public RHUI_StageManager stageMgr;
	public RHUI_ChannelDirectionManager channelDirectMgr;
	public RHUI_ChannelBGMManager bgmMgr;
	
	
	void OnEnable()
	{
		StartCoroutine(EnableLoad());
	}
	
	IEnumerator EnableLoad() {
		while(!RHSMainManager.Instance.uiManagerLoaded) {
			yield return null;	
		}
		
		InitState(RHUI_UIData.Instance.channel, RHUI_UIData.Instance.ep);
	}
	
	public void InitState(USER_SELCTED_CHARCTER channel, EPISODE_STATE ep) {
		channelMgr.SetChannelState(channel);
		episodeMgr.SetEpisodeState(ep);
	}
	
	public void OpenStoryMode() {
		// Opens the current episode directly through the EPISODE_STATE overload, without the
		// unchanged check.
		GoEpisode(RHUI_Episode.curEpState);
		channelDirectMgr.SetRefreshNoise();
	}
	
    private void GoPrevChannel()
    {
        // Records the channel from before the switch together with Episode3. The channel then
        // changes, so in GoEpisode it differs from the new current channel and Episode3 opens.
        object result = SetChannelInfo(EPISODE_STATE.Episode3);

        channelMgr.OpenPrevChannel();
        GoEpisode(result);
		channelDirectMgr.SetRefreshNoise();
		bgmMgr.SetRefreshBGM();
    }

    
    private void GoNextChannel()
    {
        // Same pattern as the previous-channel path, with Episode1 for the next channel.
        object result = SetChannelInfo(EPISODE_STATE.Episode1);
        channelMgr.OpenNextChannel();
        GoEpisode(result);
		channelDirectMgr.SetRefreshNoise();
		bgmMgr.SetRefreshBGM();
    }

	public void GoLockNoticePopup(){
		channelMgr.OpenLockNoticePopup();
	}

    private void GoEpisode(object value) {
        System.Collections.ArrayList channelAndEpisode = (System.Collections.ArrayList)value;
        // Unboxes to int before casting, which relies on the enums having int as their underlying
        // type.
        USER_SELCTED_CHARCTER channel = (USER_SELCTED_CHARCTER)((int)channelAndEpisode[0]);
        EPISODE_STATE ep = (EPISODE_STATE)((int)channelAndEpisode[1]);
        // Skips reopening only when both the recorded channel and the recorded episode match the
        // current ones.
        if (channel == RHUI_ChannelInfo.CurrentChannel && ep == RHUI_Episode.curEpState)
            return;
        GoEpisode(ep);
    }
	
	private void GoEpisode(EPISODE_STATE episode){
		episodeMgr.OpenEpisode(episode);
		stageMgr.OpenStage();
		channelDirectMgr.SetRefreshDirection();
	}
	
	
	/// <summary>
    /// 频道ID和EP的值存在ArrayList里
    /// </summary>
    private object SetChannelInfo(EPISODE_STATE episode) {
        System.Collections.ArrayList data = new System.Collections.ArrayList(2);
        data.Add(RHUI_ChannelInfo.CurrentChannel);
        data.Add(episode);
        return data;
    }
}
