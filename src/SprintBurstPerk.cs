/*
 * Active perk that multiplies the local run speed by 1.5 for the asset's active time and restores
 * it at end, with the cooldown taken from the asset.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "SprintBurst", menuName = "Perks/Survivor/Sprint Burst")]
public class SprintBurstPerk : ActivePerk
{
    [SerializeField]
    private float time;
    [SerializeField]
    private float cooldown;
    private float defoultRunSpeed;
    private float upgradeRunSpeed;
    public override float ActiveTime
    {
        get { return time; }

    }
    public override float ActiveCooldownTime
    {
        get { return cooldown; }

    }
    protected override void BeginActiveAction()
    {
        MoveController.Mine.runSpeed = upgradeRunSpeed;
    }
    protected override void EndActiveAction()
    {
        MoveController.Mine.runSpeed = defoultRunSpeed;
    }
    protected override void Init()
    {
        // The base speed is captured once at Init, and each end restores that value. Example: 6
        // becomes 6 * 1.5 = 9 while active.
        defoultRunSpeed = MoveController.Mine.runSpeed;
        upgradeRunSpeed = defoultRunSpeed * 1.5f;

    }
    protected override void ActiveAction()
    {
    }
}
