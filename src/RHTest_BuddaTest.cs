/*
 * IMGUI test buttons that fire four animator triggers, whose names are set in the inspector, on
 * targetAnimator and start playback of targetUSequencer.
 */
using UnityEngine;

public class RHTest_BuddaTest : MonoBehaviour
{
    public Animator targetAnimator;
    public string trigger1String;
    public string trigger2String;
    public string trigger3String;
    /// <summary>
    /// Trigger name sent by the "trigger0 Start" button.
    /// </summary>
    public string trgiier0String;

    public USSequencer targetUSequencer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("trigger1 Start"))
        {
            // SetTrigger raises the named trigger parameter, which stays set until a transition
            // that uses it consumes it.
            targetAnimator.SetTrigger(trigger1String);
        }

        if (GUILayout.Button("trigger2 Start"))
        {
            targetAnimator.SetTrigger(trigger2String);
        }

        if( GUILayout.Button( "trigger3 Start" ) )
        {
            targetAnimator.SetTrigger(trigger3String);
        }

        if( GUILayout.Button( "trigger0 Start" ) )
        {
            targetAnimator.SetTrigger(trgiier0String);
        }

        if( GUILayout.Button( "Usequencer Start" ) )
        {
            targetUSequencer.Play();
        }
    }
}
