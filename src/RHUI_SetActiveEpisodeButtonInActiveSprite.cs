/*
 * When enabled, shows this episode button's inactive sprite for every episode of the current
 * channel except the current one, and hides it on other channels. Given the same channel and
 * episode settings, within the current channel it is the exact opposite of
 * RHUI_SetActiveEpisodeButtonSprite.
 */
using UnityEngine;
using Melmemex.Info;

public class RHUI_SetActiveEpisodeButtonInActiveSprite : MonoBehaviour
{

    private UISprite buttonSprite;

    public USER_SELCTED_CHARCTER channel;
    public EPISODE_STATE episode;
    // Use this for initialization
    void OnEnable()
    {
        buttonSprite = gameObject.GetComponent<UISprite>();

        if (buttonSprite != null)
        {
            SetInActiveButtonSprite();
        }
        else
        {
            Debug.Log("ERROR!!! UISprite is NULL!!!");
        }
    }

    private void SetInActiveButtonSprite()
    {
        if (channel != RHUI_ChannelInfo.CurrentChannel)
        {
            buttonSprite.enabled = false;
            return;
        }

        if (channel == RHUI_ChannelInfo.CurrentChannel && episode == RHUI_Episode.curEpState)
        {
            buttonSprite.enabled = false;
        }
        else
        {
            buttonSprite.enabled = true;
        }
    }

}
