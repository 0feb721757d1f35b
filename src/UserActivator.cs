/*
 * Keeps a list of the ActivatableManager components in reach and activates the first object among
 * them that accepts this user. The list holds the object's own manager, inserted at Start, and
 * each manager whose collider enters the trigger; a manager whose collider leaves is removed,
 * unless it sits on this object. FindTarget walks the list in order and asks each object's
 * CanActivate, so the user's own objects win over nearby ones. Update advances the running
 * Activator and, for the local player only, shows the current target's icon on the activate
 * button. StartActivate begins an activation only when a target exists and none is running.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player activator: finds what he may activate in reach and runs his activation.
/// </summary>
public class UserActivator : MonoBehaviour
{
    /// <summary>
    /// Активация игрока.
    /// </summary>
    public Activator activeActivator;

    private User user;

    /// <summary>
    /// Managers in reach, the user's own first.
    /// </summary>
    private List<ActivatableManager> managers = new List<ActivatableManager>();

    private void Awake()
    {
        user = GetComponent<User>();
        // The Activator is built from the user, so the GetComponent call above must come first.
        activeActivator = new Activator(user);
    }

    private void Start()
    {
        ActivatableManager own = GetComponent<ActivatableManager>();
        // Inserted at index 0 rather than appended, so it is searched before any manager that a
        // trigger has already added.
        if (own != null)
            managers.Insert(0, own);
    }

    /// <summary>
    /// Первый объект в досягаемости, который игрок может активировать.
    /// </summary>
    public IActivatable Target { get { return FindTarget(); } }

    public bool IsActivating { get { return activeActivator.IsActivating; } }

    public void StartActivate()
    {
        ActivatableObject target = FindTarget();
        if (target != null && !IsActivating)
            activeActivator.Begin(target);
    }

    /// <summary>
    /// Находится ли объект в досягаемости.
    /// </summary>
    public bool InReach(ActivatableObject activatable)
    {
        return managers.Contains(activatable.Manager);
    }

    private ActivatableObject FindTarget()
    {
        foreach (ActivatableManager manager in managers)
        {
            // A destroyed manager compares equal to null and stays in the list, so it is skipped
            // here.
            if (manager == null)
                continue;
            foreach (ActivatableObject activatable in manager.Objects)
            {
                if (activatable.CanActivate(user))
                    return activatable;
            }
        }
        return null;
    }

    private void Update()
    {
        if (IsActivating)
            activeActivator.Update();

        if (user.photonView.isMine)
        {
            // While an activation runs, no target is searched and the button is given no icon.
            ActivatableObject target = IsActivating ? null : FindTarget();
            ActivateButton.Instance.sprite = target != null ? target.Icon : null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        ActivatableManager manager = other.GetComponent<ActivatableManager>();
        if (manager != null && !managers.Contains(manager))
            managers.Add(manager);
    }

    private void OnTriggerExit(Collider other)
    {
        ActivatableManager manager = other.GetComponent<ActivatableManager>();
        // The user's own manager is never removed, so his own objects stay in reach for his whole
        // life.
        if (manager != null && manager.gameObject != gameObject)
            managers.Remove(manager);
    }
}
