// Job 2: the game's data, read from Resources/ through RHDataManager as the game reads it.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    /// <summary>
    /// Checks the data's cross-references: every stage's songs, every track and every random list
    /// must name a known song id, and every song's chart must parse and have its notes end before
    /// its audio clip does.
    /// </summary>
    [Fact]
    public void EveryStageSongTrackAndRandomLevelIsThereAndEveryChartParses()
    {
        RHDataManager data = new RHDataManager();

        // Written as a product, this requires exactly 60 stages, so adding or removing a stage
        // breaks this line.
        Assert.Equal(4 * 3 * 5, data.stageHandler.stageList.Count);
        foreach (StageInfo stage in data.stageHandler.stageInfoData.Values)
        {
            Assert.All(stage.songIds, id => Assert.True(data.songHandler.songInfoData.ContainsKey(id), id));
        }
        Assert.All(data.trackHandler.trackInfoCache.Keys, id => Assert.True(data.songHandler.songInfoData.ContainsKey(id), id));
        foreach (LEVEL_OF_DIFFICULTY level in new[] { LEVEL_OF_DIFFICULTY.Easy, LEVEL_OF_DIFFICULTY.Normal, LEVEL_OF_DIFFICULTY.Hard, LEVEL_OF_DIFFICULTY.Shuffle })
        {
            Assert.All(data.randomHandler.GetRandomSongIds(level), id => Assert.True(data.songHandler.songInfoData.ContainsKey(id), id));
        }
        foreach (SongInfo song in data.songHandler.songInfoData.Values)
        {
            RHNoteParser chart = new RHNoteParser();
            chart.LoadNoteXml(song.noteFileName);
            AudioClip clip = Resources.Load<AudioClip>(song.soundFileName);
            Assert.NotEmpty(chart.inputNotes);
            // Max over an empty list throws, so the NotEmpty check must come first; song.id labels
            // the failing song.
            Assert.True(chart.inputNotes.Max(n => n.hitTime) < clip.length, song.id);
        }
    }

    [Fact]
    public void EveryNoticeAndQuestionHasItsText()
    {
        RHStringHandler strings = new RHDataManager().stringHandler;

        foreach (QUESTION_MESSAGE_TYPE question in Enum.GetValues(typeof(QUESTION_MESSAGE_TYPE)))
        {
            Assert.False(string.IsNullOrEmpty(strings.questionMessageDict[question]), question.ToString());
        }
        foreach (NOTICE_MESSAGE notice in Enum.GetValues(typeof(NOTICE_MESSAGE)))
        {
            // Default is the only notice allowed to have no entry. Notices need only a key, while
            // every question above also needs non-empty text.
            Assert.True(notice == NOTICE_MESSAGE.Default || strings.noticeMessageDict.ContainsKey(notice), notice.ToString());
        }
    }
}
