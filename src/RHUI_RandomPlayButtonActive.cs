/*
 * At start, asks the data manager whether random play is enabled for diffculty. It shows only the
 * activeList entry indexed by the matching ACTIVE_BUTTON value. It then enables either the word
 * balloon (locked) or the random play message (unlocked), never both.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_RandomPlayButtonActive : MonoBehaviour
{
    public LEVEL_OF_DIFFICULTY diffculty;
    public RHUI_WordBallonMessage ballonMessage = null;
    public RHUI_RandomPlayMessage randomPlayMessage = null;
    public List<GameObject> activeList;

    void Start()
    {
        bool diffcultyRandomActive = RHSMainManager.Instance.dataManager.GetRandomEnabled( diffculty );

        foreach( GameObject activeObject in activeList )
        {
            activeObject.SetActive(false);
        }

        if( diffcultyRandomActive == false )
        {
            activeList[(int)ACTIVE_BUTTON.InActive].SetActive(true);
            ballonMessage.enabled = true;
        }
        else
        {
            activeList[(int)ACTIVE_BUTTON.Active].SetActive(true);
            ballonMessage.enabled = false;
        }

        randomPlayMessage.enabled = !ballonMessage.enabled;
    }
}
