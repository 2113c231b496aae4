/*
 * When enabled, shows one stage bar's mesh renderer only if the bar's configured channel and
 * episode are the current ones and that stage is story-enabled. Bars of other channels or episodes
 * are always hidden.
 */
using UnityEngine;

using Melmemex.Info;

public class RHUI_SetActiveStageBarRenderer : MonoBehaviour
{
    private MeshRenderer meshRenderer;
    public USER_SELCTED_CHARCTER channel;
    public EPISODE_STATE episode;
    public STAGE_STATE stage;
    // Use this for initialization

    void OnEnable()
    {
        meshRenderer = gameObject.GetComponent<MeshRenderer>();

        if (meshRenderer != null)
        {
            SetActiveStageBarMeshRenderer();
        }
        else
        {
            Debug.Log("ERROR!!!! MeshRenderer is NULL");
        }
    }

    private void SetActiveStageBarMeshRenderer()
    {
        USER_SELCTED_CHARCTER currentChannel = RHUI_ChannelInfo.CurrentChannel;

        EPISODE_STATE currentEpisode = RHUI_Episode.curEpState;

        if (channel == RHUI_ChannelInfo.CurrentChannel && episode == RHUI_Episode.curEpState)
        {
            // Combines the zero-based current channel and episode with this bar's stage, turning
            // all three into one-based numbers.
            bool isStageOpen = RHSMainManager.Instance.GetStoryStageEnabled((int)currentChannel + 1, (int)currentEpisode + 1, (int)stage + 1);

            meshRenderer.enabled = isStageOpen;
        }
        else
        {
            meshRenderer.enabled = false;
        }
    }
}
