/*
 * Mission unlocked once GetGameTime() reaches time, with its name formatted from base.name and
 * that threshold.
 */
using UnityEngine;

public class TimeMission : EgyxosMission
{
	protected float time;

	public TimeMission(MissionId id, string name, int level, float time) : base(id, name, level)
	{
		this.time = time;
	}

	public override string name {
		get{
			return Localization.Format(base.name, time);
		}
	}

	public override bool IsUnlocked ()
	{
		return manager.game.GetGameTime() >= time;
	}
}
