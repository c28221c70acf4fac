/*
 * Mission unlocked once the game's shieldCount reaches shield; its name is base.name formatted
 * with that threshold.
 */
using UnityEngine;

public class ShieldMission : EgyxosMission
{
	protected int shield;

	public ShieldMission(MissionId id, string name, int level, int shield) : base(id, name, level)
	{
		this.shield = shield;
	}

	public override string name {
		get{
			return Localization.Format(base.name, shield);
		}
	}
	
	public override bool IsUnlocked ()
	{
		return manager.game.shieldCount >= shield;
	}
}
