/// <summary>
/// Mission without a target, met whenever manager.game.hasFallen is true; its name is looked up
/// with Localization.Get.
/// </summary>
public class FallMission : EgyxosMission {
    public FallMission(MissionId id, string name, int level) : base(id, name, level) { }
    public override string name {
        get {
            return Localization.Get(base.name);
        }
    }
    public override bool IsUnlocked() {
		return manager.game.hasFallen;
    }
}
