/*
 * Switches the shared current episode first and only then refreshes the episode buttons, so
 * anything the refresh reads from RHUI_Episode.curEpState already sees the new episode.
 */
using UnityEngine;

using Melmemex.Info;

public class RHUI_EpisodeManager : MonoBehaviour
{
    public RHUI_EpisodeButtonManager buttonMgr;

    public void OpenEpisode(EPISODE_STATE episode)
    {
        SetEpisodeState(episode);
        buttonMgr.SetDefaultEpisodeButtons(episode);
    }


    public void SetEpisodeState(EPISODE_STATE episode)
    {
        RHUI_Episode.curEpState = episode;
    }
}
