/*
 * Timeline event that stops the assigned USSequencer when fired and does nothing per frame. An
 * unassigned sequence only logs a warning naming this event.
 */
using UnityEngine;

[USequencerFriendlyName("stop uSequence")]
[USequencerEvent("Sequence/Stop uSequence")]
public class USStopSequenceEvent : USEventBase {
	public USSequencer sequence;
	
	public USStopSequenceEvent() {	
	}
	
	public override void FireEvent() {
		if (!sequence) {
			Debug.LogWarning("No sequence for USstopSequenceEvent : "+this.name, this);
		}
		
		if (sequence) sequence.Stop();
	}

	public override void ProcessEvent (float deltaTime){ 
	}

}
