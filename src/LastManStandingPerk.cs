using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "LastManStanding", menuName = "Perks/Survivor/Last Man Standing")]
public class LastManStandingPerk : PassivePerk
{
    [SerializeField]
    private float BonusPercent = 50;
    private bool isLastSurvivor;
    private List<Survivor> list;
    private List<GeneratorRepairObject> repairs;
    private List<DoorLeverObject> doorLevers;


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
        foreach(var i in repairs)
        {
            // The default of 50 multiplies each rate by 1.5. Every time the action begins, the
            // current rate is compounded again.
            i.ProgressRate = i.ProgressRate * (1 + BonusPercent / 100);
        }
        foreach(var i in doorLevers)
        {
            i.ProgressRate = i.ProgressRate * (1 + BonusPercent / 100);
        }
    }
    protected override void EndPassiveAction()
    {
    }
    public override bool PassiveCondition
    {
        get { return isLastSurvivor; }
    }
    protected override void Init()
    {
        isLastSurvivor = false;
        list = new List<Survivor>();
        repairs = new List<GeneratorRepairObject>();
        doorLevers = new List<DoorLeverObject>();
        Survivor sur;
        GeneratorRepairObject repair;
        DoorLeverObject door;
        foreach (var i in User.All)
        {
            // Only survivors present at Init are tracked.
            if(i is Survivor)
            {
                sur = i as Survivor;
                list.Add(sur);
                sur.OnUpdateState += UpdateState;
            }
        }
        // Repair objects sit on the generators, as LeaderPerk reads them.
        foreach (var i in GameObject.FindGameObjectsWithTag("Generator"))
        {
            repair = i.GetComponent<ActivatableManager>().GetActivable<GeneratorRepairObject>();
            if (repair != null)
            {
                repairs.Add(repair);
            }
        }
        // Door levers are looked up on objects tagged "DoorLever", and objects without a
        // DoorLeverObject are skipped.
        var levers = GameObject.FindGameObjectsWithTag("DoorLever");
        foreach(var i in levers)
        {
            door = i.GetComponent<ActivatableManager>().GetActivable<DoorLeverObject>();
            if(door!=null)
            {
                doorLevers.Add(door);
            }
        }
    }

    private void UpdateState(Survivor surv)
    {
        if(surv.State == SurvivorState.Dead || surv.State == SurvivorState.Disconnect)
        {
            if(list.Contains(surv))
            {
                list.Remove(surv);
            }
        }
        // This is evaluated on every state change of any survivor, so isLastSurvivor also turns
        // true when the list already held one survivor at Init.
        isLastSurvivor = list.Count == 1;
    }

    protected override void PassiveAction()
    {
    }
}
