/*
 * Keeps the current scene's note arrays and song info. StoreDocAsset copies a scene's arrays out
 * of parsedNotes by index, while Awake (only when customizeStart is set) or Initialize parses the
 * XML assets in docInfo into the private allNoteData table. GetSyncedInputTime reads inputNote, so
 * a scene must be stored before it is called.
 */
using UnityEngine;

public class CNote : MonoBehaviour
{
	public NoteInfoTemp[] docInfo;
	public NoteElement[] musicNote;
	public NoteElement[] inputNote;
	public NoteElement[] itemNote;
	public NoteElement[] noticeNote;
	
	public SongInfoTemp currentSongInfo;

	struct NoteData{
		public NoteElement[] musicNote;
		public NoteElement[] inputNote;
		public NoteElement[] itemNote;
		public NoteElement[] noticeNote;
		
		public SongInfoTemp songInfo;
	}
	private NoteData[] allNoteData;

	public RHGameManager gameMgr;



	/// <summary>
	/// Adds the player's sync offset to the note's hit time; a hitTime of 2.0 with an offset of
	/// 0.05 gives 2.05.
	/// </summary>
	public float GetSyncedInputTime(int index)
	{
		return inputNote[index].hitTime + RHSMainManager.Instance.dataManager.playerData.SyncFloatValue;
	}

	public void StoreDocAsset(int sceneNumber)
	{
		musicNote = parsedNotes[sceneNumber].musicNotes;
		inputNote = parsedNotes[sceneNumber].inputNotes;
		itemNote = parsedNotes [sceneNumber].itemNotes;
		noticeNote = parsedNotes [sceneNumber].noticeNotes;
		
		currentSongInfo.level = 0;
		currentSongInfo.songName = "not support for renewal dev period.";
	}

	public bool customizeStart;
	
	void Awake()
	{
		if(customizeStart)
		{
			allNoteData = new NoteData[docInfo.Length];
			InitNoteData();
		}
	}

	public bool Initialize()
	{
		allNoteData = new NoteData[docInfo.Length];
		InitNoteData();
		
		return true;
	}
	
	// Use this for initialization
	void Start ()
	{
		if (!gameMgr)
		{
			gameMgr = gameObject.GetComponent<RHGameManager>();
		}
	}
	
	
	private void InitNoteData()
	{
		for (int i = 0; i < docInfo.Length; i++)
		{

			allNoteData[i].musicNote = RHUtil.XML.RHNote.ParseNoteData(docInfo[i].noteDocAsset);
			allNoteData[i].inputNote = RHUtil.XML.RHNote.ParseNoteData(docInfo[i].inputDocAsset);
			allNoteData[i].itemNote = RHUtil.XML.RHNote.ParseNoteData (docInfo[i].itemAsset);
			allNoteData[i].songInfo = docInfo[i].info;
			
			// Each entry is nulled once its assets are parsed, so from then on the data lives only
			// in allNoteData.
			docInfo[i] = null;
		}
	}

	public RHNoteParser[] parsedNotes;
}
