/// <summary>
/// Mission met once manager.game.jumpAbyssCount is at least jumpAbyss; its shown name is the base
/// name formatted with that number.
/// </summary>
public class JumpAbyssMission : EgyxosMission {
    protected int jumpAbyss;
    public JumpAbyssMission(MissionId id, string name, int level, int jumpAbyss)
        : base(id, name, level) {
        this.jumpAbyss = jumpAbyss;
    }
    public override string name {
        get {
            return Localization.Format(base.name, jumpAbyss);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.jumpAbyssCount >= jumpAbyss;
    }

}
