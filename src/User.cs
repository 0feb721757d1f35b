using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Игрок в матче: выживший или маньяк.
/// </summary>
[RequireComponent(typeof(MoveController), typeof(UserActivator), typeof(SoundPlayer))]
[RequireComponent(typeof(Animator))]
public abstract class User : Photon.MonoBehaviour
{
    /// <summary>
    /// Все игроки матча.
    /// </summary>
    public static List<User> All = new List<User>();

    /// <summary>
    /// Игрок этого клиента.
    /// </summary>
    public static User Mine { get { return All.Find(user => user.photonView.isMine); } }

    public static User GetUser(int id)
    {
        return All.Find(user => user.ID == id);
    }

    /// <summary>
    /// ID игрока, которому принадлежит объект.
    /// </summary>
    public int ID { get { return photonView.ownerId; } }

    public UserActivator Activator { get; private set; }

    protected Animator animator;

    protected SoundPlayer sound;

    /// <summary>
    /// Может ли игрок действовать.
    /// </summary>
    public virtual bool CanAction { get { return !Activator.IsActivating; } }

    /// <summary>
    /// Есть ли что активировать.
    /// </summary>
    public virtual bool CanActivate { get { return Activator.Target != null; } }

    /// <summary>
    /// Действие игрока: начать активацию.
    /// </summary>
    public virtual void Act()
    {
        if (CanActivate)
            Activator.StartActivate();
    }

    protected virtual void Awake()
    {
        All.Add(this);
        Activator = GetComponent<UserActivator>();
        animator = GetComponent<Animator>();
        sound = GetComponent<SoundPlayer>();
    }

    protected virtual void Update()
    {
        // Only the local player's input acts.
        if (photonView.isMine && Input.GetButtonDown("Fire1") && CanAction)
            Act();
    }

    protected virtual void OnDestroy()
    {
        All.Remove(this);
    }

    internal virtual void OnDisconnectedFromPhoton()
    {
    }

    /// <summary>
    /// Задать дальность тумана на клиенте игрока.
    /// </summary>
    [PunRPC]
    internal void SetFog(float value)
    {
        if (photonView.isMine)
            RenderSettings.fogEndDistance = value;
    }
}
