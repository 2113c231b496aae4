/*
 * Turns the loaded player data into a fully unlocked save and then loads the Lobby_Renewal scene.
 * It enables all three characters, game modes and random difficulties, and fills the episode and
 * stage lists from RHData.GetID over nested loops before saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class Unlock : MonoBehaviour {

	public void UnlockAll()
	{
		RHPlayerData playerData;
		playerData = RHSMainManager.Instance.dataManager.playerData;
		
		List<StageID> stageList = new List<StageID>();
		List<EpisodeID> episodeIDList = new List<EpisodeID>();
		List<AchievementID> achievementIDList = new List<AchievementID>();

		playerData.playerInformation.enableCharacterList = new List<CHARACTER>(){
			CHARACTER.JULY_ANN,
			CHARACTER.MC_WAYNE,
			CHARACTER.SIMPLEY_LITA
		};
		playerData.playerInformation.enableGameModeList = new List<UI_SCENE_STATE>(){
			UI_SCENE_STATE.Episode,
			UI_SCENE_STATE.TrackPlay,
			UI_SCENE_STATE.RandomPlay
		};
		playerData.playerInformation.enableRandomLevel = new List<LEVEL_OF_DIFFICULTY>(){
			LEVEL_OF_DIFFICULTY.Easy,
			LEVEL_OF_DIFFICULTY.Normal,
			LEVEL_OF_DIFFICULTY.Hard,
			LEVEL_OF_DIFFICULTY.Shuffle
		};

		// The loops produce 9 episode IDs, 45 stage IDs and 135 achievement IDs. For example, epID
		// 1 and trID 2 add one episode ID, then stages (1,2,1) through (1,2,5).
		for (int epID = 1; epID <= 3; epID++)
		for (int trID = 1; trID <= 3; trID++)
		{
			episodeIDList.Add(RHUtil.Data.RHData.GetID(epID, trID));

			for (int stID = 1; stID <= 5; stID++)
			{
				stageList.Add(RHUtil.Data.RHData.GetID(epID, trID, stID));

				for (int achID = 1; achID <= 3; achID++)
				{
					achievementIDList.Add(RHUtil.Data.RHData.GetID(epID, trID, stID, achID));
				}
			}
		}

		playerData.playerInformation.enableStageList = stageList;
		// Both fields receive the same List object, so a later change through one field also
		// appears in the other.
		playerData.playerInformation.clearedStageList = stageList;
		playerData.playerInformation.enableHiddenTrack = episodeIDList;
		playerData.playerInformation.enableTrackEpisode = episodeIDList;

		playerData.Save();

		Application.LoadLevel("Lobby_Renewal");
	}
}
