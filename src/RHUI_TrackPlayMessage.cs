/*
 * A component with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

public class RHUI_TrackPlayMessage : MonoBehaviour
{
}
