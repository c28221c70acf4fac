/// <summary>
/// Mission met once manager.game.obstaclesAvoidedCount is at least obstacle; its shown name is the
/// base name formatted with that number.
/// </summary>
public class ObstacleMission : EgyxosMission {
    protected int obstacle;
    public ObstacleMission(MissionId id, string name, int level, int obstacle)
        : base(id, name, level) {
        this.obstacle = obstacle;
    }
    public override string name {
        get {
            return Localization.Format(base.name, obstacle);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.obstaclesAvoidedCount >= obstacle;
    }

}
