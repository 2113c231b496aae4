/*
 * Credits screen behaviour: pressing Escape plays the click clip and sends OnClick to the assigned
 * back button, while public handlers load the lobby scene or open a social page, first as an app
 * link and then as a web address.
 */
using UnityEngine;

public class RHUI_Credit : MonoBehaviour {
	
	public GameObject backButton;
	public AudioClip audioClip;

	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			NGUITools.PlaySound( audioClip, 1.0f, 1.0f);					
			backButton.SendMessage("OnClick");
		}
	}
	
	public void GoTitle() 
	{	
		Application.LoadLevel("Lobby_Renewal");
	}
	
	public void OpenFacebook () 
	{
		// Takes the level time before the app link is opened, so the check below can measure how
		// much level time passed across that call.
		float oldtime = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://page/100000000000001");
		
		// If one second or less of level time has passed, the web address is opened as well.
		if(Time.timeSinceLevelLoad - oldtime <= 1)
		{
			Application.OpenURL("https://www.facebook.com/100000000000001");
		}
	}
}
