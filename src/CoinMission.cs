/// <summary>
/// Mission unlocked once the game's current coins total reaches coins; its name is formatted with
/// that amount through Localization.Format.
/// </summary>
public class CoinMission : EgyxosMission
{
	protected long coins;

	public CoinMission(MissionId id, string name, int level, long coins) : base(id, name, level)
	{
		this.coins = coins;
	}

	public override string name
	{
		get
		{
			return Localization.Format(base.name, coins);
		}
	}

	public override bool IsUnlocked()
	{
		return manager.game.coins >= coins;
	}
}
