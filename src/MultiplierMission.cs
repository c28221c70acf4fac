/// <summary>
/// Mission met once manager.game.multiplier is at least the stored long target; its shown name is
/// the base name formatted with that value.
/// </summary>
public class MultiplierMission : EgyxosMission {
    protected long multiplier;
    public MultiplierMission(MissionId id, string name, int level, long multiplier)
        : base(id, name, level) {
        this.multiplier = multiplier;
    }
    public override string name {
        get {
            return Localization.Format(base.name, multiplier);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.multiplier >= multiplier;
    }

}
