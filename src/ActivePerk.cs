/// <summary>
/// A perk with only an active side: it has no passive charge, so its passive side never starts.
/// </summary>
public abstract class ActivePerk : Perk
{
    public override bool IsActivable { get { return true; } }

    public override int PassiveCharge { get { return 0; } }

    public override float PassiveTime { get { return 0; } }

    public override float PassiveCooldownTime { get { return 0; } }

    protected override void BeginPassiveAction()
    {
    }

    protected override void PassiveAction()
    {
    }

    protected override void EndPassiveAction()
    {
    }
}
