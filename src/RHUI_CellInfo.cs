/*
 * Fills one track cell with its title and at most one medal. It then hands the track's music ID
 * and episode number to the cell's RHUI_CellMessage, which handles the click.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_CellInfo : MonoBehaviour {

    private enum MEDAL_STATE
    {
        Gold,
        Silver,
        Bronze,
        MaxValue,
        Default,
    }

    public UILabel musicTitle;
    public List<GameObject> medalList;



    void Awake()
    {
    }

    #region Cell Info SET
    public void SetCellInfo(string title, TRACK_ACHIEVEMENT achievement, string musicID, int episodeNum)
    {
        // Medals are cleared first, so a reused cell keeps none of the previous track's medals.
        foreach (var medal in medalList)
        {
            medal.SetActive(false);
        }

        musicTitle.text = title;

        // Medal On
        if (achievement == 0)
        {
            foreach (GameObject _object in medalList)
            {
                _object.SetActive(false);
            }
        }
        else
        {
            // Achievement value 1 selects medalList[0], value 2 selects medalList[1], and so on.
            int index = (int)achievement - 1 ;
            medalList[index].SetActive(true);
        }


        RHUI_CellMessage cellMessage = this.gameObject.GetComponent<RHUI_CellMessage>();
        if (cellMessage != null)
        {
            cellMessage.musicID = musicID;
            cellMessage.episodeIndex = episodeNum;
        }
    }
    #endregion

}
