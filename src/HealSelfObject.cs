using System;

/// <summary>
/// Самолечение раненого выжившего: лечение, как в HealableObject, но самим выжившим.
/// </summary>
public class HealSelfObject : HealableObject
{
    /// <summary>
    /// Начало и конец самолечения.
    /// </summary>
    public new static event Action<Survivor> OnBeginHeal, OnEndHeal;

    public override bool CanActivate(User user)
    {
        return user == patient && patient.State == SurvivorState.Wounded;
    }

    public override void BeginActivate(User user)
    {
        if (OnBeginHeal != null) OnBeginHeal(patient);
    }

    public override void EndActivate(User user)
    {
        if (OnEndHeal != null) OnEndHeal(patient);
    }
}
