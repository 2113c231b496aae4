/*
 * Loads song-id pools per difficulty from an XML asset and draws random song ids from them.
 * LoadRandomInfo must run before GetRandomSongIds, because picking reads the pools straight from
 * randomInfoData. A shuffle1 request takes one id from each of the five shuffle pools. Any other
 * level takes three distinct ids from its own pool, returned in pool order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class RHRandomHandler : MonoBehaviour {
	/// <summary>
	/// GetRandomSongIds casts a LEVEL_OF_DIFFICULTY to this type by number, so the member order
	/// decides which pool each level maps to.
	/// </summary>
	private enum DIFFICULT_LEVEL{easy = 0, normal, hard, shuffle1, shuffle2, shuffle3, shuffle4, shuffle5, MaxValue, Default};
	
	Dictionary<DIFFICULT_LEVEL, List<string>> randomInfoData = new Dictionary<DIFFICULT_LEVEL, List<string>>();

	public List<string> GetRandomSongIds(LEVEL_OF_DIFFICULTY level){
		var result = new List<string>();
		var difficultLevel = (DIFFICULT_LEVEL)level;

		switch(difficultLevel){
		case DIFFICULT_LEVEL.shuffle1:
			result = PickShuffleSongIDs(5);
			break;
		default :
			result = PickRandomSongIDs(difficultLevel, 3);
			break;
		}
		return result;
	}

	public void LoadRandomInfo(TextAsset randomInfoXml){
		randomInfoData = ParseRandomInfoXml(randomInfoXml);
	}

	public void LoadRandomInfo(string path){
		var asset = Resources.Load<TextAsset>(path);
		LoadRandomInfo(asset);
	}

	private Dictionary<DIFFICULT_LEVEL, List<string>> ParseRandomInfoXml(TextAsset randomInfoXml){
		var _result = new Dictionary<DIFFICULT_LEVEL, List<string>>();
		var _xmlDoc = new XmlDocument();
		_xmlDoc.LoadXml(randomInfoXml.text);
		var _levelNodeList = _xmlDoc.GetElementsByTagName("Level");

		for (var i = 0; i < _levelNodeList.Count; i++) {
			var _key = DIFFICULT_LEVEL.Default;
			switch (_levelNodeList[i].Attributes["id"].Value) {
			case "easy":
				_key = DIFFICULT_LEVEL.easy;
				break;
			case "normal":
				_key = DIFFICULT_LEVEL.normal;
				break;
			case "hard":
				_key = DIFFICULT_LEVEL.hard;
				break;
			case "shuffle":
				var _grade = 1;
				int.TryParse(_levelNodeList[i].Attributes["grade"].Value, out _grade);
				// The grade is an offset from shuffle1: grade 1 maps to shuffle1 and grade 3 to
				// shuffle3.
				_key = (DIFFICULT_LEVEL)((int)DIFFICULT_LEVEL.shuffle1 + (_grade - 1));
				break;
			}
			// Assigning by key means a later Level element with the same key replaces the earlier
			// pool.
			_result[_key] = ParseLevelNode(_levelNodeList[i]);
		}
		return _result;
	}

	private List<string> ParseLevelNode(XmlNode levelNode){
		var _result = new List<string>();
		var _childNodeList = levelNode.ChildNodes;
		for (var i = 0; i < _childNodeList.Count; i++) {
			_result.Add(_childNodeList[i].Attributes["id"].Value);
		}
		return _result;
	}

	private List<string> PickShuffleSongIDs(int count){
		List<string> result = new List<string>();
		var firstLevel = (int)DIFFICULT_LEVEL.shuffle1;

		for (int i = 0; i < count; i++) {
			result.Add(PickRandomSongIDs((DIFFICULT_LEVEL)(firstLevel + i), 1)[0]);
		}
		return result;
	}

	private List<string> PickRandomSongIDs(DIFFICULT_LEVEL level, int count){
		List<string> result = new List<string>();

		// Throws KeyNotFoundException if the loaded XML had no Level element for this level.
		foreach (var i in PickRandomNumbers(count, randomInfoData[level].Count)) {
			result.Add(randomInfoData[level][i]);
		}
		return result;
	}

	private List<int> PickRandomNumbers(int count, int maxRange){
		List<int> result = new List<int>();
		while (result.Count != count) {
			int _tIndex = 0;

			// Retries until an unused index comes up, so count must not exceed maxRange or this
			// loop never ends.
			do {
				_tIndex = Random.Range(0, maxRange);
			} while(result.Contains(_tIndex));

			result.Add(_tIndex);
		}
		// Sorting returns the chosen songs in their XML order: draws 4, 0, 2 give the ids at 0, 2,
		// 4.
		result.Sort();
		return result;
	}
}
