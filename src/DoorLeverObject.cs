/*
 * Lets a survivor activate the lever while DoorLever.CanOpen holds, passing progress straight
 * through to the lever's own Progress and FullProgress.
 */
using UnityEngine;

/// <summary>
/// Открытие двери рычагом, когда генераторы не нужны.
/// </summary>
[RequireComponent(typeof(DoorLever))]
public class DoorLeverObject : ActivatableObject
{
    private DoorLever lever;

    private void Awake()
    {
        lever = GetComponent<DoorLever>();
    }

    public override bool CanActivate(User user)
    {
        // Activation ends once the lever's progress reaches its full value.
        return user is Survivor && DoorLever.CanOpen && lever.Progress < lever.FullProgress;
    }

    public override float Progress
    {
        get { return lever.Progress; }
        set { lever.Progress = value; }
    }

    public override float FullProgress { get { return lever.FullProgress; } }
}
