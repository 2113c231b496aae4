using UnityEngine;

/// <summary>
/// Attach script on gameObject to print fps.
/// </summary>
public class RHLib_CheckFrameRate : MonoBehaviour
{
    private string fpsString = string.Empty;
    private float accum = 0;
    private float frames = 0;
    private float timeLeft;
    public float timeInterval = 1f;
   
    void Awake()
    {
        if (!Initialize())
        {
            Debug.LogError("FrameChecker : initialize failed.");
            return;
        }

		timeLeft = timeInterval;
	}
	
    void Update()
    {
        timeLeft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

		// Interval ended - update GUI text and start new interval
		if( timeLeft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			fpsString = string.Empty + (accum/frames).ToString("f2");
            
            PrintFPS(fpsString);

			accum = 0f;
			frames = 0f;
			timeLeft = timeInterval;
		}
	}

    protected virtual bool Initialize()
    {
        return true;
    }
    
    protected virtual void PrintFPS(string fpsString)
    {
        Debug.Log("FrameChecker:" + fpsString);
    }
}
