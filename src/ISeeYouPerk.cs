/*
 * Tracks survivors who are being healed and, while any are tracked, switches their x-ray markers
 * on or off by distance from the local maniac. The static heal events of HealableObject and
 * HealSelfObject add survivors when healing begins, and deactivate and remove them when it ends.
 * PassiveAction then activates markers within Radius and deactivates those beyond it. Init has to
 * run before any heal event, since it creates the list the handlers add to.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ISeeYou", menuName = "Perks/Maniac/I See You")]
public class ISeeYouPerk : PassivePerk
{
    private List<XRayObject> list;
    private Transform maniac;

    [SerializeField]
    private float Radius = 10;

    public override float PassiveTime
    {
        get { return -1; }
    }
    public override float PassiveCooldownTime
    {
        get { return 0; }
    }

    public override bool PassiveCondition
    {
        // True only while at least one healing survivor is tracked.
        get { return list.Count > 0; }
    }
    protected override void BeginPassiveAction()
    {
    }
    protected override void EndPassiveAction()
    {
    }
    protected override void Init()
    {
        // Handlers of an earlier match are dropped first, so each event is handled once.
        HealableObject.OnBeginHeal -= XRayOn;
        HealableObject.OnEndHeal -= XRayOff;
        HealSelfObject.OnBeginHeal -= XRayOn;
        HealSelfObject.OnEndHeal -= XRayOff;
        HealableObject.OnBeginHeal += XRayOn;
        HealableObject.OnEndHeal += XRayOff;
        HealSelfObject.OnBeginHeal += XRayOn;
        HealSelfObject.OnEndHeal += XRayOff;
        maniac = User.Mine.transform;
        list = new List<XRayObject>();
    }
    protected override void PassiveAction()
    {
        foreach(var i in list)
        {
            // A distance exactly equal to Radius matches neither branch, so that marker keeps its
            // current state.
            if((Vector3.Distance(i.transform.position, maniac.position) < Radius)&&!i.IsActivate)
            {
                i.Activate();
            }
            else if((Vector3.Distance(i.transform.position, maniac.position) > Radius) && i.IsActivate)
            {
                i.Deactivate();
            }
        }
    }

    private void XRayOn(Survivor sur1, Survivor sur2)
    {
        // The two-survivor event adds both. A survivor already in the list is added again, and
        // Remove takes out only one entry.
        list.Add(sur1.GetComponent<XRayObject>());
        list.Add(sur2.GetComponent<XRayObject>());
    }
    private void XRayOn(Survivor sur)
    {
        list.Add(sur.GetComponent<XRayObject>());
    }
    private void XRayOff(Survivor sur1, Survivor sur2)
    {
        XRayOff(sur1);
        XRayOff(sur2);
    }
    private void XRayOff(Survivor sur)
    {
        // Deactivates before removing, because PassiveAction stops visiting a marker once it
        // leaves the list.
        sur.GetComponent<XRayObject>().Deactivate();
        list.Remove(sur.GetComponent<XRayObject>());
    }
}
