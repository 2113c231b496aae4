/*
 * Shows notice messages one at a time from the data manager's notice list. CheckNotice looks only
 * at the head of the list; for a known type it marks the notice as seen and either opens the
 * separate review popup or stores the text. ActivePopup then shows the window with that text.
 * InactivePopup hides the window and, while notices remain, runs ActivePopup again, so notices
 * appear back to back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHUI_MessagePopup : MonoBehaviour {
    /// <summary>
    /// Text waiting to be shown; it is emptied once copied to the label, so one notice is shown
    /// once.
    /// </summary>
    private string messageString = string.Empty;
    public UILabel msgLabel;
    public List<GameObject> activeList;
    public GameObject windowObj;
    public GameObject backgroundObj;
    public GameObject backButtonObj;
    public GameObject backButtonTempObj;

    public RHUI_Tutorial tutorial;
    public GameObject reviewPopup;


    void ActivePopup()
    {
        bool isNoticeActive = CheckNotice();

        // This is false for a review request, which uses its own popup, and for notice types not
        // listed in CheckNotice.
        if (isNoticeActive)
        {
            if (messageString != string.Empty)
            {
                #region 출력 메시지가 있을 경우 

                RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.OPEN;

                SetMsgLabel(messageString);
                messageString = string.Empty;

                backgroundObj.SetActive(true);  // Background
                windowObj.SetActive(true);      // Window
                backButtonTempObj.SetActive(true);
                // Started after the window is activated, because the coroutine waits on the
                // window's animation.
                this.StartCoroutine("ActiveBackgroundButton");

                #endregion
            }
        }
    }

    /// <summary>
    /// 뒤로가기 키로 창이 닫히는 현상을 방지하기 위해 배경화면 보다 빠르게 닫히는 
    /// 임시 배경화면을 이용한다.
    /// </summary>
    IEnumerator ActiveBackgroundButton()
    {
        // Polls once per frame; if no window animation is playing, the swap happens on the first
        // pass.
        while (windowObj.animation.isPlaying)
        {
            yield return null;
        }

        backButtonObj.SetActive(true);
        backButtonTempObj.SetActive(false);
    }

    void InactivePopup()
    {
        SetActiveObjectList(false);

        List<NOTICE_MESSAGE> noticeList = RHSMainManager.Instance.dataManager.GetNoticeList();
        // With more notices waiting, the state is reset to CLOSE first, and ActivePopup sets OPEN
        // again only if the next notice yields a message.
        if (noticeList.Count != 0)
        {
            RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;
            ActivePopup();

        }
        else 
        {
            RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.CLOSE;
        }
    }

    #region Notice 메시지 표시

    void SetMsgLabel(string label)
    {
        msgLabel.text = label;
    }

    void SetActiveObjectList(bool isEnalbed)
    {
        windowObj.SetActive(isEnalbed);  
        backgroundObj.SetActive(isEnalbed);
        backButtonObj.SetActive(isEnalbed);
    }

    /// <summary>
    /// Active된 공지 메시지를 확인.
    /// </summary>
    /// <returns>
    /// 공지 메시지가 있을 경우 true, 아니면 false.
    /// </returns>
    bool CheckNotice()
    {
        bool active = false;

        List<NOTICE_MESSAGE> noticeList = RHSMainManager.Instance.dataManager.GetNoticeList();
        if (noticeList.Count != 0)
        {
            // Only the first notice is handled per call; the rest wait for InactivePopup.
            switch (noticeList[0])
            {
                case NOTICE_MESSAGE.requestReview:
                if(reviewPopup != null)
                {
                    string message = RHSMainManager.Instance.dataManager.GetNoticeMessage(noticeList[0]);
                    RHUI_ReviewPopup reviewPopupComponent = reviewPopup.GetComponent<RHUI_ReviewPopup>();
                    if (reviewPopupComponent != null)
                        reviewPopupComponent.desc = message;

                    RHUI_ExitPopupManager.state = RHUI_ExitPopupManager.PopupState.OPEN;
                    reviewPopup.SetActive(true);
                }

                // Marked as seen even when reviewPopup is unassigned, so the review request is
                // consumed either way.
                RHSMainManager.Instance.dataManager.CheckNoticeMessage_Noticed(noticeList[0]);

                break;

                case NOTICE_MESSAGE.channelOpened_2:
                case NOTICE_MESSAGE.channelOpened_3:
                case NOTICE_MESSAGE.channelOpened_4:
                case NOTICE_MESSAGE.characterOpened_Wayne:
                case NOTICE_MESSAGE.characterOpened_Lita:
                case NOTICE_MESSAGE.characterOpened_Numi:
                case NOTICE_MESSAGE.practiceMode_WayneOpened:
                case NOTICE_MESSAGE.practiceMode_LitaOpened:
                case NOTICE_MESSAGE.practiceMode_NumiOpened:
                case NOTICE_MESSAGE.rankingModeOpened:
                case NOTICE_MESSAGE.allClear_practiceMode:
                case NOTICE_MESSAGE.allAchievementClear:
                    // Any NOTICE_MESSAGE value not listed in these cases is neither shown nor
                    // marked, and active stays false.
                    messageString = RHSMainManager.Instance.dataManager.GetNoticeMessage(noticeList[0]);
                    RHSMainManager.Instance.dataManager.CheckNoticeMessage_Noticed(noticeList[0]);

                    active = true;

                    break;
            }
        }

        return active;
    }
    #endregion
}
