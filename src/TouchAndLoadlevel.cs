/*
 * After touchBlockTime, the first touch plays the FadeOut clip on the FadeIn object and the
 * stage01_epilogue_end clip on the Sequnce object.
 */
using UnityEngine;

public class TouchAndLoadlevel : MonoBehaviour {

    public float touchBlockTime;
    private string preTouchStatus = string.Empty;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.timeSinceLevelLoad > touchBlockTime)
        {
            if (Input.touchCount > 0 && preTouchStatus == string.Empty)
            {
                GameObject.Find("FadeIn").animation.Play("FadeOut");

                GameObject.Find("Sequnce").animation.Play("stage01_epilogue_end");

                // Marks the touch as handled, so the clips start only once for this component's
                // lifetime.
                preTouchStatus = "Touched";
            }
        }


	}
}
