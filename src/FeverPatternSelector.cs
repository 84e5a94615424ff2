/// <summary>
/// Picks level data for other modes, keyed by the fever level manager's current level name, through
/// the player's level manager.
/// </summary>
public class FeverPatternSelector : PatternSelector
{
	protected override string GetNormalPattern()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetFeverLevelManager().GetNowFeverLevelName();
	}

	public override LevelData getNextPatternObjectData()
	{
		string sequenceName = this.GetNormalPattern();
		return Player.sharedPlayer().levelManager.GetCurrentLevelDataForOtherMode(sequenceName);
	}
}
