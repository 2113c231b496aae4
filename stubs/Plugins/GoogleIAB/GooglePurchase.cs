// Stand-in for the Google billing plug-in's GooglePurchase and GoogleSkuInfo: only the members the scripts read.
public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
}
