/*
 * One song of songInfo.xml, read by RHSongHandler (one attribute per field, see SONG_INFO_TAGS).
 * Public fields, because the parser fills them with out arguments.
 */
[System.Serializable]
public class SongInfo
{
	public string title;
	public string noteFileName;
	public string soundFileName;
	public string id;
	public BACKGROUND backGround;
	public int startSceneNum;
	public float bpm;
	public int level;
	public bool bossStage;
	public bool hiddenSong;
}

// Named by the usings of RHSMainManager, RH_Util and RHGameSave, the song data's namespace.
// SongInfo itself stays global: most of its users have no such using.
namespace MelmemexInfo.Game.Song
{
}
