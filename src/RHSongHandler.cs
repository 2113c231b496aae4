/*
 * Parses a song-info XML asset into SongInfo records keyed by song id. While parsing, it fills
 * lookup lists: ids by level, boss-stage ids, non-hidden ids, and hidden ids grouped by character.
 * notePath must be set before loading because it is prefixed to each note file name. The side
 * lists are appended to and never cleared, so each load adds to what earlier loads left; only
 * songInfoData is replaced.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class RHSongHandler {
	public string notePath;

	public string mrPath;

	public Dictionary<string, SongInfo> songInfoData = new Dictionary<string, SongInfo>();

	/// <summary>
	/// Maps a level number to the ids of songs with that level, in XML order.
	/// </summary>
	public Dictionary<int, List<string>> levelCache = new Dictionary<int, List<string>>();

	/// <summary>
	/// Hidden song ids grouped by CHARACTER, chosen from the song's background in
	/// RegisterHiddenSong.
	/// </summary>
	public Dictionary<CHARACTER, List<string>> hiddenSongDict = new Dictionary<CHARACTER, List<string>>();
	public List<string> normalSongList = new List<string>();
	public List<string> bossStageList = new List<string>();

	public void LoadSongInfo(TextAsset songInfoXml){
		songInfoData = ParseSongInfoXml(songInfoXml);
	}

	public void LoadSongInfo(string path){
		var asset = Resources.Load<TextAsset>(path);
		LoadSongInfo(asset);
	}

	private Dictionary<string, SongInfo> ParseSongInfoXml(TextAsset songInfoXml){ // songInfo.xml
		var _songInfoDict = new Dictionary<string, SongInfo>();
		var _xmlDoc = new XmlDocument();
		_xmlDoc.LoadXml(songInfoXml.text);
		var _songInfoList = _xmlDoc.GetElementsByTagName("SongInfo");
		for(int i = 0 ; i < _songInfoList.Count ; i++) {
			var _userSongInfo = GetSongInfoFromElement(_songInfoList[i]);
			RegisterLevelCache(_userSongInfo.level, _userSongInfo.id);
			RegisterBossChache(_userSongInfo); 
			RegisterNormalSongCache(_userSongInfo); 
			RegisterHiddenSong(_userSongInfo);
			// A repeated id replaces the earlier dictionary entry, while the lists above keep
			// both.
			_songInfoDict[_userSongInfo.id] = _userSongInfo; 
		}
		return _songInfoDict; // 반환
	}
	
	private SongInfo GetSongInfoFromElement(XmlNode songInfoElement){
		var _songInfo = new SongInfo();
		_songInfo.title = songInfoElement.Attributes[SONG_INFO_TAGS.title.ToString()].Value;
		_songInfo.noteFileName = notePath + songInfoElement.Attributes[SONG_INFO_TAGS.noteFileName.ToString()].Value;
		_songInfo.soundFileName = songInfoElement.Attributes[SONG_INFO_TAGS.soundFileName.ToString()].Value;
		_songInfo.id = songInfoElement.Attributes[SONG_INFO_TAGS.id.ToString()].Value;
		FillBackgroundInfo(songInfoElement.Attributes[SONG_INFO_TAGS.backGround.ToString()].Value, out _songInfo.backGround, out _songInfo.startSceneNum);
		// A value that fails to parse leaves the field at 0 or false rather than throwing; a
		// missing attribute still throws NullReferenceException.
		float.TryParse(songInfoElement.Attributes[SONG_INFO_TAGS.bpm.ToString()].Value, out _songInfo.bpm);
		int.TryParse(songInfoElement.Attributes[SONG_INFO_TAGS.level.ToString()].Value, out _songInfo.level);
		bool.TryParse(songInfoElement.Attributes[SONG_INFO_TAGS.bossStage.ToString()].Value, out _songInfo.bossStage);
		bool.TryParse(songInfoElement.Attributes[SONG_INFO_TAGS.hiddenSong.ToString()].Value, out _songInfo.hiddenSong);
		return _songInfo; // 결국 한개 태그에서 뽑아낸건 그 태그의 노트 정보
	}
	
	private void RegisterBossChache(SongInfo songInfo){
		if(songInfo.bossStage) {
			bossStageList.Add(songInfo.id);
		}
	}
	
	private void RegisterNormalSongCache(SongInfo info) {
		if (!info.hiddenSong) {
			normalSongList.Add(info.id);
		}
	}
	
	private void RegisterLevelCache(int level, string id){
		if(!levelCache.ContainsKey(level)){
			levelCache[level] = new List<string>();
		}
		levelCache[level].Add(id);
	}
	
	private void RegisterHiddenSong(SongInfo songInfo){
		if(songInfo.hiddenSong){
			// Only the three base backgrounds are registered; level6 variants and Halloween fall
			// to default and are left out.
			switch (songInfo.backGround) {
			case BACKGROUND.Cherryblossom:
				if(!hiddenSongDict.ContainsKey(CHARACTER.JULY_ANN)){
					hiddenSongDict[CHARACTER.JULY_ANN] = new List<string>();
				}
				hiddenSongDict[CHARACTER.JULY_ANN].Add(songInfo.id);
				break;
			case BACKGROUND.SpaceAttack:
				if(!hiddenSongDict.ContainsKey(CHARACTER.MC_WAYNE)){
					hiddenSongDict[CHARACTER.MC_WAYNE] = new List<string>();
				}
				hiddenSongDict[CHARACTER.MC_WAYNE].Add(songInfo.id);
				break;
			case BACKGROUND.Nightmare:
				if(!hiddenSongDict.ContainsKey(CHARACTER.SIMPLEY_LITA)){
					hiddenSongDict[CHARACTER.SIMPLEY_LITA] = new List<string>();
				}
				hiddenSongDict[CHARACTER.SIMPLEY_LITA].Add(songInfo.id);
				break;
			default:
				break;
			}		
		}
	}
	
	/// <summary>
	/// Reads a "background-number" string: "2-6" gives SpaceAttack_level6 with startSceneNum 6, and
	/// "3-2" gives Nightmare with 2. A string with no '-' throws IndexOutOfRangeException when the
	/// second part is read.
	/// </summary>
	private void FillBackgroundInfo(string backgroundString, out BACKGROUND background, out int startSceneNum){
		background = BACKGROUND.Cherryblossom;
		var _background = backgroundString.Split('-')[0];
		var _difuclutyLevel = backgroundString.Split('-')[1];
		switch (_background) {
			case "1" :
				background = _difuclutyLevel == "6" ? BACKGROUND.Cherryblossom_level6 : BACKGROUND.Cherryblossom;
				break;
			case "2" :
				background = _difuclutyLevel == "6" ? BACKGROUND.SpaceAttack_level6 : BACKGROUND.SpaceAttack;
				break;
			case "3" :
				background = _difuclutyLevel == "6" ? BACKGROUND.Nightmare_level6 : BACKGROUND.Nightmare;
				break;
			case "4" :
				background = _difuclutyLevel == "6" ? BACKGROUND.Halloween_level6 : BACKGROUND.Halloween;
				break;
			// An unknown first part keeps the Cherryblossom value set above.
			default:
				break;
		}
		startSceneNum = 1;
		int.TryParse(backgroundString.Split('-')[1], out startSceneNum);
	}
}
