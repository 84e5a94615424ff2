/*
 * Lists the kinds of achievement that key the per-channel achievement configuration.
 */
namespace BrireRel.GameCenter
{
	public enum AchievementType
	{
		OwnWeapon,
		OwnEquipment,
		OwnHair,
		CompleteHuiZhang,
		ScoreMultiplier,
		CompleteDarkLevel
	}
}
