/*
 * The kinds of sub-managers RHSMainManager keeps by type.
 */
namespace Melmemex.Managers
{
    /// <summary>
    /// Default means "not registered".
    /// </summary>
    public enum SUB_MANAGER_TYPE
    {
        Default,
        GameManager,
        GameLogicManager,
        AnimationManager,
        AudioManager,
        ItemManager,
    }
}
