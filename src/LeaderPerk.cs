/*
 * At Init, raises every entry of each scene generator's repair Bonuses array by Bonus percent,
 * except the first entry.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Leader", menuName = "Perks/Survivor/Leader")]
public class LeaderPerk : PassivePerk
{
    [SerializeField]
    private float Bonus = 5;

    public override float PassiveTime
    {
        get { return -1; }

    }
    public override float PassiveCooldownTime
    {
        get { return 0; }

    }
    protected override void BeginPassiveAction()
    {
    }
    protected override void EndPassiveAction()
    {
    }
    protected override void Init()
    {
        float[] bonuses;
        // Generators carry the scene tag "Generator", as Maniac looks them up.
        var generators = GameObject.FindGameObjectsWithTag("Generator");
        foreach(var i in generators)
        {
            bonuses = i.GetComponent<ActivatableManager>().GetActivable<GeneratorRepairObject>().Bonuses;
            // The loop starts at 1, so index 0 is left unscaled.
            for (int j = 1; j < bonuses.Length; j++)
            {
                // With Bonus 5, an entry of 2 becomes 2 * 1.05 = 2.1.
                bonuses[j] = bonuses[j] * (1 + Bonus / 100);
            }
        }
    }
    protected override void PassiveAction()
    {
    }
}
