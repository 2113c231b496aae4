/*
 * Shows pending notice messages as popups when the main state changes to LOBBY and processTiming
 * is OnLobbyEvent. Each type in the player's shouldNotice_Notice list, optionally sorted first, is
 * looked up in the string handler, has its reward placeholders filled, and is enqueued as a popup
 * while its type is pushed onto processedMsgQueue. When a popup closes, the oldest queued type is
 * removed from shouldNotice_Notice, recorded as noticed unless it is a reward type, and the game
 * state is saved. Closes are matched to types purely by enqueue order.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using Melmemex.Maincore.Helpers;

namespace Melmemex.UI
{
    public class RH_CP_NoticeMessageDisplay : MonoBehaviour
    {
        RHSMainManager mainMgr;

        public NOTICE_MESSAGE_PROCESS_TIMING processTiming = NOTICE_MESSAGE_PROCESS_TIMING.OnLobbyEvent;

        public bool sorting = true;

        /// <summary>
        /// Types in the order their popups were enqueued; every close dequeues one entry, so each
        /// popup needs exactly one entry here.
        /// </summary>
        Queue<NOTICE_MESSAGE> processedMsgQueue = new Queue<NOTICE_MESSAGE>();

        /// <summary>
        /// Read through the singleton on every access, so it reflects whichever player data is
        /// current.
        /// </summary>
        PlayerInfo playerInfo
        {
            get
            {
                return RHSMainManager.Instance.dataManager.playerData.playerInformation;
            }
        }

        void Start()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }


            mainMgr.onMainStateChanged += mainMgr_onMainStateChanged;
        }

        void mainMgr_onMainStateChanged(MAIN_STATE state)
        {
            // With any other processTiming value, this handler does nothing.
            if (state == MAIN_STATE.LOBBY && processTiming == NOTICE_MESSAGE_PROCESS_TIMING.OnLobbyEvent)
            {
                StartCoroutine(ProcessNoticeDisplay());
            }
        }

        IEnumerator ProcessNoticeDisplay()
        {
            // 알림이 없으면 종료.
            Debug.Log(playerInfo.shouldNotice_Notice.Count);
            if (playerInfo.shouldNotice_Notice.Count == 0)
            {
                yield break;
            }

            // List.Sort on an enum uses the default comparer, which orders by the underlying
            // numeric values.
            if (sorting == true)
            {
                playerInfo.shouldNotice_Notice.Sort();
            }

            // Iterates over a copy, so removals made by OnNoticeWindowClosed cannot disturb this
            // loop.
            foreach (NOTICE_MESSAGE msgType in playerInfo.shouldNotice_Notice.ToArray())
            {
                // 스트링 핸들러에 없는 메시지일 경우(없을일은 거의 없지만) 넘김.
                if (mainMgr.dataManager.stringHandler.noticeMessageDict.ContainsKey(msgType) == false)
                {
                    continue;
                }

                string noticeMessage = mainMgr.dataManager.stringHandler.noticeMessageDict[msgType];

                switch (msgType)
                {
                    case NOTICE_MESSAGE.Get_Item:

                        // reward_Item selects the item name shown, and the earned count is written
                        // as the literal "2".
                        string itemName = RHSMainManager.Instance.dataManager.stringHandler.itemNameDict[playerInfo.reward_Item];

                        noticeMessage = noticeMessage.Replace("(^ ItemName ^)", itemName);
                        noticeMessage = noticeMessage.Replace("(^ ItemEarn ^)", "2");

                        break;
                    case NOTICE_MESSAGE.Get_Coin:
                        noticeMessage = noticeMessage.Replace("(^ CoinEarn ^)", playerInfo.reward_Coin.ToString());
                        break;
                    case NOTICE_MESSAGE.Get_LP:
                        noticeMessage = noticeMessage.Replace("(^ LPEarn ^)", playerInfo.reward_LP.ToString());
                        break;
                }

                // Types whose numeric value is above 1000 get the reward window and the rest the
                // system notice window, e.g. a value of 1001 gives RewardMessage;
                // allAchievementClear is forced to the reward window just below.
                PopupWindowType windowType = ((int)msgType) > 1000 ? PopupWindowType.RewardMessage : PopupWindowType.SystemNotice;

                if (msgType == NOTICE_MESSAGE.allAchievementClear)
                {
                    windowType = PopupWindowType.RewardMessage;
                }

                PopupWindowContentsInfo contentInfo = new PopupWindowContentsInfo()
                {
                    message = noticeMessage,
                    type = windowType,
                    callBackFunc = OnNoticeWindowClosed
                };

                // The type is queued before its popup, so the entry already exists if the close
                // callback runs.
                processedMsgQueue.Enqueue(msgType);
                mainMgr.popupWindowMananger.Enqueue(contentInfo, PopupWindowQueueType.Immediatly);

                // allAchievementClear also enqueues a second popup reporting an LP reward of "5".
                // Its type is queued again so both closes find an entry, and the second Remove
                // finds nothing left to remove.
                if (msgType == NOTICE_MESSAGE.allAchievementClear)
                {
                    PopupWindowContentsInfo lpRewardInfo = new PopupWindowContentsInfo()
                    {
                        message = RHSMainManager.Instance.dataManager.stringHandler.noticeMessageDict[NOTICE_MESSAGE.Get_LP].Replace("(^ LPEarn ^)", "5"),
                        type = PopupWindowType.RewardMessage,
                        callBackFunc = OnNoticeWindowClosed
                    };
                    processedMsgQueue.Enqueue(msgType);
                    mainMgr.popupWindowMananger.Enqueue(lpRewardInfo, PopupWindowQueueType.Immediatly);
                }
                // One notice is handled per frame.
                yield return null;
            }

        }

        /// <summary>
        /// Pairs this close with the oldest enqueued type, so popups must close in the order they
        /// were enqueued.
        /// </summary>
        void OnNoticeWindowClosed(PopupWindowResult result)
        {
            NOTICE_MESSAGE processedMsg = processedMsgQueue.Dequeue();
            Debug.Log(processedMsg.ToString());
            playerInfo.shouldNotice_Notice.Remove(processedMsg);

            // 보상 메시지 타입일 경우 noticeMessageNoticed에 들어가지 않음.
            switch (processedMsg)
            {
                case NOTICE_MESSAGE.Get_Item:
                case NOTICE_MESSAGE.Get_Coin:
                case NOTICE_MESSAGE.Get_LP:
                    break;
                default:
                    if (playerInfo.noticeMessageNoticed.Contains(processedMsg) == false)
                    {
                        playerInfo.noticeMessageNoticed.Add(processedMsg);
                    }
                    break;
            }


            // 세이브.
            mainMgr.saveLoadHelper.Save(SaveType.SaveGameState);
        }
    }
}
