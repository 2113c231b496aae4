/*
 * Writes whole-save states for the player. UnlockAll fills a fresh RHPlayerData with every
 * character, game mode, difficulty, stage and episode and saves it, while ResetAll saves a
 * default-built RHPlayerData and resets two UI selections in PlayerPrefs. The ID lists come from
 * nested loops over the MELMEMEX_INFO counts, and EnumUtil supplies an enum's values minus the
 * excluded ones.
 */
using System.Collections.Generic;
using System;
using Melmemex;
using RHUtil.Data;
using RHUtil.IO;

namespace PrineTro
{
	public static class SaveDataUtil
	{
		public static void UnlockAll()
		{
			RHPlayerData pD = new RHPlayerData()
			{
				playerInformation = 
				{
					enableCharacterList = new List<CHARACTER>(EnumUtil<CHARACTER>.GetEnumList(new CHARACTER[]{CHARACTER.Default, CHARACTER.MaxValue})),
					enableGameModeList = new List<UI_SCENE_STATE>(EnumUtil<UI_SCENE_STATE>.GetEnumList(new UI_SCENE_STATE[]{UI_SCENE_STATE.Default, UI_SCENE_STATE.MaxValue})),
					enableRandomLevel = new List<LEVEL_OF_DIFFICULTY>(EnumUtil<LEVEL_OF_DIFFICULTY>.GetEnumList(new LEVEL_OF_DIFFICULTY[]{LEVEL_OF_DIFFICULTY.Default, LEVEL_OF_DIFFICULTY.MaxValue})),
					enableStageList = GetAllStageIDList(),
					clearedStageList = GetAllStageIDList(),
					enableHiddenTrack = GetAllEpisodeIDList(),
					enableTrackEpisode = GetAllEpisodeIDList()
				}
			};
			pD.Save();
		}
		
		
		public static void ResetAll()
		{
			RHPlayerData pd = new RHPlayerData(true);
			pd.Save();
			RHDataIO.SaveData(USER_SELCTED_CHARCTER.Ann, "UICurrentChannel");
			RHDataIO.SaveData(EPISODE_STATE.Episode1, "UICurrentEP");
		}
		
		public static List<StageID> GetAllStageIDList()
		{
			List<StageID> rVal = new List<StageID>();
			// IDs are 1-based and channel-major: with 2 channels, 3 episodes and 4 stages this
			// yields 24 IDs, starting (1,1,1), (1,1,2).
			for(int i = 1; i <= MELMEMEX_INFO.channelCount; i++)
				for(int j = 1; j <= MELMEMEX_INFO.episodeCount; j++)
					for(int k = 1; k <= MELMEMEX_INFO.stageCount; k++)
						rVal.Add(RHData.GetID(i,j,k));
			return rVal;
		}
		
		public static List<EpisodeID> GetAllEpisodeIDList()
		{
			List<EpisodeID> rVal = new List<EpisodeID>();
			for(int i = 1; i <= MELMEMEX_INFO.channelCount; i++)
				for(int j = 1; j <= MELMEMEX_INFO.episodeCount; j++)
					rVal.Add(RHData.GetID(i,j));
			return rVal;
		}
	}	

	public static class EnumUtil<T>
	{
		public static List<T> GetEnumList(T[] exceptValues = null)
		{
			if (!typeof(T).IsEnum) 
			{ 
				throw new Exception(); 
			}
			
			// Remove drops only the first matching value and ignores values not present, and a
			// null exceptValues returns every value.
			List<T> enumList = new List<T>(Enum.GetValues(typeof(T)) as T[]);
			
			if(exceptValues != null)
			{
				foreach(T enumElem in exceptValues)
				{
					enumList.Remove(enumElem);
				}	
			}
			
			return enumList;
		}
	}

}
