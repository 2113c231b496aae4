using UnityEngine;

/// <summary>
/// On click, tells a linked tutorial to deactivate through SendMessage, but only while that
/// tutorial is active.
/// </summary>
public class RHUI_TutorialMessage : MonoBehaviour {

	public RHUI_Tutorial tutorial;

	private void OnClick()
	{
		if(tutorial != null && tutorial.isActiveTutorial)
		{
			tutorial.gameObject.SendMessage("InactiveTutorial");
		}

	}
}
