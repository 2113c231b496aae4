/*
 * The lock state RH_Info_StateInfo answers for a channel or a stage.
 */
namespace Melmemex.Info {
/// <summary>
/// Default and MaxValue only initialise; they are never answered.
/// </summary>
public enum STAGE_LOCK_STATE
{
	Locked,
	Unlocked,
	CouldBeUnlocked,

	MaxValue,
	Default
}
}
