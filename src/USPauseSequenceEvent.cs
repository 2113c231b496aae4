/*
 * Timeline event that pauses the assigned USSequencer when fired and does nothing per frame. An
 * unassigned sequence only logs a warning naming this event.
 */
using UnityEngine;

[USequencerFriendlyName("Pause uSequence")]
[USequencerEvent("Sequence/Pause uSequence")]
public class USPauseSequenceEvent : USEventBase {
	public USSequencer sequence;
	
	public USPauseSequenceEvent() {	
	}
	
	public override void FireEvent() {
		if (!sequence) {
			Debug.LogWarning("No sequence for USPauseSequenceEvent : "+this.name, this);
		}
		
		if (sequence) sequence.Pause();
		
	}

	public override void ProcessEvent (float deltaTime){ 
	}
}
