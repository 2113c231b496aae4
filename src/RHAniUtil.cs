/*
 * Animation helpers shared by the beat-driven animation scripts.
 */
public static class RHAniUtil
{
	// Playback rate that makes an animation made for originBPM follow targetBPM.
	public static float BpmToRate(float originBPM, float targetBPM)
	{
		return targetBPM / originBPM;
	}
}
