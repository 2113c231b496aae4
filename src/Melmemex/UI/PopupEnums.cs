/*
 * The popup window kinds, queues and results of RH_PopupWindowHelper, and the label kinds of a
 * popup's content.
 */
namespace Melmemex.UI
{
    /// <summary>
    /// Key of the popup window prefabs. Callers that leave the type unset get the first one, the
    /// plain window with an OK and a Cancel button.
    /// </summary>
    public enum PopupWindowType
    {
        SystemNotice,
        RewardMessage,
        NoButton,
        PurchaseWithLP,
        GameQuit,
        Option,
        Gift,
    }

    public enum PopupWindowResult
    {
        Default,
        Ok,
        Buy,
        Cancel,
        Close,
        CloseOutSide,
    }

    /// <summary>
    /// Default is only the "none yet" value; it has no queue.
    /// </summary>
    public enum PopupWindowQueueType
    {
        Default,
        Immediatly,
        OnLobby,
    }

    public enum PopupWindowContentType
    {
        Message,
        OkButton,
    }

    public enum NOTICE_MESSAGE_PROCESS_TIMING
    {
        OnLobbyEvent,
    }
}
