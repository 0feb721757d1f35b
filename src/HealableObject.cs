/*
 * Lets a survivor heal another wounded survivor. Progress counts up to healTime, then resets and
 * makes the patient Healthy, at which point CanActivate becomes false. BeginActivate and
 * EndActivate raise static events with the healer and the patient.
 */
using System;
using UnityEngine;

/// <summary>
/// Лечение раненого выжившего другим выжившим.
/// </summary>
[RequireComponent(typeof(Survivor))]
public class HealableObject : ActivatableObject
{
    /// <summary>
    /// Начало и конец лечения (лекарь, пациент).
    /// </summary>
    public static event Action<Survivor, Survivor> OnBeginHeal, OnEndHeal;

    [SerializeField] private float healTime = 10f;

    private float progress;

    protected Survivor patient;

    private void Awake()
    {
        patient = GetComponent<Survivor>();
    }

    public override bool CanActivate(User user)
    {
        // A survivor cannot use this object on himself.
        return user is Survivor && user != patient && patient.State == SurvivorState.Wounded;
    }

    public override float Progress
    {
        get { return progress; }
        set
        {
            progress = value;
            // With healTime 10, progress reaching 10.2 resets to 0 and heals the patient.
            if (progress >= healTime)
            {
                progress = 0f;
                patient.State = SurvivorState.Healthy;
            }
        }
    }

    public override float FullProgress { get { return healTime; } }

    public override void BeginActivate(User user)
    {
        // A user who is not a Survivor arrives as a null healer.
        if (OnBeginHeal != null) OnBeginHeal(user as Survivor, patient);
    }

    public override void EndActivate(User user)
    {
        if (OnEndHeal != null) OnEndHeal(user as Survivor, patient);
    }
}
