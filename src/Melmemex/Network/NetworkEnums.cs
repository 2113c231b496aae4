/*
 * The phases of an asset download.
 */
namespace Melmemex.Network
{
    public enum DOWNLOAD_STATE
    {
        ProcessingPreTasks,
        WaitForConnect,
        Downloading,
        Complete,
        Error,
    }
}
