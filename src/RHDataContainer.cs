/*
 * Holds song data carried into the game scene. RHDataAutoStore copies the clips, IDs and parsed
 * notes out, and serializable classes group each song's text assets.
 */
using UnityEngine;

public class RHDataContainer : MonoBehaviour {
	public AudioClip[] mrAudioClips;
	public string[] idLists;
	public RHNoteParser[] parsedNotes;
	public MRInfo[] musicInfo;
	public NoteInfoTemp[] noteInfos;
}
[System.Serializable]
public class NoteInfoTemp
{
	public TextAsset noteDocAsset;
	public TextAsset inputDocAsset;
	public TextAsset itemAsset;
	public SongInfoTemp info;
}
[System.Serializable]
public class SongInfoTemp
{
	public int level;
	public string songName;
}
