/*
 * Debug IMGUI panel for driving the popup manager and the notice-message queue by hand. Nothing
 * but a "Store Popup Mgr" button is drawn until that button caches the main manager's popup
 * helper, and the whole panel is hidden while that helper reports it cannot process popups. The
 * left area shows either the popup-type list with Show/Enqueue buttons or the current notice
 * queue. The right area has a tab grid that picks between editing the shared contentInfo and
 * picking a NOTICE_MESSAGE to enqueue. The bottom strip shows the result text that OnWindowCLosed
 * stores when a popup closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Melmemex.Maincore.Helpers;
using Melmemex.UI;

namespace Brinolio.Test
{
    public class TEST_POpup : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Filled lazily from the singleton on the first OnGUI call rather than in Awake or Start.
        /// </summary>
        private RHSMainManager mainMgr = null;
        /// <summary>
        /// Stays null until the button in OnGUI stores it, and that null check is the gate for
        /// drawing the rest of the panel.
        /// </summary>
        private RH_PopupWindowHelper popupMgr;


        /// <summary>
        /// One object serves every popup request: the right panel edits its message and OK text,
        /// and each Show/Enqueue click overwrites its type and callback before passing this same
        /// instance on.
        /// </summary>
        private PopupWindowContentsInfo contentInfo	= new PopupWindowContentsInfo();

        /// <summary>
        /// Maps a selection-grid row index to its enum value and is filled in step with
        /// messageTypes, so row i in the grid always names the value stored under key i.
        /// </summary>
        private Dictionary<int, NOTICE_MESSAGE> messageTypeDict = new Dictionary<int, NOTICE_MESSAGE>();
        private List<GUIContent> messageTypes = new List<GUIContent>();
        
        /// <summary>
        /// Index 0 pairs the popup list (left) with the message editor (right), and index 1 pairs
        /// the notice queue (left) with the message-type picker (right).
        /// </summary>
        GUIContent[] contentTabs =
        {
            new GUIContent( "Custom Message"),
            new GUIContent( "Message Types")
        };
        private int selectedContentView = 0;
        private int messageTypeSelected = 0;
        private Vector2 messageTypeScrollPos = new Vector2();
        private Vector2 drawMsgListScrollPos = new Vector2();

        private Vector2 scrollPos			= new Vector2();
        private string ResultString			= string.Empty;
        private bool popupSelectorShow      = false;
        #endregion Fields

        /// <summary>
        /// On the OnEnable.
        /// </summary>
        void OnEnable() {
            int count = 0;
            messageTypes.Clear();
            
            // Enum.GetValues returns the values sorted by their underlying number, so row indices
            // follow that order.
            foreach (NOTICE_MESSAGE nm in System.Enum.GetValues(typeof(NOTICE_MESSAGE))) {
                messageTypes.Add( new GUIContent( nm.ToString() ) );
                messageTypeDict[count] = nm;
                count++;
            }
        }
        /// <summary>
        /// On the GUI.
        /// </summary>
        void OnGUI()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }

            // Splits the screen into two halves above an 80-pixel result strip; on a 1280x720
            // screen the left box is x 5 w 630 h 620, the right box is x 645 w 620, and the result
            // box is y 630 w 1260.
            Rect PopupCreateBox = new Rect(5f, 5f, Screen.width / 2 - 10, Screen.height - 100);
            Rect ValuesBox      = new Rect(Screen.width / 2 + 5, 5f, Screen.width / 2 - 20, Screen.height - 100);
            Rect ResultBox      = new Rect(5f, Screen.height - 90, Screen.width - 20, 80f);

            if (popupMgr == null)
            {
                if (GUILayout.Button("Store Popup Mgr"))
                    popupMgr = mainMgr.popupWindowMananger;
            }
            else
            {
                // While the helper reports it cannot process popups, OnGUI returns early and the
                // whole panel disappears.
                if( !popupMgr.IsEnableToProcessPopup )
                    return;

                GUI.Box(PopupCreateBox, string.Empty);
                GUI.Box(ValuesBox,      string.Empty);
                GUI.Box(ResultBox,      string.Empty);

                GUILayout.BeginArea(PopupCreateBox);
                {
                    // This reads selectedContentView before the tab grid further down updates it,
                    // so after a tab click the left area switches on the next OnGUI event.
                    switch (selectedContentView)
                    {
                        case 0:
                            DrawPopupSelecter();
                            break;
                        case 1:
                            DrawMessageList();
                            break;
                        default:
                            break;
                    }
                }

                GUILayout.EndArea();

                GUILayout.BeginArea(ValuesBox);
                {
                    selectedContentView = GUILayout.SelectionGrid(selectedContentView, contentTabs, 2);
                    switch (selectedContentView)
                    {
                        case 0:
                            DrawPopupContents();
                            break;
                        case 1:
                            DrawMessageTypeSelector();
                            break;
                    }
                }
                GUILayout.EndArea();

                GUILayout.BeginArea(ResultBox);
                {
                    DrawResult();
                }
                GUILayout.EndArea();
            }
        }

        private void DrawMessageTypeSelector()
        {
            messageTypeScrollPos = GUILayout.BeginScrollView(messageTypeScrollPos);
            // The chosen row index is later used as the key into messageTypeDict.
            messageTypeSelected = GUILayout.SelectionGrid(messageTypeSelected, messageTypes.ToArray(), 1);
            GUILayout.EndScrollView();
            GUILayout.Space(10);

            GUILayout.BeginHorizontal();
            if( GUILayout.Button( "Enqueue", GUILayout.Height(50) ) )
            {
                RHPlayerData playerData = mainMgr.dataManager.playerData;
                NOTICE_MESSAGE noticeMessage = messageTypeDict[messageTypeSelected];

                // Adds the message only when it is not already in the queue, so the list holds
                // each type at most once.
                if (!playerData.playerInformation.shouldNotice_Notice.Contains(noticeMessage))
                {
                    playerData.playerInformation.shouldNotice_Notice.Add(noticeMessage);
                }
            }

            if( GUILayout.Button( "Start Process", GUILayout.Height(50) ) )
            {
                // Within one click the state is set to CI_LOGO and then LOBBY, unlike the button
                // in DrawPopupSelecter, which sets LOBBY alone.
                RHSMainManager.Instance.mainState = MAIN_STATE.CI_LOGO;
                RHSMainManager.Instance.mainState = MAIN_STATE.LOBBY;
            }
                
            GUILayout.EndHorizontal();
            
        }

        private void DrawMessageList()
        {
            GUILayout.Label("Notice Message Queue");
            drawMsgListScrollPos = GUILayout.BeginScrollView(drawMsgListScrollPos);
            {
                // Reads the live queue on every OnGUI pass, so entries added by the Enqueue button
                // show up at once.
                foreach (NOTICE_MESSAGE nm in RHSMainManager.Instance.dataManager.playerData.playerInformation.shouldNotice_Notice)
                {
                    GUILayout.Label("\t" + nm.ToString());
                }
            }
            GUILayout.EndScrollView();
        }

        private void DrawPopupContents()
        {
            GUILayout.Label("Message :");

            if (contentInfo == null)
                contentInfo = new PopupWindowContentsInfo();

            // Replaces a null message with an empty string before it is handed to the text area.
            if (string.IsNullOrEmpty(contentInfo.message))
                contentInfo.message = string.Empty;

            contentInfo.message = GUILayout.TextArea(contentInfo.message, GUILayout.Height(150));

            GUILayout.Label("Ok Btn String");
            if (contentInfo.okButtonString == null)
                contentInfo.okButtonString = string.Empty;


            contentInfo.okButtonString = GUILayout.TextArea(contentInfo.okButtonString);

        }

        private void DrawPopupSelecter()
        {
            scrollPos = GUILayout.BeginScrollView(scrollPos);

            // Draws one row per PopupWindowType value.
            foreach (PopupWindowType popupType in System.Enum.GetValues(typeof(PopupWindowType)))
            {
                GUILayout.BeginHorizontal();

                GUILayout.Label(popupType.ToString());
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Show", GUILayout.Width(70)))
                {
                    // Show queues the popup with the Immediatly type, while Enqueue queues it with
                    // the OnLobby type.
                    contentInfo.type				= popupType;
                    contentInfo.callBackFunc        = OnWindowCLosed;
                    popupMgr.Enqueue(contentInfo, PopupWindowQueueType.Immediatly);
                }

                if (GUILayout.Button("Enqueue", GUILayout.Width(70)))
                {
                    contentInfo.type				= popupType;
                    contentInfo.callBackFunc        = OnWindowCLosed;
                    popupMgr.Enqueue(contentInfo,   PopupWindowQueueType.OnLobby);
                }

                GUILayout.EndHorizontal();
            }

            GUILayout.EndScrollView();

            if (GUILayout.Button("Change Main State to Lobby"))
            {
                mainMgr.mainState = MAIN_STATE.LOBBY;
            }
        }

        /// <summary>
        /// Stores the closing result as text for DrawResult to show in the bottom box.
        /// </summary>
        private void OnWindowCLosed(PopupWindowResult result)
        {
            this.ResultString = result.ToString();
        }

        private void DrawResult()
        {
            GUILayout.Label(ResultString);
        }
    }
}
