/// <summary>
/// Mission met once manager.game.evadedEnemyCount is at least evadeEnemy; its shown name is the
/// base name formatted with that count.
/// </summary>
public class EvadeEnemyMission : EgyxosMission {
    protected int evadeEnemy;
    public EvadeEnemyMission(MissionId id, string name, int level, int evadeEnemy)
        : base(id, name, level) {
        this.evadeEnemy = evadeEnemy;
    }
    public override string name {
        get {
            return Localization.Format(base.name, evadeEnemy);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.evadedEnemyCount >= evadeEnemy;
    }

}
