/// <summary>
/// Mission met once manager.game.enemyKilledCount reaches the stored target; its shown name is the
/// base name formatted with that target.
/// </summary>
public class EnemyMission : EgyxosMission {
    protected int enemy;
    public EnemyMission(MissionId id, string name, int level, int enemy)
        : base(id, name, level) {
        this.enemy = enemy;
    }
    public override string name {
        get {
            return Localization.Format(base.name, enemy);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.enemyKilledCount >= enemy;
    }

}
