using UnityEngine;
using MelmemexInfo.Game.Song;
using RHResource.Util;
using RHUtil.Data;

/// <summary>
/// Static information value of RATIPHAMMER
/// </summary>
public static class MELMEMEX_INFO
{
	public static float version = 2.1f;
	public static int channelCount = 4;         // Total 4 channels.
	public static int episodeCount = 3;         // Per each channel
	public static int stageCount = 5;           // Per each episode
}

public struct StoryPlayListInfo
{
    public int achievementCount;
    public int notDisplayedCount;

    public override string ToString()
    {
        return string.Format("AchievementCount : {0}, NotDisplayedCount : {1}", achievementCount, notDisplayedCount);
    }
}
