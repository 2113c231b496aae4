/*
 * The kinds of item effects and how an item applies them.
 */
namespace Melmemex.Item
{
    /// <summary>
    /// Names equal the ids of the item strings. The items index the shop's button lists, so they
    /// run from 0 with Default after them; every value but Default is an item in the inventory.
    /// </summary>
    public enum ITEM_EFFECT_TYPE
    {
        PerfectLife,
        HammersHigh,
        FeverBoost,
        EasyListening,
        ComboShield,
        GoodLuck,

        Default,
    }

    /// <summary>
    /// The effect a good-luck item draws. Names equal the ids of the good-luck strings.
    /// </summary>
    public enum GOODLUCK_ITEM_EFFECT_TYPE
    {
        PerfectLife,
        HammersHigh,
        FeverBoost,
        EasyListening,
        CoinPlus,
        AllBuff,

        Default,
    }

    /// <summary>
    /// Whether an item function acts on each judgment or once at start.
    /// </summary>
    public enum ITEM_BEHAVIOR_TYPE
    {
        EventDriven,
        Initialize,
    }

    public enum ITEM_PURCHASE_TYPE
    {
    }

    public enum ITEM_BUFF_STATE
    {
    }
}
