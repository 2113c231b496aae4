/*
 * States and results of the main-core helpers: saving, network, asset bundles, coin and LP spending.
 */
namespace Melmemex.Maincore.Helpers
{
    public enum SaveType
    {
        SaveAll,
        SaveGameState,
        SaveInventory,
    }

    /// <summary>
    /// Default means no answer yet.
    /// </summary>
    public enum NETWORK_RESULT
    {
        Default,
        Success,
        Error_505,
        Error_TimeOut,
        ServerDead,
    }

    public enum NetworkState
    {
        PreTasking,
        Connecting,
        IsDone,
    }

    public enum HELPER_ASSET_BUNDLE_STATE
    {
        Idle,
        DataInitializing,
        NeedUpdate,
        Downloading,
        DataLoaing,
    }

    public enum COIN_ACTION_RESULT
    {
        Default,
        Success,
        Failed_NotEnoughCoin,
    }

    public enum LP_ACTION_RESULT
    {
        Default,
        Success,
        Failed_NotEnoughLP,
    }
}
