using UnityEngine;

public class Debug_GameModeButtonActive : MonoBehaviour {

	private RHUI_ModeButtonActive modeActive;
	
	//Hold the last mode active option;
	private ACTIVE_BUTTON saveButtonState;

	// Use this for initialization
	void Awake () 
	{
		modeActive = this.gameObject.GetComponentInChildren<RHUI_ModeButtonActive>();
		
		if(modeActive == null)
		{
			Debug.Log("ERROR!!! RHUI_ModeButtonActive is null");			
		}
		
		saveButtonState = modeActive.activeState;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(saveButtonState != modeActive.activeState)
		{
			modeActive.SendMessage("ActiveModeButton");
			saveButtonState = modeActive.activeState;
		}
	}
}
