/// <summary>
/// Plain record for a shop item: key, texts, price, and the callback that changes game logic.
/// </summary>
public class RHItemInfo
{
    public ITEM		itemEnum;
    public string   name;
    public string   tooltip;
    public PAYMENT_TYPE payType;
    public int          cost;
    public GameLogicFunction    func;
}
