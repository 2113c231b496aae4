/*
 * Each frame, casts a short ray downward from this object. When it hits a cell tagged with
 * RHUI_ScrollViewTitleNameChecker, it shows the background, character name and theme name whose
 * list index equals that cell's channel, and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ScrollViewTitleNameChange : MonoBehaviour
{
    public List<GameObject> backgroundList;
    public List<GameObject> characterNameList;
    public List<GameObject> themeNameList;

    private int prevIndex = -1;//-1 is default

    void Update()
    {
        Ray centerRay = new Ray( transform.position, Vector3.down );
        RaycastHit info;
        // The ray is only 0.5 units long, so only a cell just below this object counts.
        bool isHited = Physics.Raycast( centerRay, out info, 0.5f );

        if(isHited)
        {
            RHUI_ScrollViewTitleNameChecker titleChecker = info.transform.gameObject.GetComponent<RHUI_ScrollViewTitleNameChecker>();
            if(titleChecker == null)
            {
                return;
            }

            int checkValue = (int)titleChecker.channel;
            // prevIndex starts at -1 so that the first tagged hit switches the titles; repeated
            // hits on the same channel change nothing.
            if(checkValue == prevIndex)
            {
                return;
            }

            prevIndex = checkValue;

            foreach(GameObject obj in backgroundList)
            {
                obj.SetActive( false );
            }

            foreach(GameObject obj in characterNameList)
            {
                obj.SetActive( false );
            }

            foreach(GameObject obj in themeNameList)
            {
                obj.SetActive( false );
            }

            backgroundList[checkValue].SetActive(true);
            characterNameList[checkValue].SetActive(true);
            themeNameList[checkValue].SetActive(true);
        }
    }
}
