/*
 * Holds the player's item stock per effect type, together with coin, LP and a premium-pack flag,
 * and exchanges them with RH_SaveLoadHelper as a flat string dictionary. Awake builds one
 * zero-count entry per item element found in Resources. Start registers with the save helper and
 * queues this object for loading; loaded data arrives through SetValue, and GetPostMsg produces
 * the matching dictionary for saving. AddItem buys with coins under a 99 cap, EarnItem grants
 * items for free, and GetEquipedItem hands out equipped items while consuming one of each. Failed
 * purchases raise popups through the popup window queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex.Item;
using Melmemex.Interfaces;
using Melmemex.UI;
using System;


namespace Melmemex.Maincore.Helpers
{

    public class RH_Inventory : MonoBehaviour , IRH_Saveable
    {
        #region IRH_SAVABLE CLASS
        /// <summary>
        /// Set in Start from the main core helper; this object registers itself there and enqueues
        /// itself for loading.
        /// </summary>
        protected RH_SaveLoadHelper saveHelper;

        /// <summary>
        /// All four IRH_Saveable properties below return constants.
        /// </summary>
        public SaveTimming SaveTimmingFlag
        {
            get
            {
                return SaveTimming.OnApplicationStateChanged;
            }
        }

        public NetworkSaveTimming NetworkSaveTimmingflag
        {
            get
            {
                return NetworkSaveTimming.GameFinished;
            }
        }

        public string TargetURL
        {
            get
            {
                return "http://2.gameserver.example/Inventory";
            }
        }



        public string PlayerPrefsKey
        {
            get
            {
                return "_ItemEvenetory_Temp_";
            }
        }
        #endregion
        /// <summary>
        /// One entry per effect type of each RH_ItemElement in Resources, where a later element of
        /// the same type replaces an earlier one. GetPostMsg and SetValue index this for every
        /// non-Default enum value, so each such value needs an element.
        /// </summary>
        public Dictionary<ITEM_EFFECT_TYPE, ItemInventoryInfo> itemInventoryDict { get; private set; }

        public GOODLUCK_ITEM_EFFECT_TYPE goodLuckItemEffect { get;  set; }

        public bool haveGoodLuckItem { get; set; }

        /// <summary>
        /// Set true only by AddPremiumPack, or restored from saved data by SetValue.
        /// </summary>
        public bool PremiumPack { get; private set; }

        public  void Awake()
        {
            //Initializing inventory
            if (itemInventoryDict == null)
            {
                // Skips rebuilding when the dictionary already exists.
                StartCoroutine(Initialize());
            }
        }
        void Start()
        {
            
            saveHelper = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SaveLoadHelper>();
            RegisterToSaveHelper(saveHelper);
         
            saveHelper.loadQueue.Enqueue(this);
             
        }
        IEnumerator Initialize()
        {
            itemInventoryDict = new Dictionary<ITEM_EFFECT_TYPE, ItemInventoryInfo>();
            foreach (var element in Resources.LoadAll<RH_ItemElement>(DeviceSystem.RHGameProperties.ItemElementsPath))
            {
                // Counts start at 0 and equiped keeps its default, so a real stock comes only from
                // SetValue or later purchases.
                itemInventoryDict[element.EffectType] = new ItemInventoryInfo() { effectType = element.EffectType, itemElement = element, count = 0 };
            }
            // Subscribed only after the dictionary exists, so the lobby handler can always index
            // it.
            RHSMainManager.Instance.onMainStateChanged += Instance_onMainStateChanged;

            yield return null;
        }

        void Instance_onMainStateChanged(MAIN_STATE state)
        {
            if (state == MAIN_STATE.LOBBY)
            {
                // Runs only when no GoodLuck item is left. The GoodLuck entry's element must be an
                // RH_GoodLuckItemElement, or the cast below throws.
                if (itemInventoryDict[ITEM_EFFECT_TYPE.GoodLuck].count == 0)
                {
                    ((RH_GoodLuckItemElement)itemInventoryDict[ITEM_EFFECT_TYPE.GoodLuck].itemElement).ResetCurrentGoodLuckEffect();
                }
            }
        }


        public void AddPremiumPack()
        {
            PremiumPack = true;
        }

        public void RegisterToSaveHelper(RH_SaveLoadHelper saveHelper)
        {
            saveHelper.AddSaveObject(this);
        }

        /// <summary>
        /// return selected item info to save.
        /// </summary>
        /// <returns>Selected Item that need to be stored, and coins</returns>
        public Dictionary<string, string> GetPostMsg()
        {
            // Example: a type named X with count 3 and equipped gives "X" = "3" and "XEquip" =
            // "True"; coin, lp and PremiumPack follow as text.
            Dictionary<string, string> postDict = new Dictionary<string, string>();

            foreach (ITEM_EFFECT_TYPE eType in Enum.GetValues(typeof(ITEM_EFFECT_TYPE)))
            {
                if (eType == ITEM_EFFECT_TYPE.Default)
                    continue;
                postDict[eType.ToString()] = itemInventoryDict[eType].count.ToString();
                postDict[eType.ToString() + "Equip"] = itemInventoryDict[eType].equiped.ToString();
            }
            postDict["coin"] = coin.ToString();
            postDict["lp"] = lp.ToString();
            postDict["PremiumPack"] = PremiumPack.ToString();
            return postDict;
           
        }

        /// <summary>
        /// Inverse of GetPostMsg: any key missing from valueDict leaves that value as it is. Counts
        /// are applied only when they parse as integers, while the equip flag goes through
        /// bool.Parse, which throws on text other than true or false. Returns true whenever the
        /// loop completes.
        /// </summary>
        public bool SetValue(Dictionary<string, string> valueDict)
        {
           
            //ignore default type
            foreach (ITEM_EFFECT_TYPE type in Enum.GetValues(typeof(ITEM_EFFECT_TYPE)))
            {
                int parsedCount= 0;
                if (type == ITEM_EFFECT_TYPE.Default)
                    continue;
                Debug.Log(type.ToString());
                if(valueDict.ContainsKey(type.ToString()) && int.TryParse(valueDict[type.ToString()],out parsedCount))
                {
                    itemInventoryDict[type].count = int.Parse(valueDict[type.ToString()]);
                }
                if (valueDict.ContainsKey(type.ToString() + "Equip"))
                    itemInventoryDict[type].equiped = bool.Parse(valueDict[type.ToString() + "Equip"]);
            }
            string savedValue;
            int savedNumber;
            bool savedFlag;
            if (valueDict.TryGetValue("coin", out savedValue) && int.TryParse(savedValue, out savedNumber))
                coin = savedNumber;
            if (valueDict.TryGetValue("lp", out savedValue) && int.TryParse(savedValue, out savedNumber))
                lp = savedNumber;
            if (valueDict.TryGetValue("PremiumPack", out savedValue) && bool.TryParse(savedValue, out savedFlag))
                PremiumPack = savedFlag;
            
           
            return true;

        }

        /// <summary>
        /// Add Item from Shopping list to Item Counter. When item is bought, this trans item count what has. And when you upgrade or create character object
        /// Inventory change item count which has.
        /// </summary>
        /// <param name="type">item type to Add</param>
        public bool AddItem(ITEM_EFFECT_TYPE type)
        {

            // Example: a count of 98 can be bought up to 99. At 99 the full-inventory popup
            // appears and no coin is spent.
            if (itemInventoryDict[type].count < 99)
            {
                // Checked here so that a shortage shows the coin popup; SpendCoin repeats the same
                // test and then succeeds.
                if (coin >= itemInventoryDict[type].itemElement.Value)
                {
                    SpendCoin(itemInventoryDict[type].itemElement.Value);
                    switch (type) 
                    {
                        case ITEM_EFFECT_TYPE.GoodLuck:

                            // GoodLuck does not stack. Buying it sets the count to 1, switches the
                            // active effect and equips it at once.
                            itemInventoryDict[type].count = 1;
                            ((RH_GoodLuckItemElement)itemInventoryDict[type].itemElement).ChangeCurrentGoodLuckEffect();
                            itemInventoryDict[type].equiped = true;
                            break;
                        default:
                            itemInventoryDict[type].count++;
                            break;
                    }
                    return true;
                }
                else
                {
                    PopupNotEnoughCoin();
                    return false;
                }
            }
            else
            {
                PopupItemInvenFull();
                return false;
            }

        }

        /// <summary>
        /// Grants an item without payment and clamps at 99; example: 99 becomes 100 and is set back
        /// to 99. Unlike AddItem, GoodLuck gets no special handling here.
        /// </summary>
        public void EarnItem(ITEM_EFFECT_TYPE type)
        {


            itemInventoryDict[type].count++;
            if (itemInventoryDict[type].count > 99)
            {
                itemInventoryDict[type].count = 99;
            }

        }

        private void PopupItemInvenFull()
        {
            var itemInvenFull = new PopupWindowContentsInfo
            {
                message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.ItemStackOver],
                type = PopupWindowType.NoButton
            };

            // Uses the NoButton type with no callback, so nothing follows the notice.
            RHSMainManager.Instance.popupWindowMananger.Enqueue(itemInvenFull, PopupWindowQueueType.Immediatly);

        }

        private void PopupNotEnoughCoin()
        {
            var popupWindowParam = new PopupWindowContentsInfo
            {
                message = RHSMainManager.Instance.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.notEnough_coin),
                callBackFunc = OnNotEnoughCoinPopupClosed
            };
            Singleton<RH_S_MaincoreHelper>.Instance.GetHelperComponent<RH_PopupWindowHelper>().Enqueue(popupWindowParam, PopupWindowQueueType.Immediatly);
        }

        /// <summary>
        /// Only an Ok answer opens the coin shop, and only if a RHUI_CashShopManager exists in the
        /// scene; OpenCoinShop is invoked by name through SendMessage.
        /// </summary>
        void OnNotEnoughCoinPopupClosed(PopupWindowResult result)
        {
            if (result == PopupWindowResult.Ok)
            {
                RHUI_CashShopManager cashShopManager = FindObjectOfType<RHUI_CashShopManager>();
                if (cashShopManager != null)
                {
                    cashShopManager.SendMessage("OpenCoinShop");
                }
            }
        }

        /// <summary>
        /// Changes the flag only when at least one item is held, so equipping or unequipping an
        /// empty slot does nothing.
        /// </summary>
        public void EquipItem(ITEM_EFFECT_TYPE type, bool equipBool)
        {

            if (itemInventoryDict[type].count > 0)
            {
                itemInventoryDict[type].equiped = equipBool;
            }


        }
        /// <returns>List of item which is actually using, return item element. When you get element, Count that item and count down selected item number.</returns>
        public List<RH_ItemElement> GetEquipedItem()
        {

            // Each call consumes one of every equipped item that has stock, so calling it twice
            // uses two. Example: a count of 1 that is equipped is returned, drops to 0 and is
            // unequipped.
            List<RH_ItemElement> equipedItems = new List<RH_ItemElement>();
            foreach (var type in itemInventoryDict.Keys)
            {
                if (itemInventoryDict[type].equiped &&itemInventoryDict[type].count >0)
                {
                    equipedItems.Add(itemInventoryDict[type].itemElement);
                    itemInventoryDict[type].count--;
                    if (itemInventoryDict[type].count == 0)
                        itemInventoryDict[type].equiped = false;
                }
            }
            return equipedItems;
        }

        /// <summary>
        /// Changed only through the Spend and Earn methods and SetValue.
        /// </summary>
        public int coin { get; private set; }
        public int lp { get; private set; }

        /// <summary>
        /// Deducts only when the balance covers value; otherwise the balance is unchanged. The
        /// optional callback gets the same outcome as the return value, plus a reason code.
        /// </summary>
        public bool SpendCoin(int value, Action<bool, COIN_ACTION_RESULT> resultAction = null)
        {
            bool retVal = false;
            COIN_ACTION_RESULT actionResult = COIN_ACTION_RESULT.Default;
            
            if (coin>=value)
            {
                coin -= value;
                retVal = true;
                actionResult = COIN_ACTION_RESULT.Success;
            }
            else
            {
                retVal = false;
                actionResult = COIN_ACTION_RESULT.Failed_NotEnoughCoin;
            }

            if (resultAction != null)
                resultAction(retVal, actionResult);

            return retVal;
        }

        /// <summary>
        /// Adds without any cap and always returns true.
        /// </summary>
        public bool EarnCoin(int value)
        {
            bool retVal = false;

            coin += value;
            retVal = true;
            return retVal;
        }

        /// <summary>
        /// Follows the same rules as SpendCoin, applied to LP.
        /// </summary>
        public bool SpendLP(int value, Action<bool, LP_ACTION_RESULT> resultAction = null)
        {
            Debug.Log(value);
            bool retVal = false;
            LP_ACTION_RESULT actionResult = LP_ACTION_RESULT.Default;

            if (lp >= value)
            {
                lp -= value;
                retVal = true;
                actionResult = LP_ACTION_RESULT.Success;
            }
            else
            {
                retVal = false;
                actionResult = LP_ACTION_RESULT.Failed_NotEnoughLP;
            }

            if (resultAction != null)
                resultAction(retVal, actionResult);

            return retVal;
        }

        public bool EarnLP(int value)
        {
            bool retVal = false;
            lp += value;
            retVal = true;
            return retVal;
        }
    }
}
