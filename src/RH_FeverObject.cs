/*
 * Responds to the OnFever and OnFeverEnd messages. Fever shows feverObject and hides the white-out
 * object and the background camera. Fever end brings those two back while feverObject stays
 * active. The camera is found by tag in Start, so the messages must arrive after Start has run.
 */
using UnityEngine;

public class RH_FeverObject : MonoBehaviour {
	
	public GameObject 		feverObject;
	public GameObject 		whiteOutObject;
	
	private GameObject		backgroundCamera;
	
	public void Start()
	{
		backgroundCamera		= GameObject.FindGameObjectWithTag("BackgroundCamera");
	}
	
	public void OnFever()
	{
		feverObject.SetActive( true );
		whiteOutObject.SetActive( false );
		backgroundCamera.SetActive( false );
	}
	
	public void OnFeverEnd()
	{
		whiteOutObject.SetActive( true );
		backgroundCamera.SetActive( true );
	}
}
