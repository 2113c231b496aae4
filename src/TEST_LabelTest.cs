/*
 * RedrawTargetObj deactivates and then reactivates each target, so their OnDisable and OnEnable
 * run; OnGUI draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TEST_LabelTest : MonoBehaviour
{
    public List<GameObject> targetObject;
    public UILabel targetLabe;

    public void RedrawTargetObj()
    {
        foreach(GameObject target in targetObject)
        {
            target.SetActive(false);
            target.SetActive(true);
        }
    }

    void OnGUI()
    {
    }
}
