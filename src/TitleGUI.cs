/*
 * Runs the title screen's touch input. After touchBlockTime, it raycasts from the main camera
 * where the first touch begins and where it ends, and records the names of the colliders hit.
 * While a press is on leftButton or rightButton, it plays that button's touch animation. When a
 * release lands on the same button, PlayOutro hides the title and buttons and plays one of two
 * outro clips. After any recorded release, both buttons are stopped and hidden and the recorded
 * names are cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleGUI : MonoBehaviour 
{
	private string touchedObject = string.Empty;
	private string endedObject = string.Empty;

    public float touchBlockTime;
    /// <summary>
    /// Alternates between pressed and up so each touch phase is recorded once per press.
    /// </summary>
    private string preKeyStatus = string.Empty;

    private static Dictionary<string, int> ach;
    private static Dictionary<string, int> aci;

    void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
        // Input in the first touchBlockTime seconds after the scene loads is ignored.
        if (Time.timeSinceLevelLoad > touchBlockTime)
        {
            ProcClick();
            GameObject touchButton;
            switch (touchedObject)
            {
                case "leftButton":
                    touchButton = GameObject.Find("button_touch1");
                    if (touchButton)
                    {
                        touchButton.animation.Play("Button_touch_A");
                    }
                    break;
                case "rightButton":
                    touchButton = GameObject.Find("button_touch2");
                    if (touchButton)
                    {
                        touchButton.animation.Play("Button_touch_B");
                    }
                    break;
            }

            // A release that hit nothing leaves endedObject empty, so this block waits for a later
            // release.
            if (endedObject != string.Empty)
            {
                // Only a release on the collider that was pressed starts the outro; pressing
                // leftButton and releasing on rightButton just resets the buttons.
                if (endedObject == touchedObject)
                {
                    switch (endedObject)
                    {
                        case "leftButton":
                            // The number only selects the outro clip inside PlayOutro.
                            PlayOutro(2);
                            break;
                        case "rightButton":
                            PlayOutro(4);
                            break;
                    }
                }

                string[] buttonNames = { "button_touch1", "button_touch2" };

                foreach (string objName in buttonNames)
                {
                    GameObject targetButton = GameObject.Find(objName);
                    Debug.Log(targetButton);

                    foreach (Animation ani in targetButton.GetComponentsInChildren<Animation>())
                    {
                        ani.Stop();
                    }
                    foreach (Renderer target in targetButton.GetComponentsInChildren<Renderer>())
                    {
                        target.enabled = false;
                    }
                }
                touchedObject = string.Empty;
                endedObject = string.Empty;
            }
        }
    }
	/// <summary>
	/// Waits one second, then loads the scene with this build index.
	/// </summary>
	IEnumerator ButtonTouched( int level )
	{
		yield return new WaitForSeconds(1.0f);

		Application.LoadLevel( level ); 
	}
	
	void ProcClick()
	{
		if( Input.touchCount > 0 )
		{
			// Example: a press on leftButton stores its name and sets status to pressed; later
			// Began phases are ignored until an Ended phase sets status to up.
			if( Input.touches[0].phase == TouchPhase.Began && preKeyStatus != "pressed")
			{
				touchedObject = ClickPosProc(Input.touches[0].position);
                preKeyStatus = "pressed";
			}
			if( Input.touches[0].phase == TouchPhase.Ended && preKeyStatus != "up" )
			{
				endedObject = ClickPosProc(Input.touches[0].position);
                preKeyStatus = "up";
			}
		}
	}
	void PlayOutro( int level )
	{
		GameObject title_sq = GameObject.Find("title_sq");
		// GameObject.Find returns only active objects, so title_sq, both buttons and outro must be
		// active in the scene.
		title_sq.SetActive(false);
		
		string[] buttonNames = {"button_touch1", "button_touch2"};

		foreach( string objName in buttonNames )
		{
			GameObject targetButton = GameObject.Find(objName);
			Debug.Log(targetButton);
			
			foreach( Animation ani in targetButton.GetComponentsInChildren<Animation>() )
			{
				ani.Stop();
			}
			foreach( Renderer target in targetButton.GetComponentsInChildren<Renderer>() )
			{
				target.enabled = false;
			}
		}
		
		GameObject outro;
	        outro = GameObject.Find("outro");

		// Renderers are turned back on before the clip plays, so the outro is visible.
		foreach( Renderer target in outro.GetComponentsInChildren<Renderer>() )
		{
			target.enabled = true;
		}

		switch(level)
		{
		case 2:
			outro.animation.Play("title_outro");
			break;
		case 4:
			outro.animation.Play("title_outro2");
			break;
		}
	}
	/// <summary>
	/// Returns the name of the first collider hit by a ray from the main camera through the screen
	/// point, or an empty string when nothing is hit.
	/// </summary>
	string ClickPosProc( Vector3 tPos )
	{
		Ray ray = Camera.main.ScreenPointToRay(tPos);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject.name;
		}
		else
		{
			return string.Empty;
		}
	}
}
