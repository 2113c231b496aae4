/*
 * Opens the page link first, then opens the web link when no more than one second of level time
 * has passed between the two calls.
 */
using UnityEngine;

public class RHUI_FacebookConnect : MonoBehaviour
{
	public void OpenFacebook()
	{
		var startTime = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://page/000000000000000");
		if (Time.timeSinceLevelLoad - startTime <= 1.0f)
		{
			Application.OpenURL("https://www.facebook.com/000000000000000");
		}
	}
}
