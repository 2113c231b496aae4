/*
 * On each enable, waits until the UI manager has loaded. It then shows each of the
 * MELMEMEX_INFO.stageCount stage buttons only if the main manager reports that stage enabled for
 * the current channel and episode.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_StageButton : MonoBehaviour
{
    public List<GameObject> stageButtonList;

    void OnEnable()
    {
        StartCoroutine(EnableButton());
    }

    System.Collections.IEnumerator EnableButton()
    {
        while(RHSMainManager.Instance.uiManagerLoaded == false)
        {
            yield return null;
        }

        OpenButton();
    }

    public void OpenButton()
    {
        USER_SELCTED_CHARCTER curChannel = RHUI_ChannelInfo.CurrentChannel;
        EPISODE_STATE curEpisode = RHUI_Episode.curEpState;

        for(int i = 0; i < MELMEMEX_INFO.stageCount; ++i)
        {
            bool isActiveStage = RHSMainManager.Instance.GetStoryStageEnabled( (int)curChannel + 1, (int)curEpisode + 1, i + 1 );

            // stageButtonList needs at least stageCount entries.
            stageButtonList[i].SetActive( isActiveStage );
        }
    }
}
