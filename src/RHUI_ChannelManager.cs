/*
 * Moves the shared current channel forward or backward with wrap-around, sets it directly, or
 * opens the locked-channel popup. After a step it refreshes the channel buttons so their enable
 * handlers read the new value.
 */
using UnityEngine;

public class RHUI_ChannelManager : MonoBehaviour {
	
	public RHUI_ChannelButtonManager channelButtonMgr;
	
	/**
     *@方法名  OpenPrevChannel
     *@功能     开启上一个频道
     */
	public void OpenPrevChannel()
    {   
        // The channel must change before the refresh, because the re-enabled buttons read
        // CurrentChannel in OnEnable.
        SetChannelInfo(CHANNEL_BUTTON.Prev);
        SetRefreshChannelButtons();
    }
	
	/**
     *@方法名  OpenNextChannel
     *@功能     开启下一个频道
     */
	public void OpenNextChannel() 
    {
        SetChannelInfo(CHANNEL_BUTTON.Next);
        SetRefreshChannelButtons();
    }
	
	/**
     *@方法名  OpenLockNoticePopup
     *@功能     开启锁着的频道通知UI
     */
	public void OpenLockNoticePopup() {
		// The popup is shown only when the main core helper has a popup manager; otherwise the
		// call does nothing.
		RHUI_PopupManager popMgr = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RHUI_PopupManager>();
        if (popMgr != null) 
        {
            popMgr.ActivePopup(PopupType.ChannelOpen, null, null);
        }
	}
	

	/**
     *@类名     SetChannelInfo
     *@参数     参见CHANNEL_BUTTON，代表具体的按下的按钮的枚举值
     *@功能     设置频道值，区别与RHUI_Episode
     */
    private void SetChannelInfo(CHANNEL_BUTTON channelBtn) {
        switch (channelBtn)
        {
            case CHANNEL_BUTTON.Next:

                // Incrementing the enum steps its underlying integer, and reaching MaxValue wraps
                // to Numi.
                RHUI_ChannelInfo.CurrentChannel++;
                if (RHUI_ChannelInfo.CurrentChannel == USER_SELCTED_CHARCTER.MaxValue)
                {
                    RHUI_ChannelInfo.CurrentChannel = USER_SELCTED_CHARCTER.Numi;
                }

                break;

            case CHANNEL_BUTTON.Prev:

                RHUI_ChannelInfo.CurrentChannel--;

                // Dropping below zero wraps to Ann; any other value just steps down by one.
                if ((int)RHUI_ChannelInfo.CurrentChannel < 0)
                {
                    RHUI_ChannelInfo.CurrentChannel = USER_SELCTED_CHARCTER.Ann;
                }

                break;
        }
    }
    
	/***
      * @方法名	SetChannelState
      * @功能		设置频道状态码
      */
	public void SetChannelState(USER_SELCTED_CHARCTER channel)
	{
		// Sets the value only; the channel buttons are not refreshed here.
		RHUI_ChannelInfo.CurrentChannel = channel;
	}
    
    public void SetRefreshChannelButtons()
    {   
        channelButtonMgr.SetRefreshChannelButtons();
    }

}
