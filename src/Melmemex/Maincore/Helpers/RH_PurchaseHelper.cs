/*
 * Runs in-app purchases for two currencies. LP items are bought by checking the inventory's lp
 * balance and calling the item's purchase function directly. Cash items go through Google Play
 * billing as a state-driven chain: init, then an inventory query for store prices, then a
 * purchase, then a query of owned items, then a consume. A successful consume grants the item.
 * Initialize loads both item catalogues from Resources and builds the SKU list that the billing
 * queries use. The state field decides how each inventory query result is handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmemex.Purchase;
using Melmemex.Maincore.Helpers;

namespace Melmemex.Maincore.Helpers
{
    public class RH_PurchaseHelper : MonoBehaviour
    {
        public event System.Action TestEvent;

        string[] skus;

        PurchaseCurrentState state;

        RH_Inventory inventoryHelper;

        /// <summary>
        /// Maps each cash item type to the localized price string from the store, filled when the
        /// first inventory query answers in Init state.
        /// </summary>
        public Dictionary<CASH_PURCHASE_ITEM_TYPE, string> CoseStringDict = new Dictionary<CASH_PURCHASE_ITEM_TYPE, string>();

        public Dictionary<LP_PURCHASE_ITEM_TYPE, RH_LpPurchaseElement> LpPurchaseItemInfoDict { get; private set; }
        public Dictionary<CASH_PURCHASE_ITEM_TYPE, RH_CashpurchaseElement> CashPurchaseItemInfoDict { get; private set; }
        /// <summary>
        /// Reverse lookup from store product ID to item; when two items share an ID, the
        /// later-loaded one wins.
        /// </summary>
        public Dictionary<string, RH_CashpurchaseElement> ProductIDDict = new Dictionary<string, RH_CashpurchaseElement>();

        /// <summary>
        /// Looked up lazily from the maincore helper registry; while that returns null, each access
        /// retries the lookup.
        /// </summary>
        public RH_Inventory InventoryHelper
        {
            get
            {
                if (inventoryHelper == null)
                {
                    inventoryHelper = Singleton<RH_S_MaincoreHelper>.Instance.GetHelperComponent<RH_Inventory>();
                }

                return inventoryHelper;
            }
        }

        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        /// <summary>
        /// The billing events are subscribed at every enable, and Initialize restarts, which
        /// rebuilds the catalogues.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(Initialize());

            GoogleIABManager.billingSupportedEvent += GoogleIABManager_billingSupportedEvent;
            GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
            GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += GoogleIABManager_queryInventoryFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += HandleconsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += GoogleIABManager_consumePurchaseFailedEvent;
        }


        int retry = 0;

        /// <summary>
        /// Both purchase and consume failures re-query all SKUs in Purchasing state, so any
        /// purchase still owned but not consumed is found and consumed again.
        /// </summary>
        private void GoogleIABManager_consumePurchaseFailedEvent(string obj)
        {
            if (retry == 0)
            {
                retry = 2;
            }
            state = PurchaseCurrentState.Purchasing;
            GoogleIAB.queryInventory(skus);
        }

        private void GoogleIABManager_billingSupportedEvent()
        {
            GoogleIAB.queryInventory(skus);
        }

        /// <summary>
        /// This is where a cash purchase is actually granted. A product ID missing from
        /// ProductIDDict throws KeyNotFoundException.
        /// </summary>
        private void HandleconsumePurchaseSucceededEvent(GooglePurchase obj)
        {
            RH_CashpurchaseElement element = ProductIDDict[obj.productId];
            element.PurchaseFunction(null);
        }

        /// <summary>
        /// The catalogues are filled one element per frame, and billing init is called only after
        /// skus is complete, so the billingSupported query uses the full list.
        /// </summary>
        IEnumerator Initialize()
        {
            LpPurchaseItemInfoDict = new Dictionary<LP_PURCHASE_ITEM_TYPE, RH_LpPurchaseElement>();
            CashPurchaseItemInfoDict = new Dictionary<CASH_PURCHASE_ITEM_TYPE, RH_CashpurchaseElement>();

            foreach (RH_LpPurchaseElement lpElement in Resources.LoadAll<RH_LpPurchaseElement>(DeviceSystem.RHGameProperties.LpPurchaseElementPath))
            {
                LpPurchaseItemInfoDict[lpElement.Type] = lpElement;
                yield return null;
            }

            List<string> tempList = new List<string>();

            foreach (RH_CashpurchaseElement cashElement in Resources.LoadAll<RH_CashpurchaseElement>(DeviceSystem.RHGameProperties.CashPurchaseElementPath))
            {
                CashPurchaseItemInfoDict[cashElement.Type] = cashElement;
                ProductIDDict[cashElement.AndroidID] = cashElement;
                tempList.Add(cashElement.AndroidID);
                yield return null;
            }

            skus = tempList.ToArray();

            state = PurchaseCurrentState.Init;
            GoogleIAB.init(key);
        }

        public void Purchase(LP_PURCHASE_ITEM_TYPE type)
        {
            if (IsEnoughToPurchase(type))
            {
                LpPurchaseItemInfoDict[type].PurchaseFunction(null);
            }
        }
        public void Purchase(CASH_PURCHASE_ITEM_TYPE type)
        {
            string productID = CashPurchaseItemInfoDict[type].AndroidID;

            state = PurchaseCurrentState.Purchasing;
            GoogleIAB.purchaseProduct(productID);
        }

        public bool IsEnoughToPurchase(LP_PURCHASE_ITEM_TYPE type)
        {
            // The price is cast to int before the comparison. Example: lp 100 against a price of
            // 100 passes, and lp 99 fails.
            return InventoryHelper.lp >= (int)LpPurchaseItemInfoDict[type].Price;
        }

        void GoogleIABManager_purchaseFailedEvent(string obj)
        {
            GoogleIABManager_consumePurchaseFailedEvent(obj);
        }

        void GoogleIABManager_purchaseSucceededEvent(GooglePurchase obj)
        {
            GoogleIAB.queryInventory(new string[] { obj.productId });
        }

        void GoogleIABManager_queryInventoryFailedEvent(string obj)
        {
        }

        /// <summary>
        /// In Init state the result only fills prices. In Purchasing state the first owned purchase
        /// is consumed, and the state moves to Consuming, so later query results are ignored until
        /// the next purchase or failure.
        /// </summary>
        void GoogleIABManager_queryInventorySucceededEvent(List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
        {
            switch (state)
            {
                case PurchaseCurrentState.Init:
                    foreach (GoogleSkuInfo element in arg2)
                    {
                        CoseStringDict[ProductIDDict[element.productId].Type] = element.price;
                    }
                    break;
                case PurchaseCurrentState.Purchasing:
                    if (arg1.Count > 0)
                    {
                        state = PurchaseCurrentState.Consuming;
                        if (retry > 0)
                        {
                            retry--;
                        }
                        GoogleIAB.consumeProduct(arg1[0].productId);
                    }
                    break;
            }
        }


        CASH_PURCHASE_ITEM_TYPE GetTypeFromProductID(GooglePurchase obj)
        {
            // Returns the type of the first item whose AndroidID matches; ElementAt(0) throws when
            // no item matches.
            CASH_PURCHASE_ITEM_TYPE targetType = CashPurchaseItemInfoDict.Where(element => element.Value.AndroidID == obj.productId).Select(element => element.Value.Type).ElementAt(0);
            return targetType;
        }
    }
}
