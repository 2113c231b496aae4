/*
 * One practice-mode track of trackInfo.xml, read by RHTrackHandler: the song id and the scores
 * a play must pass for the bronze, silver and gold medals.
 */
public class TrackPlayInfo
{
	public string id;
	public int bronzeGoal;
	public int silverScore;
	public int goldScore;
}
