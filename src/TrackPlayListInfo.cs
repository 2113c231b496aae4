/*
 * One line of a practice-mode (or jukebox) track list: the song, its title and the medal the
 * player holds for it. Built by RHDataManager.GetTrackList.
 */
public class TrackPlayListInfo
{
	public string songID;
	public string title;
	public TRACK_ACHIEVEMENT achievement;
}
