/// <summary>
/// Mission met once manager.game.scorpionKilledComboCount is at least scorpionCombo; its shown name
/// is the base name formatted with that combo count.
/// </summary>
public class ScorpionComboMission : EgyxosMission {
    protected int scorpionCombo;
    public ScorpionComboMission(MissionId id, string name, int level, int scorpionCombo)
        : base(id, name, level) {
        this.scorpionCombo = scorpionCombo;
    }
    public override string name {
        get {
            return Localization.Format(base.name, scorpionCombo);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.scorpionKilledComboCount >= scorpionCombo;
    }
}
