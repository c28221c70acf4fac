/// <summary>
/// Base for these missions: Initialize runs Mission's setup, then casts the manager so subclasses
/// can read game counters from it.
/// </summary>
public abstract class EgyxosMission : Mission
{
	protected EgyxosMissionManager manager;

	public EgyxosMission(MissionId id, string name, int level) : base(id, name, level)
	{
	}

	public override void Initialize(MissionManager manager, MissionCategory category)
	{
		base.Initialize(manager, category);
		this.manager = (EgyxosMissionManager)manager;
	}
}
