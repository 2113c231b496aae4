/*
 * On an NGUI click, sends GoEpisode to target with a two-element list: the current channel first
 * and this button's episode second.
 */
using UnityEngine;
using System.Collections;
using Melmemex.Info;

public class RHUI_EpisodeButtonMessage : MonoBehaviour
{
    public EPISODE_STATE episode;
    public GameObject target;

    void OnClick()
    {
        ArrayList channelAndEpisode = new ArrayList(2);
        channelAndEpisode.Add(RHUI_ChannelInfo.CurrentChannel);
        channelAndEpisode.Add(episode);

        target.SendMessage("GoEpisode", channelAndEpisode);
    }
}
