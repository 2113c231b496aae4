/*
 * On Start, hands the loaded music clips, song IDs and parsed notes from the DataContainer object
 * to the audio and note managers. It then sets gameDataLoaded, which RHGameManager's coroutines
 * wait on, and destroys both objects.
 */
using UnityEngine;

public class RHDataAutoStore : MonoBehaviour {
	public CNote noteMgr;
	public CAudio audioMgr;

	void Start() {
		if(!noteMgr || !audioMgr) {
			noteMgr = GameObject.Find("NoteManager").GetComponent<CNote>();
			audioMgr = GameObject.Find("AudioManager").GetComponent<CAudio>();
		}
		GameObject dataObj = GameObject.Find("DataContainer");
		RHDataContainer dataContainer = dataObj.GetComponent<RHDataContainer>();
		audioMgr.musicAudioClips = dataContainer.mrAudioClips;
		audioMgr.songIDList = dataContainer.idLists;
		noteMgr.parsedNotes = dataContainer.parsedNotes;
		RHSMainManager.Instance.gameDataLoaded = true;
		Destroy(dataObj);
		Destroy(gameObject);
	}
}
