/*
 * Refreshes a list of episode button objects by switching all of them off and then all back on.
 * Unity then runs OnDisable and OnEnable on the active components beneath them, so each one
 * recomputes its state.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.Info;

public class RHUI_EpisodeButton : MonoBehaviour
{
    public List<GameObject> episodeButtonList;

    private void OpenEpisodeButton(object value)
    {
        EPISODE_STATE eposideState = (EPISODE_STATE)value;

       SetDefalutEpisodeButtons();
    }

    public void SetDefalutEpisodeButtons()
    {
        foreach (GameObject episodeButton in episodeButtonList)
        {
            episodeButton.SetActive(false);
        }

        foreach (GameObject episodeButton in episodeButtonList)
        {
            episodeButton.SetActive(true);
        }
    }
}
