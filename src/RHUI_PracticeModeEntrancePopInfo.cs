/*
 * A component that only holds a public RHUI_EntrancePopHandler reference for other code to use.
 */
using UnityEngine;

public class RHUI_PracticeModeEntrancePopInfo : MonoBehaviour
{
    public RHUI_EntrancePopHandler entrancePopHandler;

}
