/*
 * The stage chosen in the lobby for the next play (story stage, practice track or ranking set),
 * filled by RHSMainManager.StartStoryStage/StartTrackPlay/StartRandomStage and read by the stage
 * loaders and the in-game scripts.
 */
using System.Collections.Generic;

public class SelectedStageInfo
{
    public UI_SCENE_STATE sceneState;

    public CHARACTER character;
    public MANAGER manager;
    public BACKGROUND background;

    public SongInfo[] songInfo;
    public int sceneCount;
    public int startSceneNumber;

    // Story mode
    public StageID stageID;
    public List<AchievementInfo> achievementInfoList;
    public bool dialogueAtStart;
    public bool dialogueAtEnd;

    // Practice (track) mode
    public TrackPlayInfo trackPlayInfo;

    // Ranking (random) mode: Shuffle, the only level the lobby starts, until a play sets it
    public LEVEL_OF_DIFFICULTY randomLevel = LEVEL_OF_DIFFICULTY.Shuffle;
}
