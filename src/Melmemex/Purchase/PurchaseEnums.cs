/*
 * The shop's goods: what is bought with LP and with cash, and the state of a cash purchase.
 */
namespace Melmemex.Purchase
{
    public enum PURCHASE_TYPE
    {
        LP,
        Cash,
    }

    /// <summary>
    /// A channel's value is 1000 + its channel number.
    /// </summary>
    public enum LP_PURCHASE_ITEM_TYPE
    {
        CoinPack1,
        CoinPack2,
        CoinPack3,
        CoinPack4,
        StageOpen,

        ChannelOpen_Wayne = 1002,
        ChannelOpen_Lita = 1003,
        ChannelOpen_Numi = 1004,
    }

    public enum CASH_PURCHASE_ITEM_TYPE
    {
        LpPack1,
        LpPack2,
        LpPack3,
        LpPack4,
        PremiumPack,
    }

    public enum PurchaseCurrentState
    {
        Init,
        Purchasing,
        Consuming,
    }
}
