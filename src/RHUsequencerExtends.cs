/*
 * Sequencer timeline event, listed under Animator/SetTrigger, that raises triggerMessage on
 * targetAnimator when the timeline fires it, and does nothing if no animator is assigned.
 */
using UnityEngine;

[USequencerEvent("Animator/SetTrigger")]
[USequencerFriendlyName("SetTrigger")]
public class RHUsequencerExtends : USEventBase
{
    public Animator targetAnimator;
    public string triggerMessage = "trigger";

    public override void FireEvent()
    {
        if (targetAnimator != null)
        {
            targetAnimator.SetTrigger(triggerMessage);
        }
    }

    /// <summary>
    /// Left empty because the event acts only once, in FireEvent, with no work per running-time
    /// update.
    /// </summary>
    public override void ProcessEvent(float runningTime)
    {

    }
}
