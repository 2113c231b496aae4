/*
 * The result of the last play, packed by RHSMainManager.GetPlayResult from its STAGE_RESULT for
 * the result screens.
 */
public struct PlayResult
{
    public int score;
    public int maxCombo;
    public int perpect;
    public int great;
    public int good;
    public int bad;
    public int miss;
    public int coin;
}
