// Stand-in for the Google billing plug-in's GoogleIAB: answers as the store does for a user who pays nothing (GoogleIABManager raises the answers a frame later).
public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        GoogleIABManager.AnswerInit();
    }

    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.AnswerQueryInventory(skus);
    }

    public static void purchaseProduct(string sku)
    {
        GoogleIABManager.AnswerPurchase(sku);
    }

    public static void consumeProduct(string sku)
    {
        GoogleIABManager.AnswerConsume(sku);
    }
}
