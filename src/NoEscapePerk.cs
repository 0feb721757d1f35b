/*
 * Once all generators are done and the maniac is not already attacking, activating this perk turns
 * on double damage and starts an attack.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NoEscape", menuName = "Perks/Maniac/No Escape")]
public class NoEscapePerk : ActivePerk
{
    private Maniac maniac;

    public override float ActiveTime
    {
        get { return -1; }
    }
    public override float ActiveCooldownTime
    {
        get { return 0; }
    }
    protected override void BeginActiveAction()
    {
        // Set before Attack so that this attack uses it. Nothing in this perk resets it.
        maniac.DoubleDamage = true;
        maniac.Attack();
    }
    protected override void EndActiveAction()
    {
    }
    public override bool ActivateCondition
    {
        get { return RoleController.NeedGeneratorCount == 0 && !maniac.OnAttack; }
    }

    protected override void Init()
    {
        // Both ActivateCondition and BeginActiveAction read through this cast.
        maniac = User.Mine as Maniac;
    }

    protected override void ActiveAction()
    {
    }
}
