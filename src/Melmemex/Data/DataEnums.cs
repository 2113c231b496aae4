/*
 * The Google gifting pages the lobby opens.
 */
namespace Melmemex.Data
{
    public enum GOOGLE_GIFTING_TYPE
    {
        Gift,
        Wish,
        Inbox,
    }
}
