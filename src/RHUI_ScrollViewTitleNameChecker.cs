/*
 * Tags a scroll view cell with its channel, which the title changer reads.
 */
using UnityEngine;

public class RHUI_ScrollViewTitleNameChecker : MonoBehaviour
{
    [HideInInspector]
    public USER_SELCTED_CHARCTER channel;
}
