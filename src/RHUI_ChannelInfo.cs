/*
 * Holds the current and previous channel as static state shared by every channel UI component,
 * both starting at Default until set.
 */
using UnityEngine;

public class RHUI_ChannelInfo {
/**
     *@变量名 currentChannel
     *@用途   表示当前的频道是哪一个频道
     */
	private static USER_SELCTED_CHARCTER currentChannel = USER_SELCTED_CHARCTER.Default;
    /// <summary>
    /// Plain static accessor: a change is seen by all readers at once but refreshes no UI, so
    /// affected objects must be toggled afterwards.
    /// </summary>
    public static USER_SELCTED_CHARCTER CurrentChannel {
        get {
            return currentChannel;
        }
        set {
            currentChannel = value;
        }
    }
	
	/**
     *@变量名 prevChannel
     *@用途   表示上一次的频道是哪一个频道
     */
	private static USER_SELCTED_CHARCTER prevChannel = USER_SELCTED_CHARCTER.Default;
	public static USER_SELCTED_CHARCTER PrevChannel {
        get {
            return prevChannel;
        }
        set {
            prevChannel = value;
        }
    }
}
