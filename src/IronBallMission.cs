/// <summary>
/// Mission met once manager.game.ironBallCount is at least ironBall; its shown name is the base
/// name formatted with that number.
/// </summary>
public class IronBallMission : EgyxosMission {
    protected int ironBall;
    public IronBallMission(MissionId id, string name, int level, int ironBall)
        : base(id, name, level) {
        this.ironBall = ironBall;
    }
    public override string name {
        get {
            return Localization.Format(base.name, ironBall);
        }
    }
    public override bool IsUnlocked() {
        return manager.game.ironBallCount >= ironBall;
    }

}
