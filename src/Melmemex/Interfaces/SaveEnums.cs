/*
 * When a saveable object is saved locally and to the network.
 */
namespace Melmemex.Interfaces
{
    public enum SaveTimming
    {
        OnApplicationStateChanged,
    }

    public enum NetworkSaveTimming
    {
        GameFinished,
    }
}
