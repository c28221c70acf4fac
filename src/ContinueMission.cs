/// <summary>
/// Mission unlocked once the game's continueCount reaches the stored continueCount threshold; its
/// name passes that threshold to Localization.Format for display.
/// </summary>
public class ContinueMission : EgyxosMission
{
	protected long continueCount;

	public ContinueMission(MissionId id, string name, int level, long continueCount) : base(id, name, level)
	{
		this.continueCount = continueCount;
	}

	public override string name
	{
		get
		{
			return Localization.Format(base.name, continueCount);
		}
	}

	public override bool IsUnlocked()
	{
		return manager.game.continueCount >= continueCount;
	}
}
