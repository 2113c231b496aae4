/*
 * Parses a stage XML asset into StageInfo records keyed by StageID, and defines the StageID,
 * AchievementID and EpisodeID keys with their ordering. While parsing, it also records the stages
 * in document order and maps each song id to the stage that lists it. The ID structs order
 * themselves by a single linear number in which a channel spans three episodes of five stages.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class RHStageHandler {
	public Dictionary<StageID, StageInfo> stageInfoData = new Dictionary<StageID, StageInfo>();

	/// <summary>
	/// Later stages that list the same song id overwrite the earlier mapping.
	/// </summary>
	public Dictionary<string, StageID> stageCacheByID = new Dictionary<string, StageID>(); // 각각 id에 따른 StageID 저장

	public List<StageID> stageList = new List<StageID>();

	public void LoadStageInfo(TextAsset stageInfoXml){
		stageInfoData = ParseStageInfoXml(stageInfoXml);
	}

	public void LoadStageInfo(string path){
		var asset = Resources.Load<TextAsset>(path);
		LoadStageInfo(asset);
	}

	private Dictionary<StageID, StageInfo> ParseStageInfoXml(TextAsset stageInfoXml){
		var _stageInfoDict = new Dictionary<StageID, StageInfo>();
		var _xmlDoc = new XmlDocument();
		_xmlDoc.LoadXml(stageInfoXml.text); 
		var _stageInfoList = _xmlDoc.GetElementsByTagName("Stage");
		for(var i = 0 ; i < _stageInfoList.Count ; i++) {
			var _xmlNode = _stageInfoList[i];
			var _tempStage = new StageInfo();
			_tempStage.stageId = GetStageID(_xmlNode); 
			_tempStage.startSceneNumber = GetBackgroundStage(_xmlNode);
			_tempStage.songIds = GetSongIDs(_xmlNode);
			_tempStage.achievements = GetAchievenemts(_xmlNode);
			_tempStage.sceneCount = _tempStage.songIds.Length;
			
			// Unlike the TryParse calls elsewhere, bool.Parse throws FormatException on any value
			// other than true or false.
			_tempStage.dialogueStart = bool.Parse(_stageInfoList[i].Attributes["dialogue_start"].Value);
			_tempStage.dialogueEnd = bool.Parse(_stageInfoList[i].Attributes["dialogue_end"].Value);
			
			// Both caches are appended to as each stage is parsed and are not cleared between
			// loads.
			AddCache(_tempStage.songIds, _tempStage.stageId);
			AddList(_tempStage.stageId);
			_stageInfoDict[_tempStage.stageId] = _tempStage;
		}
		return _stageInfoDict;
	}

	private void AddList(StageID id){
		stageList.Add(id);
	}

	private void AddCache(string[] IDArray, StageID stageID){
		foreach (var element in IDArray) {
			stageCacheByID[element] = stageID;
		}
	}

	private StageID GetStageID(XmlNode xmlNode){
		var _decodeNumbers = new int[3];
		int.TryParse(xmlNode.Attributes["channel"].Value, out _decodeNumbers[0]);
		int.TryParse(xmlNode.Attributes["episode"].Value, out _decodeNumbers[1]);
		int.TryParse(xmlNode.Attributes["stage"].Value, out _decodeNumbers[2]);
		return new StageID() {channel = _decodeNumbers[0], episode = _decodeNumbers[1], stage = _decodeNumbers[2]};
	}

	private string[] GetSongIDs(XmlNode xmlNode){
		// Takes the first child element named Songs, then every Song element beneath it, keeping
		// their order.
		var _songList = xmlNode["Songs"];
		var _songNodes = _songList.GetElementsByTagName("Song"); // song 태그 찾기
		var _result = new string[_songNodes.Count];
		for (var i = 0; i < _songNodes.Count; i++) {
			_result[i] = _songNodes[i].Attributes["id"].Value;
		}
		return _result;
	}

	private AchievementInfo[] GetAchievenemts(XmlNode xmlNode){
		var _achievementNodeList = xmlNode["Achievements"].GetElementsByTagName("Achievement"); // Achievement 태그들
		var _result = new AchievementInfo[_achievementNodeList.Count];
		for (var i = 0; i < _achievementNodeList.Count; i++) {
			// Enum.Parse throws ArgumentException when the category text is not an
			// ACHIEVEMENT_TYPE member name.
			_result[i].category = (ACHIEVEMENT_TYPE)System.Enum.Parse(typeof(ACHIEVEMENT_TYPE), _achievementNodeList[i].Attributes["category"].Value);
			int.TryParse(_achievementNodeList[i].Attributes["value"].Value, out _result[i].value);
		}
		return _result;
	}

	private int GetBackgroundStage(XmlNode xmlNode){
		// A non-numeric value yields 0.
		var _startSceneNumber = 0;
		int.TryParse(xmlNode.Attributes["startSceneNumber"].Value, out _startSceneNumber); 
		return _startSceneNumber;
	}
}
/// <summary>
/// Achievement에 대한 키 값
/// </summary>
[System.Serializable]
public struct AchievementID : System.IComparable<AchievementID> { // 도전과제의 id!
	public int channel; // StageID에 index가 추가됨
	public int episode;
	public int stage;
	public int index; // 도전과제 줄마다 번호

	public AchievementID (int channel, int episode, int stage, int index) {
		this.channel = channel;
		this.episode = episode;
		this.stage = stage;
		this.index = index;
	}

	public StageID stageID{
		get {
			return new StageID(channel, episode, stage);
		}
	}

	#region IComparable implementation
	/// <summary>
	/// Orders by stage first, and by index only among achievements of the same stage.
	/// </summary>
	public int CompareTo (AchievementID otherAchievementID) {
		int _result = stageID.CompareTo(otherAchievementID.stageID);
		if (_result == 0) {
			if (index > otherAchievementID.index) {
				_result = 1;
			} else if (index < otherAchievementID.index) {
				_result = -1;
			}
		}
		return _result;
	}
	#endregion
}
/// <summary>
/// Stage에 대한 key 값
/// </summary>
[System.Serializable]
public struct StageID : System.IComparable<StageID> { // StageID!
	public int channel;
	public int episode;
	public int stage;

	public StageID (int channel, int episode, int stage) {
		this.channel = channel;
		this.episode = episode;
		this.stage = stage;
	}

	public int GetDifferenceNumber (StageID target) {
		return GetDifferenceNumber(this, target);
	}

	public int DecodeStageIDToInt () {
		return DecodeStageIDToInt(this);
	}

	public static int GetDifferenceNumber (StageID source, StageID target) { // 이게, this도 넣고 상하간 순서를 구해줌!
		// The linear number is (channel-1)*15 + (episode-1)*5 + stage, so channel 2, episode 3,
		// stage 4 gives 15+10+4 = 29. The result is positive when source comes after target.
		int _sourceStageID = (source.channel - 1) * 15 + (source.episode - 1) * 5 + source.stage;
		int _targetStageID = (target.channel - 1) * 15 + (target.episode - 1) * 5 + target.stage;
		return _sourceStageID - _targetStageID;
	}

	public static int DecodeStageIDToInt (StageID source) {
		return (source.channel - 1) * 15 + (source.episode - 1) * 5 + source.stage;
	}
	public static StageID EncodeIntToStageID(int decodedStageID) {
		// Inverse of DecodeStageIDToInt, exact for stages 1 to 5 and episodes 1 to 3. For 29:
		// stage is 4, leaving 25; channel is 25/15+1 = 2; then 25%15 = 10 gives episode 3. A
		// multiple of 5 maps to stage 5, so 15 gives channel 1, episode 3, stage 5.
		var _encodedStageID = new StageID();
		// 역방향
		_encodedStageID.stage = ((decodedStageID % 5) != 0) ? decodedStageID % 5 : 5;
		var _tempInt = decodedStageID - _encodedStageID.stage;
		_encodedStageID.channel = (_tempInt / 15) + 1;
		_tempInt = _tempInt % 15;
		_encodedStageID.episode = (_tempInt / 5) + 1;
		return _encodedStageID;
	}
	#region IComparable implementation
	public int CompareTo (StageID otherStageID) {
		// Order follows the sign of the linear difference, reduced to -1, 0 or 1.
		int _tResult = GetDifferenceNumber(this, otherStageID);
		if (_tResult > 0) {
			return 1;
		} else if (_tResult == 0) {
			return 0;
		} else {
			return -1;
		}
	}
	#endregion

	public override string ToString () {
		return string.Format("Channel : {0}, Episode : {1}, Stage : {2}", channel, episode, stage);
	}

	/// <summary>
	/// Gives a two-digit channel, then a two-digit stage counted within the channel: channel 2,
	/// episode 3, stage 4 gives "0214".
	/// </summary>
	public string ToXmlStageString() {
		var _episodeCount = (episode - 1) * 5;
		return string.Format("{0:D2}{1:D2}", channel, _episodeCount + stage);
	}
}
/// <summary>
/// Episode에 대한 key 값
/// </summary>
[System.Serializable]
public struct EpisodeID : System.IComparable<EpisodeID> { // EpisodeID!
	public int channel;
	public int episode;

	public EpisodeID (int channel, int episode) {
		this.channel = channel;
		this.episode = episode;
	}


	public static int GetDifferenceNumber (EpisodeID source, EpisodeID target) {
		// Uses the same linear scheme as StageID without the stage term, so channel 1, episode 2
		// gives 5.
		int _sourceEpisodeID = (source.channel - 1) * 15 + (source.episode - 1) * 5;
		int _targetEpisodeID = (target.channel - 1) * 15 + (target.episode - 1) * 5;
		return _sourceEpisodeID - _targetEpisodeID;
	}

	public override string ToString () {
		return string.Format("Channel : {0}, Episode : {1}", channel, episode);
	}

	#region IComparable implementation
	public int CompareTo (EpisodeID otherEpisodeID) {
		int _tResult = GetDifferenceNumber(this, otherEpisodeID);
		if (_tResult > 0) {
			return 1;
		} else if (_tResult == 0) {
			return 0;
		} else {
			return -1;
		}
	}
	#endregion
}
