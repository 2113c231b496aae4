/*
 * A shop item priced in real currency. PurchaseFunction grants the reward for its type and
 * enqueues notice popups. It then saves all data and calls the base method, which runs the finish
 * callback. LP packs add lpPackValue LP and show one notice. The premium pack enables channels 2
 * to 4, adds the pack, 5 LP and 3000 coins, queues three reward messages, and refreshes the
 * channel buttons if a manager exists in the scene. A type matching neither case grants nothing
 * but still saves and calls back.
 */
using System;

using UnityEngine;

using Melmemex;
using Melmemex.Purchase;
using Melmemex.UI;



[Serializable]
public class RH_CashpurchaseElement : RH_PurchaseElement
{
    [SerializeField]
    protected CASH_PURCHASE_ITEM_TYPE type;

    [SerializeField]
    protected int lpPackValue;

    [SerializeField]
    protected string androidID;

    public override PURCHASE_TYPE PurchaseType
    {
        get
        {
            return PURCHASE_TYPE.Cash;
        }
    }

    public CASH_PURCHASE_ITEM_TYPE Type
    {
        get
        {
            return type;
        }
    }

    public int LpPackValue
    {
        get
        {
            return lpPackValue;
        }
    }

    public string AndroidID
    {
        get
        {
            // Never returns null. A null field becomes an empty string.
            return string.IsNullOrEmpty(androidID) ? string.Empty : androidID;
        }
    }

    public override void PurchaseFunction(Action callBackFuncOnFinish = null)
    {
        switch (type)
        {
            // All four LP packs share this path and differ only in each asset's serialized
            // lpPackValue.
            case CASH_PURCHASE_ITEM_TYPE.LpPack1 :
            case CASH_PURCHASE_ITEM_TYPE.LpPack2 :
            case CASH_PURCHASE_ITEM_TYPE.LpPack3 :
            case CASH_PURCHASE_ITEM_TYPE.LpPack4 :
                RHSMainManager.Instance.inventoryHelper.EarnLP(lpPackValue);

                PopupWindowContentsInfo popupInfo = new PopupWindowContentsInfo() 
                {
                    message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.LP_completed],
                    type = PopupWindowType.NoButton
                };

                RHSMainManager.Instance.popupWindowMananger.Enqueue(popupInfo, PopupWindowQueueType.Immediatly);

                break;
            case CASH_PURCHASE_ITEM_TYPE.PremiumPack :

                RHSMainManager targetMain = RHSMainManager.Instance;

                //Add default channel
                for (int i = 2; i <= 4; ++i)
                {
                    if (!targetMain.dataManager.playerData.playerInformation.enableChannelList.Contains(i))
                    {
                        targetMain.dataManager.playerData.playerInformation.enableChannelList.Add(i);
                    }
                }

                //Apply Premium
                targetMain.inventoryHelper.AddPremiumPack();
                targetMain.inventoryHelper.EarnLP(5);
                targetMain.inventoryHelper.EarnCoin(3000);

                // The three messages are enqueued in this order, one popup each.
                NOTICE_MESSAGE [] messages = {
                       NOTICE_MESSAGE.premiumPack_1 ,   
                       NOTICE_MESSAGE.premiumPack_2 ,   
                       NOTICE_MESSAGE.premiumPack_3                                
                                      };

                foreach (NOTICE_MESSAGE message in messages)
                {
                    PopupWindowContentsInfo info = new PopupWindowContentsInfo()
                    {
                        type = PopupWindowType.RewardMessage,
                        message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[message] 
                    };
                    RHSMainManager.Instance.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);
                }

                //Enable Channels
                RHUI_ChannelButtonManager channelButtonManager = GameObject.FindObjectOfType<RHUI_ChannelButtonManager>();
                if (channelButtonManager != null)
                {
                    channelButtonManager.SetRefreshChannelButtons();
                }

                break;                
        }


        // Runs for every type, after the reward has been applied.
        RHSMainManager.Instance.saveLoadHelper.Save(Melmemex.Maincore.Helpers.SaveType.SaveAll);
        // Runs the finish callback only after the save.
        base.PurchaseFunction(callBackFuncOnFinish);
    }
}
