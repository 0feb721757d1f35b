/*
 * Once no generators remain to be repaired, raises the local player's run speed for the configured
 * time and then restores it, reporting one charge and no cooldown.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Adrenaline", menuName = "Perks/Survivor/Adrenaline")]
public class AdrenalinePerk : PassivePerk
{
    [SerializeField]
    private float time = 2;
    private float defoultRunSpeed;
    private float upgradeRunSpeed;

    public override float PassiveTime
    {
        get { return time; }

    }
    public override float PassiveCooldownTime
    {
        get { return 0; }

    }
    public override int PassiveCharge
    {
        get
        {
            return 1;
        }
    }
    public override bool PassiveCondition
    {
        get { return RoleController.NeedGeneratorCount == 0; }
    }
    protected override void BeginPassiveAction()
    {
        defoultRunSpeed = MoveController.Mine.runSpeed;
        // Example: a run speed of 4 becomes 4 * 2.5 = 10 while active.
        upgradeRunSpeed = defoultRunSpeed * 2.5f;
        MoveController.Mine.runSpeed=upgradeRunSpeed;
    }
    protected override void EndPassiveAction()
    {
        // Restores the speed saved at begin, so any other change made to runSpeed during the perk
        // is overwritten.
        MoveController.Mine.runSpeed = defoultRunSpeed;
    }
    protected override void Init()
    {
    }
    protected override void PassiveAction()
    {
    }
}
