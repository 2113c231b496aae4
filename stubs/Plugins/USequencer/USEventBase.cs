// Stand-in for uSequencer's USEventBase: a timeline event that its USSequencer fires at FireTime and steps for Duration seconds.
using UnityEngine;

public abstract class USEventBase : MonoBehaviour
{
    public float FireTime;
    public float Duration;
    public GameObject AffectedObject;

    internal bool fired;

    public abstract void FireEvent();

    public abstract void ProcessEvent(float runningTime);
}
