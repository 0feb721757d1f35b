/// <summary>
/// A perk with only a passive side: it is never activable and has no active timers.
/// </summary>
public abstract class PassivePerk : Perk
{
    public override bool IsActivable { get { return false; } }

    public override float ActiveTime { get { return 0; } }

    public override float ActiveCooldownTime { get { return 0; } }

    protected override void BeginActiveAction()
    {
    }

    protected override void ActiveAction()
    {
    }

    protected override void EndActiveAction()
    {
    }
}
