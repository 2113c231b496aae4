/*
 * Prints the base checker's FPS string to a UILabel, and setup returns false when no label is
 * assigned. The DebugLog extension below has an empty body, so its calls do nothing.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/Debug/FPS Checker")]
public class RHDebug_CheckFrameRate : RHLib_CheckFrameRate
{
    public UILabel label;

    protected override bool Initialize()
    {
        if (!label)
        {
            Debug.Log("CheckFrameRate : There is no UI Label for print the fps.");
            return false;
        }

		label.text = "FPS Checker";
        return true;
    }

	protected override void PrintFPS(string fpsString)
	{
		label.text = fpsString;
	}
}

public static class RHDebug
{
	public static void DebugLog(this MonoBehaviour obj, object message)
    {
    }
}
