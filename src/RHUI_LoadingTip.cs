/*
 * At start, puts a random tip from the main manager in the label, if one is set.
 */
using UnityEngine;

public class RHUI_LoadingTip : MonoBehaviour
{
    public UILabel hintLabel;

    void Start()
    {
        if (hintLabel != null)
        {
			hintLabel.text = RHSMainManager.Instance.GetRandomTipString();
        }


    }
}
