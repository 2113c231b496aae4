/*
 * What the ranking-mode panel shows for one level: the best score and the number of tracks.
 * Built by RHSMainManager.GetRandomStageInfo.
 */
public struct RandomStageInfo
{
    public string bestScore;
    public string trackCount;
}
