/*
 * A shop item paid for with LP. PurchaseFunction applies the reward for its type, spends Price as
 * LP, saves all data, then runs the finish callback through the base method. Coin packs add coins.
 * Channel-open types enable the channel numbered by the enum value minus 1000, show and record its
 * notice, then check track unlocks. Stage open enables the stage after the current maximum, then
 * checks character and track unlocks. Those checks read a result set by a callback, so they only
 * see it if the callback runs before the data manager call returns.
 */
using System;

using UnityEngine;

using Melmemex;
using Melmemex.UI;
using Melmemex.Purchase;

[Serializable]
public class RH_LpPurchaseElement : RH_PurchaseElement
{
    [SerializeField]
    protected LP_PURCHASE_ITEM_TYPE type;

    [SerializeField]
    protected int coinPackValue;

    public override PURCHASE_TYPE PurchaseType
    {
        get
        {
            return PURCHASE_TYPE.LP;
        }
    }

    public LP_PURCHASE_ITEM_TYPE Type
    {
        get
        {
            return type;
        }
    }

    public int CoinPackValue
    {
        get
        {
            return coinPackValue;
        }
    }

    public override void PurchaseFunction(Action callBackFuncOnFinish = null)
    {
        switch (type)
        {
            case LP_PURCHASE_ITEM_TYPE.CoinPack1 :
            case LP_PURCHASE_ITEM_TYPE.CoinPack2 :
            case LP_PURCHASE_ITEM_TYPE.CoinPack3 :
            case LP_PURCHASE_ITEM_TYPE.CoinPack4 :
                RHSMainManager.Instance.inventoryHelper.EarnCoin(coinPackValue);
                break;
            case LP_PURCHASE_ITEM_TYPE.ChannelOpen_Wayne :
            case LP_PURCHASE_ITEM_TYPE.ChannelOpen_Lita :
            case LP_PURCHASE_ITEM_TYPE.ChannelOpen_Numi :
                // For example, an enum value of 1003 would add channel 3. There is no Contains
                // check here, so a channel already enabled is added again.
                RHSMainManager.Instance.dataManager.playerData.playerInformation.enableChannelList.Add((int)type - 1000);

                // The same derived number selects the notice, so ChannelOpenMessageDict needs an
                // entry for it.
                NOTICE_MESSAGE openMessage = RHSMainManager.Instance.dataManager.ChannelOpenMessageDict[(int)type - 1000];
                
                PopupWindowContentsInfo info = new PopupWindowContentsInfo() 
                { 
                    type = PopupWindowType.NoButton, 
                    message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[openMessage] 
                };
                RHSMainManager.Instance.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);
                
                RHSMainManager.Instance.dataManager.playerData.playerInformation.noticeMessageNoticed.Add(openMessage);

                UpdateTrack();
                break;
            case LP_PURCHASE_ITEM_TYPE.StageOpen :

                StageID maxStageID = RHSMainManager.Instance.dataManager.playerData.playerInformation.MaxEnableStageID;
                // The next stage comes from integer order. For example, a decoded 5 becomes stage
                // 6 and is encoded back to a StageID.
                int nextStageID = maxStageID.DecodeStageIDToInt() + 1;

                RHSMainManager.Instance.dataManager.playerData.playerInformation.enableStageList.Add(StageID.EncodeIntToStageID(nextStageID));
                
                UpdateCharacter();
                UpdateTrack();
                break;
        }

        // The reward is applied before the LP is spent. The float Price is truncated, so 2.9
        // spends 2.
        RHSMainManager.Instance.inventoryHelper.SpendLP((int)Price, null);
        RHSMainManager.Instance.saveLoadHelper.Save(Melmemex.Maincore.Helpers.SaveType.SaveAll);

        base.PurchaseFunction(callBackFuncOnFinish);
    }

    void UpdateCharacter()
    {        
        NOTICE_MESSAGE noty = NOTICE_MESSAGE.Default;
        // noty changes only if UpdateCharacterState calls the lambda before returning. Otherwise
        // it stays Default and no popup is queued.
        RHSMainManager.Instance.dataManager.UpdateCharacterState((NOTICE_MESSAGE result) => 
            {
                noty = result;
            }
        );

        if (noty != NOTICE_MESSAGE.Default)
        {
            string noticeMessage = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[noty];
            PopupWindowContentsInfo info = new PopupWindowContentsInfo(){ message = noticeMessage, type = PopupWindowType.RewardMessage};
            RHSMainManager.Instance.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);
        }
    }

    void UpdateTrack()
    {
        NOTICE_MESSAGE noty = NOTICE_MESSAGE.Default;
        // Always passes StageID(1,1,1), whatever was purchased. A popup is queued only if the
        // callback has already set a result.
        RHSMainManager.Instance.dataManager.UpdateTrackEpisode(new StageID(1,1,1), (NOTICE_MESSAGE result) =>
            {
                noty = result;
                Debug.Log(noty.ToString());
            }
        );
        
        Debug.Log(noty.ToString());
        if (noty != NOTICE_MESSAGE.Default)
        {
            string noticeMessage = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[noty];
            PopupWindowContentsInfo info = new PopupWindowContentsInfo(){ message = noticeMessage, type = PopupWindowType.RewardMessage};
            RHSMainManager.Instance.popupWindowMananger.Enqueue(info, PopupWindowQueueType.Immediatly);
        }    
    }
}
