using UnityEngine;
using System.Collections;
using Melmemex.Info;

public class RHUI_EpisodeButtonMessage : MonoBehaviour
{
    public EPISODE_STATE episode;
    public GameObject target;

    void OnClick()
    {
        ArrayList tmp = new ArrayList(2);
        tmp.Add(RHUI_ChannelInfo.CurrentChannel);
        tmp.Add(episode);
        object tmp2 = tmp;

        target.SendMessage("GoEpisode", tmp2);
    }
}
