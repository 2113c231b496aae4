/*
 * Parses a track XML of Channel, episode and track elements into lists of score thresholds per
 * EpisodeID. It also indexes each track by its song id in trackInfoCache.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class RHTrackHandler {
	// score를 위한 변수들
	public Dictionary<EpisodeID, List<TrackPlayInfo>> trackInfoData = new Dictionary<EpisodeID, List<TrackPlayInfo>>();
	
	public Dictionary<string, TrackPlayInfo> trackInfoCache = new Dictionary<string, TrackPlayInfo>();

	public void LoadTrackInfo(TextAsset trackInfoXml){
		trackInfoData = ParseTrackInfoXml(trackInfoXml);
	}

	public void LoadTrackInfo(string path){
		var asset = Resources.Load<TextAsset>(path);
		LoadTrackInfo(asset);
	}

	private Dictionary<EpisodeID, List<TrackPlayInfo>> ParseTrackInfoXml(TextAsset trackInfoXml){
		var _result = new Dictionary<EpisodeID, List<TrackPlayInfo>>();
		var _xmlDoc = new XmlDocument();
		_xmlDoc.LoadXml(trackInfoXml.text);
		var _channelNodeList = _xmlDoc.GetElementsByTagName("Channel");
		for (int i = 0; i < _channelNodeList.Count; i++) {
			var _episodeNodeList = _channelNodeList[i].ChildNodes;
			for (int j = 0; j < _episodeNodeList.Count; j++) {
				var _tempEpisodeID = new EpisodeID();
				// The channel id is reparsed for every episode, since each EpisodeID is built from
				// both levels.
				int.TryParse(_channelNodeList[i].Attributes["id"].Value, out _tempEpisodeID.channel);
				int.TryParse(_episodeNodeList[j].Attributes["id"].Value, out _tempEpisodeID.episode);

				var _trackNodeList = _episodeNodeList[j].ChildNodes;
				// A repeated channel and episode pair starts a fresh list, dropping the tracks of
				// the earlier one.
				_result[_tempEpisodeID] = new List<TrackPlayInfo>();
				for (int k = 0; k < _trackNodeList.Count; k++) {
					var _tempTrackInfo = new TrackPlayInfo();
					_tempTrackInfo.id = _trackNodeList[k].Attributes["id"].Value;
					// Thresholds that fail to parse become 0.
					int.TryParse(_trackNodeList[k].Attributes["bronze"].Value, out _tempTrackInfo.bronzeGoal);
					int.TryParse(_trackNodeList[k].Attributes["silver"].Value, out _tempTrackInfo.silverScore);
					int.TryParse(_trackNodeList[k].Attributes["gold"].Value, out _tempTrackInfo.goldScore);
					AddCache(_tempTrackInfo.id, _tempTrackInfo);
					_result[_tempEpisodeID].Add(_tempTrackInfo);
				}
			}
		}
		return _result;
	}

	private void AddCache(string songID, TrackPlayInfo trackInfo){
		// A song id seen again overwrites the earlier entry, and the cache is not cleared between
		// loads.
		trackInfoCache[songID] = trackInfo;			
	}
}
