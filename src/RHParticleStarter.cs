/*
 * Exposes a public method that starts the attached particle system.
 */
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]
public class RHParticleStarter : MonoBehaviour {
	public void PlayParticle() {
		particleSystem.Play();
	}
}
