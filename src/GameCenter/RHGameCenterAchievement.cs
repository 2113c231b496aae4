/*
 * Decides which platform achievements the player has earned and asks the social game service,
 * fetched from RHSMainManager, to unlock them. Results come from player progress in RHDataManager:
 * cleared stages, star count, per-track medals and counters passed in by the caller.
 * SocialAchievementList in the player data records achievements already requested. The story and
 * track checks run as coroutines that yield between steps, so their unlocks spread over several
 * frames. The four threshold tables built in the constructor back the synchronous checks for
 * combo, score, ranking-mode clears and item use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCenter;
using Melmemex.Defines;


namespace GameCenter
{
    public class RHGameCenterAchievement : MonoBehaviour
    {
    
        /// <summary>
        /// Each table maps a threshold to the achievement it unlocks, and each synchronous Check
        /// method scans one table in full. Because every key is tested, the order in which the
        /// dictionary yields its keys does not change the result.
        /// </summary>
        Dictionary<int, ACHIEVEMENT_NAME> comboDict;
        Dictionary<int, ACHIEVEMENT_NAME> scoreDict;
        Dictionary<int, ACHIEVEMENT_NAME> rankModeClearDict;
        Dictionary<int, ACHIEVEMENT_NAME> itemUseCountDict;
        public RHGameCenterAchievement()
        {
            comboDict = new Dictionary<int, ACHIEVEMENT_NAME>();
            comboDict.Add(10, ACHIEVEMENT_NAME.InstantCrush);           //10콤보
            comboDict.Add(50, ACHIEVEMENT_NAME.SkirtAlert);             //50콤보
            comboDict.Add(100, ACHIEVEMENT_NAME.YouCantStopTheBeat);    //100콤보
            comboDict.Add(200, ACHIEVEMENT_NAME.AtomicSexy);            //200콤보
            

            scoreDict = new Dictionary<int, ACHIEVEMENT_NAME>();
            scoreDict.Add(100000, ACHIEVEMENT_NAME.AlienNation);         //100000점
            scoreDict.Add(500000, ACHIEVEMENT_NAME.GalaxySupernova);     //500000점
            scoreDict.Add(1000000, ACHIEVEMENT_NAME.RhythmGeneration);   //1000000점
            scoreDict.Add(2000000, ACHIEVEMENT_NAME.BoogieWonderland);   //2000000점
            scoreDict.Add(3000000, ACHIEVEMENT_NAME.GodofRhythm);        //3000000점
			

            rankModeClearDict = new Dictionary<int, ACHIEVEMENT_NAME>();
            rankModeClearDict.Add(1, ACHIEVEMENT_NAME.RunRabbitRun);       //1회 
            rankModeClearDict.Add(10, ACHIEVEMENT_NAME.BumpofChicken);      //10회
            rankModeClearDict.Add(50, ACHIEVEMENT_NAME.ColoradoBulldog);   //50회
            rankModeClearDict.Add(100, ACHIEVEMENT_NAME.CatsintheCradle);  //100회
			

            itemUseCountDict = new Dictionary<int, ACHIEVEMENT_NAME>(); 
            itemUseCountDict.Add(5, ACHIEVEMENT_NAME.SmellsLikeTeenSpirit); //5개
            itemUseCountDict.Add(20, ACHIEVEMENT_NAME.SpaceCowboy);         //20개
            itemUseCountDict.Add(50, ACHIEVEMENT_NAME.RobotRock);           //50개
            itemUseCountDict.Add(100, ACHIEVEMENT_NAME.OneMoreTime);        //100개
			
        }

        /// <summary>
        /// Runs the story check as a coroutine on this component, so the unlocks are spread over
        /// frames rather than done in one call.
        /// </summary>
        public void StroyAchievementCheck(RHDataManager dataMgr)
        {
            // 스테이지 완료 업적에 대한 체크
            StartCoroutine(CheckStoryAchivement(dataMgr));
        }

        /// <summary>
        /// Starts the medal and gold-count check as a coroutine, in the same way as the story
        /// check.
        /// </summary>
        public void TrackCheck(RHDataManager dataMgr)
        {
            //트랙플레이 업적에 대한 체크
            StartCoroutine(CheckTrackPlayAchievement(dataMgr));
        }

        //스토리 업적에 대한 체크
        //채널 클리어와 　스타 개수 에 대한 업적
        public IEnumerator CheckStoryAchivement(RHDataManager dataMgr)
        {
            // An achievement name missing from SocialAchieveDict makes the dictionary indexer
            // throw a KeyNotFoundException at any of the lookups below.
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();

            // Indexed by channel - 1, so MELMEMEX_INFO.channelCount must not exceed these four
            // entries.
            ACHIEVEMENT_NAME[] clearCheckList = {ACHIEVEMENT_NAME.BabySweetBerryLove,
                                                 ACHIEVEMENT_NAME.Peas,
                                                 ACHIEVEMENT_NAME.SchoolofRock,
                                                 ACHIEVEMENT_NAME.WeaponofChoice};

            // Runs parallel to starCheckNumbers: entry i is unlocked once the star count reaches
            // starCheckNumbers[i].
            ACHIEVEMENT_NAME[] starCheckList = {ACHIEVEMENT_NAME.AllshareStar,
                                               ACHIEVEMENT_NAME.Star69,
                                               ACHIEVEMENT_NAME.Nagareboshi,
                                               ACHIEVEMENT_NAME.Interstella5555,
                                               ACHIEVEMENT_NAME.RadioStar,
                                               ACHIEVEMENT_NAME.RockSpirit};
			
            int[] starCheckNumbers = {5, 15, 40, 90, 135, 180};

            //cleck 업적체크
            for (int channel = 1; channel <= MELMEMEX_INFO.channelCount; channel++)
            {
                // Set back to false as soon as any stage of this channel is found uncleared.
                bool channelClear = true;

                //채널 클리어 체크
                if (!dataMgr.playerData.SocialAchievementList.Contains(clearCheckList[channel - 1]))
                {
                    
                     //스테이지 클리어 체크
                     for (int episode = 1; episode <= MELMEMEX_INFO.episodeCount; episode++)
                     {
                    	for (int stage = 1; stage <= MELMEMEX_INFO.stageCount; stage++)
                    	{
                    	    // A channel counts as cleared only when every stage of every episode
                    	    // in it appears in clearedStageList under the ID built from (channel,
                    	    // episode, stage).
                    	    if (!(dataMgr.playerData.playerInformation.clearedStageList.Contains(RHUtil.Data.RHData.GetID(channel, episode, stage))))
                    		{
                    		    channelClear = false;
								// Yields one frame before the break that stops scanning this
								// channel.
								yield return null;
                    		    break;
                    		}
                    	}
                    	// Leaves the episode loop as well, because the inner break only exits the
                    	// stage loop.
                    	if (!channelClear) break;
                     }
                
                     // Leaves the whole channel loop, so channels after the first uncleared one
                     // are not checked in this run.
                     if (!channelClear) break;
                    
                    // 클리어 업적 요청
                    ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[clearCheckList[channel - 1]];
                    socialService.UnlockAchievement(id);
                    // Recording the name makes later runs skip the stage scan for this channel.
                    dataMgr.playerData.SocialAchievementList.Add(clearCheckList[channel - 1]);
                }
            }
        
            // 획득한 스타 체크
            int starCount = dataMgr.playerData.playerInformation.earnedAchievementList.Count;
            // The star count is the number of entries in earnedAchievementList. For example, 42
            // earned entries pass the thresholds 5, 15 and 40, so the first three star
            // achievements are requested if they have not been requested before.
            for (int i = 0; i < starCheckList.Length; i++)
            {
                if (starCount >= starCheckNumbers[i])
                {
                    if (!dataMgr.playerData.SocialAchievementList.Contains(starCheckList[i]))
                    {
                        // 스타 업적 획득 요청
                        ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[starCheckList[i]];
                        socialService.UnlockAchievement(id);
                        dataMgr.playerData.SocialAchievementList.Add(starCheckList[i]);
						// Yields one frame after each new star unlock.
						yield return null;
                    }
                }
            }
        }

        //트랙플레이 업적에 대한 체크
        //메달 및 전곡 클리어 업적
        public IEnumerator CheckTrackPlayAchievement(RHDataManager dataMgr)
        {
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
            // All three flags start true, and any track below a given tier clears the matching
            // flag, so each flag ends true only if every track reaches that medal or better.
            bool broze = true;
            bool silver = true;
            bool gold = true;
            int goldCount = 0;

            //황금 갯수에 따른 카운트 업적 배열 및 추가 카운트 포인트배열
            ACHIEVEMENT_NAME[] goldCountCheck = {ACHIEVEMENT_NAME.IntoTheNightmare,
                                                 ACHIEVEMENT_NAME.MidnightExpress,
                                                 ACHIEVEMENT_NAME.Asayake,
                                                 ACHIEVEMENT_NAME.QueenoftheNight};

            // Runs parallel to goldCountCheck and gives the number of gold medals each entry
            // needs.
            int[] goldCountCheckPoint = { 10, 30, 50, 70 };

            // 전곡들에 대한 Medal 검사
            foreach (string trackID in dataMgr.songHandler.normalSongList)
            {

                //만약 Key 에 해당하는 값이 없다면 0 으로 채운다.
                if (!dataMgr.playerData.playerInformation.medalInfo.ContainsKey(trackID))
                {
                    // Missing tracks are written into medalInfo as None, so this check also
                    // changes the player data.
                    dataMgr.playerData.playerInformation.medalInfo[trackID] = TRACK_ACHIEVEMENT.None;
                }

                //각 곡에 대한 메달 체크
                TRACK_ACHIEVEMENT medal = dataMgr.playerData.playerInformation.medalInfo[trackID];
                // For example, a single Silver track clears only gold, so a catalogue of all
                // Silver and Gold tracks still unlocks the bronze and silver achievements.
                switch (medal)
                {
                    case TRACK_ACHIEVEMENT.None:
                        gold = silver = broze = false;
                        break;

                    case TRACK_ACHIEVEMENT.Bronze:
                        gold = silver = false;
                        break;

                    case TRACK_ACHIEVEMENT.Silver:
                        gold = false;
                        break;
                    case TRACK_ACHIEVEMENT.Gold:
                        goldCount++;
                        break;
                }
              // Yields one frame per track, so the scan takes at least as many frames as there are
              // songs in normalSongList.
              yield return null;
            }

            //메달에 대한 업적 요청
            if (broze)
            {
                // If normalSongList is empty, none of the three flags is cleared and all three
                // medal achievements are requested.
                if (!dataMgr.playerData.SocialAchievementList.Contains(ACHIEVEMENT_NAME.BlueOysterCult))
                {
                    ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[ACHIEVEMENT_NAME.BlueOysterCult];
                    socialService.UnlockAchievement(id);
                    dataMgr.playerData.SocialAchievementList.Add(ACHIEVEMENT_NAME.BlueOysterCult);
                }
            }

            if (silver)
            {
                if (!dataMgr.playerData.SocialAchievementList.Contains(ACHIEVEMENT_NAME.SilverMorning))
                {
                    ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[ACHIEVEMENT_NAME.SilverMorning];
                    socialService.UnlockAchievement(id);
                    dataMgr.playerData.SocialAchievementList.Add(ACHIEVEMENT_NAME.SilverMorning);
                }
            }

            if (gold)
            {
                if (!dataMgr.playerData.SocialAchievementList.Contains(ACHIEVEMENT_NAME.FieldsofGold))
                {
                    ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[ACHIEVEMENT_NAME.FieldsofGold];
                    socialService.UnlockAchievement(id);
                    dataMgr.playerData.SocialAchievementList.Add(ACHIEVEMENT_NAME.FieldsofGold);
                }
            }

            //순금 카운트 업적 체크
            if (goldCount > 0)
            {
                // For example, a goldCount of 35 passes the checkpoints 10 and 30 and unlocks
                // IntoTheNightmare and MidnightExpress. The loop yields one frame per checkpoint
                // whether or not anything is unlocked.
                for (int i = 0; i < goldCountCheck.Length; i++)
                {
                    if (goldCount >= goldCountCheckPoint[i])
                    {
                        if (!dataMgr.playerData.SocialAchievementList.Contains(goldCountCheck[i]))
                        {
                            ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[goldCountCheck[i]];
                            socialService.UnlockAchievement(id);
                            dataMgr.playerData.SocialAchievementList.Add(goldCountCheck[i]);
                        }
                    }
					yield return null;
                }
            }
        }

        //ComboCount 에 대한 업적 체크
        public void CheckCombo(int combo, RHDataManager dataMgr)
        {
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
            // This check neither reads nor updates SocialAchievementList, so each call requests
            // again every combo achievement whose threshold has been reached. For example, a combo
            // of 120 requests the 10, 50 and 100 entries.
            foreach (int count in comboDict.Keys)
            {
                if (combo >= count)
                {
                    ACHIEVEMENT_NAME name = comboDict[count];
                    ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[name];
                    socialService.UnlockAchievement(id);
                }
            }
        }
        
        //Score에 대한 업적 체크
        public void CheckScore(int score, RHDataManager dataMgr)
        {
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
            foreach (int count in scoreDict.Keys)
            {
                // The already-requested test comes before the threshold test. Any score at or
                // above a key is unlocked and recorded, so a score of 1,200,000 unlocks the first
                // three score achievements in one call.
                if (!dataMgr.playerData.SocialAchievementList.Contains(scoreDict[count]))
                {
                    if (score >= count)
                    {
                        ACHIEVEMENT_NAME name = scoreDict[count];
                        ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[name];
                        socialService.UnlockAchievement(id);
                        dataMgr.playerData.SocialAchievementList.Add(name);


                    }
                }
            }
        }


        // 랭킹모드 클리어 횟수에 대한 업적 체크
        public void CheckRankingModeClear(int clearCount, RHDataManager dataMgr)
        {
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
            // Follows the same pattern as CheckScore, using the ranking-mode clear count, so a
            // count of 12 unlocks the 1 and 10 entries.
            foreach (int count in rankModeClearDict.Keys)
            {
                if (!dataMgr.playerData.SocialAchievementList.Contains(rankModeClearDict[count]))
                {
                    if (clearCount >= count)
                    {
                        ACHIEVEMENT_NAME name = rankModeClearDict[count];
                        ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[name];
                        socialService.UnlockAchievement(id);
                        dataMgr.playerData.SocialAchievementList.Add(name);
                    }
                }
            }
        }

        //아이템 사용 회수에 대한 업적 체크
        public void CheckItemUseCount(int useCount, RHDataManager dataMgr)
        {
            RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
            // Follows the same pattern as CheckScore, using the item-use total, so 25 uses unlocks
            // the 5 and 20 entries.
            foreach (int count in itemUseCountDict.Keys)
            {
                if (!dataMgr.playerData.SocialAchievementList.Contains(itemUseCountDict[count]))
                {
                    if (useCount >= count)
                    {
                        ACHIEVEMENT_NAME name = itemUseCountDict[count];
                        ACHIEVEMENT_ID id = RH_SocialGameServiceDefines.SocialAchieveDict[name];
                        socialService.UnlockAchievement(id);
                        dataMgr.playerData.SocialAchievementList.Add(name);
                    }
                }
            }
        }
    }
}
