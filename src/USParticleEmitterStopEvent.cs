/*
 * Timeline event that stops the ParticleSystem on the affected object when fired. Its per-frame
 * step is empty, so it acts as an instant trigger.
 */
using UnityEngine;

[USequencerEvent("Particle System/Stop Emitter")]
[USequencerFriendlyName("Stop Emitter (Legacy)")]
public class USParticleEmitterStopEvent : USEventBase {
	public USParticleEmitterStopEvent() {	
	}
	
	public override void FireEvent() {
		ParticleSystem o_particleSystem = this.AffectedObject.GetComponent<ParticleSystem>();
		// With no ParticleSystem, the event only logs and returns, leaving the object unchanged.
		if (!o_particleSystem) {
			Debug.Log("Attempting to emit particles, but the object has no particleSystem USParticleEmitterStartEvent::FireEvent");
			return;
		}
		o_particleSystem.Stop();
	}

	public override void ProcessEvent (float deltaTime){ 
	}
}
