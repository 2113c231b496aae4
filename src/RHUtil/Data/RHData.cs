/*
 * Builds stage, episode and achievement ID objects by copying the given channel, episode, stage
 * and index numbers into a new instance. GetAllStageIDList and GetAllEpisodeIDList use these
 * builders to enumerate all content.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.XPath;

namespace RHUtil.Data
{
	public class RHData
	{
		public static StageID GetID(int channelInt, int episodeInt, int stageInt)
		{
			StageID rVal = new StageID();
			rVal.channel = channelInt;
			rVal.episode = episodeInt;
			rVal.stage = stageInt;
			return rVal;
		}
		
		public static EpisodeID GetID(int channelInt, int episodeInt)
		{
			EpisodeID rVal = new EpisodeID();
			rVal.channel = channelInt;
			rVal.episode = episodeInt;
			return rVal;
		}
		
		
		public static AchievementID GetID(int channelInt, int episodeInt, int stageInt, int achievementIndex)
		{
			AchievementID rVal = new AchievementID();
			rVal.channel = channelInt;
			rVal.episode = episodeInt;
			rVal.stage = stageInt;
			rVal.index = achievementIndex;
			return rVal;
		}
		
		/// <summary>
		/// Takes the channel, episode and stage from an existing StageID, giving the same result as
		/// the four-int overload with those values.
		/// </summary>
		public static AchievementID GetID(StageID stageID, int achievementIndex)
		{
			AchievementID rVal = new AchievementID();
			rVal.channel = stageID.channel;
			rVal.episode = stageID.episode;
			rVal.stage = stageID.stage;
			rVal.index = achievementIndex;
			return rVal;
		}		
	}
}
