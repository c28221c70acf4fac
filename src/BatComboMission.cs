/// <summary>
/// Mission unlocked once the game's batKilledComboCount reaches batCombo; its name is passed
/// through Localization.Format with that threshold.
/// </summary>
public class BatComboMission : EgyxosMission
{
	protected int batCombo;

	public BatComboMission(MissionId id, string name, int level, int batCombo) : base(id, name, level)
	{
		this.batCombo = batCombo;
	}

	public override string name
	{
		get
		{
			return Localization.Format(base.name, batCombo);
		}
	}

	public override bool IsUnlocked()
	{
		return manager.game.batKilledComboCount >= batCombo;
	}
}
