/*
 * While the local survivor is helpless, activating the perk sets the static OneMoreChanceObject
 * flag and starts the survivor's current activator. It also subscribes to that activator's end
 * event, which clears the flag and unsubscribes. Init copies the asset's area sizes into the
 * static fields.
 */
using System;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "OneMoreChance", menuName = "Perks/Survivor/One More Chance")]
public class OneMoreChancePerk : ActivePerk
{
    private Survivor survivor;

    [SerializeField]
    private float GoodArea = 0.05f;
    [SerializeField]
    private float NormalArea = 0.05f;

    public override float ActiveTime
    {
        get { return 0.1f; }
    }
    public override float ActiveCooldownTime
    {
        get { return 0; }
    }
    public override int ActiveCharge
    {
        get
        {
            return 1;
        }
    }
    protected override void BeginActiveAction()
    {
        // Skipped while the activator is already running, so the flag and handler are not set a
        // second time.
        if(!survivor.Activator.activeActivator.IsActivating)
        {
            OneMoreChanceObject.OneMoreChance = true;
            // Subscribing before StartActivate means that an activation which ends immediately
            // still clears the flag.
            survivor.Activator.activeActivator.OnEndActivate += EndActivate;
            survivor.Activator.StartActivate();
        }
    }

    private void EndActivate(IActivatable activatable)
    {
        OneMoreChanceObject.OneMoreChance = false;
        // Removes the handler so that a later activation of the same activator does not run it
        // again.
        survivor.Activator.activeActivator.OnEndActivate -= EndActivate;
    }

    protected override void EndActiveAction()
    {
    }

    public override bool ActivateCondition
    {
        get { return survivor.State == SurvivorState.Helpless; }
    }

    protected override void Init()
    {
        survivor = User.Mine as Survivor;
        // Cleared at Init, so only the perk's activation gives the chance.
        OneMoreChanceObject.OneMoreChance = false;
        OneMoreChanceObject.GoodArea = GoodArea;
        OneMoreChanceObject.NormalArea = NormalArea;
    }

    protected override void ActiveAction()
    {
    }

    private void NotHas()
    {
    }
}
