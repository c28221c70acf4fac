/// <summary>
/// Mission met once manager.game.points is at least the stored long target; its shown name is the
/// base name formatted with it.
/// </summary>
public class PointMission : EgyxosMission {
    protected long points;
    public PointMission(MissionId id, string name, int level, long points)
        : base(id, name, level) {
        this.points = points;
    }
    public override string name {
        get {
            return Localization.Format(base.name, points);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.points >= points;
    }

}
