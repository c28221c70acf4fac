/*
 * Mission unlocked once the game's shieldTimer reaches shieldTime; the name formats base.name with
 * that value so the text shows the target.
 */
using UnityEngine;

public class ShieldTimeMission : EgyxosMission
{
	protected float shieldTime;
	
	public ShieldTimeMission(MissionId id, string name, int level, float shieldTime) : base(id, name, level)
	{
		this.shieldTime = shieldTime;
	}
	
	public override string name {
		get{
			return Localization.Format(base.name, shieldTime);
		}
	}
	
	public override bool IsUnlocked ()
	{
		return manager.game.shieldTimer >= shieldTime;
	}
}
