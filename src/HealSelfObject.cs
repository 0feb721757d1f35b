using System;
using UnityEngine;

/// <summary>
/// Самолечение раненого выжившего.
/// </summary>
[RequireComponent(typeof(Survivor))]
public class HealSelfObject : ActivatableObject
{
    /// <summary>
    /// Начало и конец самолечения.
    /// </summary>
    public static event Action<Survivor> OnBeginHeal, OnEndHeal;

    [SerializeField] private float healTime = 20f;

    private float progress;

    private Survivor survivor;

    private void Awake()
    {
        survivor = GetComponent<Survivor>();
    }

    public override bool CanActivate(User user)
    {
        return user == survivor && survivor.State == SurvivorState.Wounded;
    }

    public override float Progress
    {
        get { return progress; }
        set
        {
            progress = value;
            if (progress >= healTime)
            {
                progress = 0f;
                survivor.State = SurvivorState.Healthy;
            }
        }
    }

    public override float FullProgress { get { return healTime; } }

    public override void BeginActivate(User user)
    {
        if (OnBeginHeal != null) OnBeginHeal(survivor);
    }

    public override void EndActivate(User user)
    {
        if (OnEndHeal != null) OnEndHeal(survivor);
    }
}
