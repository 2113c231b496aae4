/*
 * Shows or hides every object in sequenceUIArray when Cani signals the in-game UI sequence.
 */
using UnityEngine;

public class RHInGameUISequenceReciever : MonoBehaviour
{
	public Cani aniMgr;
	public GameObject[] sequenceUIArray;
	
	void OnEnable()
	{
		if(aniMgr == null)
		{
			aniMgr = GameObject.FindWithTag("AnimationManager").GetComponent<Cani>();
		}
	}
	
	void Start ()
	{
		// The manager is looked up in OnEnable, which runs before Start, so it is already set when
		// subscribing.
		aniMgr.InGameSequenceDelegate += OnInGameUISequence;
	}
	
	void ChangeActive(bool state)
	{
		foreach(GameObject sequence in sequenceUIArray)
		{
			sequence.SetActive(state);
		}
	}
	
	void OnInGameUISequence(SEQUENCE seq)
	{
		switch(seq)
		{
		case SEQUENCE.InGameUI_IN:
			ChangeActive(true);
			break;
		case SEQUENCE.InGameUI_OUT:
			ChangeActive(false);
			break;
		}
	}
}
