/*
 * Tracks which survivors are in the Сreepy state and turns on an x-ray effect for those close to
 * the local player. Init subscribes to each survivor's OnUpdateState event, and UpdateState adds
 * or removes that survivor's XRayObject in the list. Each frame, PassiveAction activates listed
 * objects within Radius and deactivates those beyond it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Пассивный перк охотника.
/// Техническое условие: Создать классы наследники перков, реализующие стратегию пассивных и активных способностей.
/// </summary>
[CreateAssetMenu(fileName = "Hunter", menuName = "Perks/Maniac/Hunter")]
public class HunterPerk : PassivePerk
{
    /// <summary>
    /// Радиус действия.
    /// </summary>
    [SerializeField]
    private float Radius = 10;

    /// <summary>
    /// Режим(не используется).
    /// </summary>
    private bool mode;
    /// <summary>
    /// Список объектов с материалом XRayObject(используется для контролироваия активации).
    /// </summary>
    private List<XRayObject> list;

    /// <summary>
    /// Трансформ формы маньяка.
    /// </summary>
    private Transform maniac;

    /// <summary>
    /// A negative time tells Perk.Update not to time out the passive effect, so it runs until
    /// PassiveCondition turns false, which here means the list is empty.
    /// </summary>
    public override float PassiveTime { get { return -1f; } }

    public override float PassiveCooldownTime { get { return 0f; } }

    public override bool PassiveCondition { get { return list.Count > 0; } }

    protected override void BeginPassiveAction()
    {
    }

    protected override void EndPassiveAction()
    {
    }

    protected override void Init()
    {
        // Only survivors already in User.All when Init runs get subscribed.
        foreach (var user in User.All)
        {
            if (user is Survivor)
                (user as Survivor).OnUpdateState += UpdateState;
        }
        maniac = User.Mine.transform;
        list = new List<XRayObject>();
    }

    protected override void PassiveAction()
    {
        foreach (var xray in list)
        {
            // A distance exactly equal to Radius matches neither branch, so the object keeps its
            // current state; with Radius 10, a distance of 10 changes nothing.
            if (Vector3.Distance(xray.transform.position, maniac.position) < Radius && !xray.IsActivate)
            {
                xray.Activate();
            }
            else if (Vector3.Distance(xray.transform.position, maniac.position) > Radius && xray.IsActivate)
            {
                xray.Deactivate();
            }
        }
    }

    private void UpdateState(Survivor sur)
    {
        if (sur.State == SurvivorState.Сreepy && !list.Contains(sur.GetComponent<XRayObject>()))
        {
            list.Add(sur.GetComponent<XRayObject>());
        }
        else if (sur.State != SurvivorState.Сreepy)
        {
            // Deactivation must come before removal, because PassiveAction only visits listed
            // objects and would never switch this one off afterwards.
            sur.GetComponent<XRayObject>().Deactivate();
            list.Remove(sur.GetComponent<XRayObject>());
        }
    }

    private void XRayOn(Survivor sur)
    {
        list.Add(sur.GetComponent<XRayObject>());
    }

    private void XRayOff(Survivor sur)
    {
        list.Remove(sur.GetComponent<XRayObject>());
    }
}
