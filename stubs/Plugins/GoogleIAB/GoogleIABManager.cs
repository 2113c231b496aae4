// Stand-in for the Google billing plug-in's GoogleIABManager: its static events, raised on a later frame by a hidden object the first GoogleIAB call creates. No purchase ever goes through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

#pragma warning disable CS0067 // the success events are raised only by tests (through reflection)
public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static GoogleIABManager instance;

    internal static void AnswerInit()
    {
        Later(() => billingSupportedEvent?.Invoke());
    }

    internal static void AnswerQueryInventory(string[] skus)
    {
        // Each product's price is the one its cash shop item holds, as the store formats it; an id with no item gets no sku info.
        RH_CashpurchaseElement[] items = Resources.LoadAll<RH_CashpurchaseElement>(Melmemex.DeviceSystem.RHGameProperties.CashPurchaseElementPath);
        List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
        {
            RH_CashpurchaseElement item = Array.Find(items, i => i.AndroidID == sku);
            if (item != null)
            {
                skuInfos.Add(new GoogleSkuInfo { productId = sku, price = "$" + item.Price.ToString("0.00", CultureInfo.InvariantCulture) });
            }
        }
        Later(() => queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skuInfos));
    }

    internal static void AnswerPurchase(string sku)
    {
        Later(() => purchaseFailedEvent?.Invoke("User cancelled"));
    }

    internal static void AnswerConsume(string sku)
    {
        Later(() => consumePurchaseFailedEvent?.Invoke("Item not owned"));
    }

    static void Later(Action answer)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GoogleIABManager");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GoogleIABManager>();
        }
        instance.StartCoroutine(NextFrame(answer));
    }

    static IEnumerator NextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
