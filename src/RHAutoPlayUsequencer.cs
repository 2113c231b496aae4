/*
 * Plays the assigned sequencer once on Start, and only when the game is not in gameplay.
 */
using UnityEngine;


public class RHAutoPlayUsequencer : MonoBehaviour 
{
	public USSequencer SequencerAnimation;
	
	void Start()
	{
		if (RHSMainManager.Instance.gameState == GAME_STATE.NOT_IN_GAMEPLAY && SequencerAnimation)
		{
			SequencerAnimation.Play();
		}
	}
}
