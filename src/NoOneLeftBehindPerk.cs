/*
 * Once no generators remain to repair, sets the static CoinSystem.BonusRatio to this asset's
 * BonusRatio. The perk reports one charge, and nothing here resets the ratio.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "NoOneLeftBehind", menuName = "Perks/Survivor/No One Left Behind")]
public class NoOneLeftBehindPerk : PassivePerk
{
    [SerializeField]
    private float BonusRatio = 1.5f;

    public override float PassiveTime
    {
        get { return -1; }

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
        // Assigns rather than multiplies, so any ratio set elsewhere is replaced by this asset's
        // value.
        CoinSystem.BonusRatio = BonusRatio;
    }
    protected override void EndPassiveAction()
    {
    }
    protected override void Init()
    {
    }
    protected override void PassiveAction()
    {
    }
}
