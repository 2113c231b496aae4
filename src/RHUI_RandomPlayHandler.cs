/*
 * Empty component with only a public parameterless constructor and no behaviour.
 */
using UnityEngine;

public class RHUI_RandomPlayHandler : MonoBehaviour
{
    public RHUI_RandomPlayHandler() {}
}
