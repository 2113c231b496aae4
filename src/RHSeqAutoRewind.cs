/*
 * Hooks Rewind to the sequencer's finished, paused and started events, falling back to the sibling
 * USSequencer that RequireComponent guarantees.
 */
using UnityEngine;

[RequireComponent(typeof(USSequencer))]
public class RHSeqAutoRewind : MonoBehaviour 
{
	public USSequencer targetSequencer;
	
	void Awake()
	{
		if(!targetSequencer) targetSequencer = gameObject.GetComponent<USSequencer>();
		targetSequencer.PlaybackFinished	+= Rewind;
		targetSequencer.PlaybackPaused		+= Rewind;
		targetSequencer.PlaybackStarted		+= Rewind;
	}
	
	private void Rewind()
	{
		Debug.Log("asdlkgjlaskdjglkajsdg");
	}
}
