/*
 * Shows popup windows one at a time from two waiting queues, one drained at once and one drained
 * when the main state becomes LOBBY. Initialize builds a popup camera and one window per popup
 * type from a resource asset. Enqueue adds content and, for the immediate queue, starts the
 * ProcessQueues coroutine. ProcessQueues opens the next window only while none is showing. The
 * window's close event clears that flag and resumes the queue. RH_PopupWindowUtility wraps Enqueue
 * for the not-enough-currency prompts, whose default callbacks ask an open cash shop to switch
 * tabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex.UI;

namespace Melmemex.Maincore.Helpers
{
    public class RH_PopupWindowHelper : MonoBehaviour
    {
        /// <summary>
        /// Capacity of each queue; Enqueue throws once a queue already holds this many, so the
        /// sixteenth waiting entry of one queue fails.
        /// </summary>
        const int queueNum = 15;

        /// <summary>
        /// One window component per popup type, filled by Initialize; content whose type has no
        /// entry here is dequeued and dropped without showing anything.
        /// </summary>
        Dictionary<PopupWindowType, RH_CP_PopupWindow> popupWindowDict = new Dictionary<PopupWindowType, RH_CP_PopupWindow>();
        /// <summary>
        /// The Default queue type has no queue of its own: Enqueue maps it to Immediatly.
        /// </summary>
        Dictionary<PopupWindowQueueType, Queue<PopupWindowContentsInfo>> popupQueue = new Dictionary<PopupWindowQueueType, Queue<PopupWindowContentsInfo>>()
        { { PopupWindowQueueType.Immediatly, new Queue<PopupWindowContentsInfo>(queueNum) }
        , { PopupWindowQueueType.OnLobby, new Queue<PopupWindowContentsInfo>(queueNum) }
        };
        /// <summary>
        /// False from the moment a window opens until its close event fires, which keeps
        /// ProcessQueues to one visible window at a time.
        /// </summary>
        bool isEnableToProcessPopup = true;
        /// <summary>
        /// True while a ProcessQueues run is draining; Enqueue and the close handler check it so a
        /// second drain is not started alongside.
        /// </summary>
        bool isProcessing;
        RH_CP_PopupWindow currentShowingPopupWindow;

        /// <summary>
        /// The queue the close handler resumes; each ProcessQueues run sets it at its start, so it
        /// names a real queue before any window can close.
        /// </summary>
        PopupWindowQueueType lastProcessedQueueType = PopupWindowQueueType.Default;

        List<MAIN_STATE> statesShouldProcessPopup = new List<MAIN_STATE>() { MAIN_STATE.LOBBY };

        public RH_PopupWindowUtility popupUtility;

        RH_CP_NoticeMessageDisplay noticeMessageDisplayer;

        public bool IsEnableToProcessPopup
        {
            get
            {
                return isEnableToProcessPopup;
            }
        }

        void Awake()
        {
            StartCoroutine(Initialize());
        }

        /// <summary>
        /// Runs as a coroutine and yields a frame after each popup, so popupUtility stays null for
        /// several frames after Awake.
        /// </summary>
        IEnumerator Initialize()
        {
            RH_PopupElement popupWindowElement = Resources.Load<RH_PopupElement>(DeviceSystem.RHGameProperties.PopupWindowElementPath);

            RHSMainManager.Instance.onMainStateChanged += Instance_onMainStateChanged;

            GameObject cameraObj = Instantiate(popupWindowElement.PopupWindowCamera) as GameObject;
            cameraObj.transform.parent = this.transform;
            // Every popup is parented under the UIAnchor inside the instantiated camera, so the
            // camera prefab must contain one.
            Transform anchorObj = cameraObj.GetComponentInChildren<UIAnchor>().transform;

            foreach (PopupWindowInfo infoElement in popupWindowElement.PopupWindowInfoList)
            {
                GameObject popupObj = Instantiate(infoElement.PopupObj) as GameObject;
                popupObj.transform.parent = anchorObj;
                // Scale and local position are reset after reparenting so each window sits at its
                // authored size, centred on the anchor.
                popupObj.transform.localScale = new Vector3(1f, 1f, 1f);
                popupObj.transform.localPosition = new Vector3(0f, 0f, 0f);

                if (popupWindowDict.ContainsKey(infoElement.Type) == false)
                {
                    popupWindowDict[infoElement.Type] = popupObj.GetComponent<RH_CP_PopupWindow>();
                }
                else
                {
                    // A duplicate type ends the coroutine here, so the notice display and
                    // popupUtility are never created.
                    throw new System.Exception(string.Format("{0} : Initialize : Same PopupWindowInfo has registered already. : {1}", this.name, infoElement.Type.ToString()));
                }

                yield return null;
            }

            noticeMessageDisplayer = this.gameObject.AddComponent<RH_CP_NoticeMessageDisplay>();

            yield return null;

            popupUtility = new RH_PopupWindowUtility(this);

            yield return null;

        }

        void Instance_onMainStateChanged(MAIN_STATE state)
        {
            switch (state)
            {
                case MAIN_STATE.LOBBY:
                    StartCoroutine(ProcessQueues(PopupWindowQueueType.OnLobby));
                    break;
            }
        }

        /// <summary>
        /// Runs when a shown window closes. If a drain is still looping, that loop opens the next
        /// window by itself; otherwise the last queue is restarted when it still has entries.
        /// </summary>
        void RH_PopupWindowHelper_OnCloseEvent(PopupWindowResult result)
        {
            isEnableToProcessPopup = true;
            currentShowingPopupWindow = null;

            if (isProcessing == false && popupQueue[lastProcessedQueueType].Count > 0)
            {
                StartCoroutine(ProcessQueues(lastProcessedQueueType));
            }
        }

        public void Enqueue(PopupWindowContentsInfo popupWindowContent, PopupWindowQueueType queueType = PopupWindowQueueType.Default)
        {
            if (queueType == PopupWindowQueueType.Default)
            {
                queueType = PopupWindowQueueType.Immediatly;
            }
            if (popupQueue[queueType].Count >= queueNum)
            {
                throw new System.Exception(string.Format("{0} : There is no room to enqueue : current Num : {1}", this.name, queueNum.ToString()));
            }

            popupQueue[queueType].Enqueue(popupWindowContent);

            // OnLobby entries only wait here; Instance_onMainStateChanged drains them on entering
            // LOBBY.
            if (isProcessing == false && queueType == PopupWindowQueueType.Immediatly)
            {
                // 강제 실행!
                StartCoroutine(ProcessQueues(PopupWindowQueueType.Immediatly));
            }
        }

        /// <summary>
        /// Example: three immediate entries are enqueued. The first call opens window A before its
        /// first yield, and the next two only queue. The loop then idles a frame at a time until A
        /// closes, and opens B on the following frame. After the drain, leftover immediate entries
        /// are picked up, including ones that arrived during an OnLobby drain.
        /// </summary>
        IEnumerator ProcessQueues(PopupWindowQueueType type)
        {
            lastProcessedQueueType = type;
            isProcessing = true;

            while (popupQueue[type].Count > 0)
            {
                // The entry stays queued while a window is showing; it is only dequeued when it
                // can be opened.
                if (isEnableToProcessPopup)
                {
                    OpenPopupWindow(popupQueue[type].Dequeue());
                }

                yield return null;
            }

            isProcessing = false;

            // Windows queued to show at once while another queue was processed wait here.
            if (popupQueue[PopupWindowQueueType.Immediatly].Count > 0)
            {
                StartCoroutine(ProcessQueues(PopupWindowQueueType.Immediatly));
            }

            yield return null;
        }

        void OpenPopupWindow(PopupWindowContentsInfo popupWindowContent)
        {
            if (popupWindowDict.ContainsKey(popupWindowContent.type) == true)
            {
                popupWindowDict[popupWindowContent.type].OpenPopupWindow(popupWindowContent);
                // The close handler is attached at each open, and the helper marks itself busy
                // only after the window is opened.
                popupWindowDict[popupWindowContent.type].OnCloseEvent += RH_PopupWindowHelper_OnCloseEvent;
                currentShowingPopupWindow = popupWindowDict[popupWindowContent.type];

                isEnableToProcessPopup = false;
            }
        }
    }

    /// <summary>
    /// Builds message content for common prompts and hands it to the helper's immediate queue, so
    /// each prompt shows as soon as no other window is open.
    /// </summary>
    public class RH_PopupWindowUtility
    {
        RH_PopupWindowHelper popupHelper;

        public RH_PopupWindowUtility(RH_PopupWindowHelper helper)
        {
            popupHelper = helper;
        }

        public void DrawNotEnoughCoinWindow(System.Action<PopupWindowResult> callbackFunc)
        {
            // The text comes from the data manager's string handler; the caller's callback
            // receives the window's result.
            string message = RHSMainManager.Instance.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.notEnough_coin);

            PopupWindowContentsInfo contentsInfo = new PopupWindowContentsInfo
            {
                message = message,
                callBackFunc = callbackFunc
            };

            popupHelper.Enqueue(contentsInfo, PopupWindowQueueType.Immediatly);
        }

        /// <summary>
        /// Uses the default handler, which sends the player to the coin shop on Ok.
        /// </summary>
        public void DrawNotEnoughCoinWindow()
        {
            DrawNotEnoughCoinWindow(OnNotEnoughCoinWindowClosedEvent);
        }
        public void DrawNotEnoughLpWindow(System.Action<PopupWindowResult> callbackFunc)
        {
            string message = RHSMainManager.Instance.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.notEnough_LP);

            PopupWindowContentsInfo contentsInfo = new PopupWindowContentsInfo
            {
                message = message,
                callBackFunc = callbackFunc
            };

            popupHelper.Enqueue(contentsInfo, PopupWindowQueueType.Immediatly);
        }
        public void DrawNotEnoughLpWindow()
        {
            DrawNotEnoughLpWindow(OnNotEnoughLpWindowCloseEvent);
        }
        public void OnNotEnoughLpWindowCloseEvent(PopupWindowResult result)
        {
            switch (result)
            {
                case PopupWindowResult.Ok:
                    // FindObjectOfType finds only an active cash shop; with none open, Ok does
                    // nothing. SendMessage calls the named method on that shop's GameObject.
                    RHUI_CashShopManager openingCashshopWindow = GameObject.FindObjectOfType<RHUI_CashShopManager>();
                    if (openingCashshopWindow != null)
                    {
                        openingCashshopWindow.SendMessage("OpenLPShop");
                    }
                    break;
                case PopupWindowResult.Cancel:
                    break;
                default:
                    break;
            }
        }
        public void OnNotEnoughCoinWindowClosedEvent(PopupWindowResult result)
        {
            switch (result)
            {
                case PopupWindowResult.Ok:
                    RHUI_CashShopManager openingCashshopWindow = GameObject.FindObjectOfType<RHUI_CashShopManager>();
                    if (openingCashshopWindow != null)
                    {
                        openingCashshopWindow.SendMessage("OpenCoinShop");
                    }
                    break;
                case PopupWindowResult.Cancel:
                    break;
                default:
                    break;
            }
        }

    }
}
