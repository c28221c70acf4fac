/// <summary>
/// Mission unlocked once the game's distance reaches the float distance threshold; its name is
/// formatted with that value through Localization.Format.
/// </summary>
public class DistanceMission : EgyxosMission
{
	protected float distance;

	public DistanceMission(MissionId id, string name, int level, float distance) : base(id, name, level)
	{
		this.distance = distance;
	}

	public override string name
	{
		get
		{
			return Localization.Format(base.name, distance);
		}
	}

	public override bool IsUnlocked()
	{
		return manager.game.distance >= distance;
	}
}
