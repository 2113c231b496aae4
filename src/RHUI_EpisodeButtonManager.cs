/*
 * Takes a boxed EPISODE_STATE and asks each RHUI_GameObjectRefreshManager in episodeButton, in
 * list order, to refresh its objects.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.Info;

public class RHUI_EpisodeButtonManager : MonoBehaviour
{
    public List<RHUI_GameObjectRefreshManager> episodeButton;

    public void SetDefaultEpisodeButtons(object value)
    {
        EPISODE_STATE eposideState = (EPISODE_STATE)value;

        for (int i = 0; i < episodeButton.Count; i++)
        {
           
            episodeButton[i].SetRefreshGameObject();
        }
    }
}
