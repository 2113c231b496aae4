/// <summary>
/// Plain record for a manager: its name, prefab file name and price in a payment type.
/// </summary>
public class RHManaerInfo
{
    public string       name;
    public MANAGER		managerEnum;
    public string       prefebFilename;
    public PAYMENT_TYPE payType;
    public int          cost;
}
