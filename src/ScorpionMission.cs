/// <summary>
/// Mission met once manager.game.scorpionKilledCount is at least scorpion; its shown name is the
/// base name formatted with that number.
/// </summary>
public class ScorpionMission : EgyxosMission {
    protected int scorpion;
    public ScorpionMission(MissionId id, string name, int level, int scorpion)
        : base(id, name, level) {
        this.scorpion = scorpion;
    }
    public override string name {
        get {
            return Localization.Format(base.name, scorpion);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.scorpionKilledCount >= scorpion;
    }

}
