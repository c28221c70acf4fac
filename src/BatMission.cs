/// <summary>
/// Mission unlocked once the game's batKilledCount reaches bat; its name is formatted with that
/// threshold through Localization.Format.
/// </summary>
public class BatMission : EgyxosMission
{
	protected int bat;

	public BatMission(MissionId id, string name, int level, int bat) : base(id, name, level)
	{
		this.bat = bat;
	}

	public override string name
	{
		get
		{
			return Localization.Format(base.name, bat);
		}
	}

	public override bool IsUnlocked()
	{
		return manager.game.batKilledCount >= bat;
	}
}
