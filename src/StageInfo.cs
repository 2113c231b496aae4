/*
 * One story stage of stageInfo.xml, read by RHStageHandler: its songs, its achievements (the
 * stage's missions) and whether a dialogue plays at its start and end.
 */
public class StageInfo
{
	public StageID stageId;
	public int startSceneNumber;
	public string[] songIds;
	public AchievementInfo[] achievements;
	public int sceneCount;
	public bool dialogueStart;
	public bool dialogueEnd;
}
