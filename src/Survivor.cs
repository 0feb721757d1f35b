using System;
using UnityEngine;

/// <summary>
/// Выживший.
/// </summary>
[RequireComponent(typeof(ActivatableManager), typeof(XRayObject))]
public class Survivor : User
{
    public event Action<Survivor> OnUpdateState;

    public event Action<Survivor> OnUpdateHp;

    private SurvivorState state = SurvivorState.Healthy;

    /// <summary>
    /// Состояние выжившего. Переход в Dead — убийство в зачёт маньяку.
    /// </summary>
    public SurvivorState State
    {
        get { return state; }
        set
        {
            if (state == value)
                return;
            state = value;
            if (state == SurvivorState.Dead)
                Maniac.Kills.Add(ID);
            if (OnUpdateState != null) OnUpdateState(this);
        }
    }

    /// <summary>
    /// Полная шкала повешения.
    /// </summary>
    public float FullHangUpProgress = 100f;

    private float hangUpProgress;

    /// <summary>
    /// Остаток шкалы повешения; при 0 выживший умирает.
    /// </summary>
    public float HangUpProgress
    {
        get { return hangUpProgress; }
        set
        {
            hangUpProgress = Mathf.Max(0f, value);
            if (OnUpdateHp != null) OnUpdateHp(this);
            if (hangUpProgress == 0)
                State = SurvivorState.Dead;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        hangUpProgress = FullHangUpProgress;
    }

    /// <summary>
    /// Урон: Healthy → Wounded → Сreepy.
    /// </summary>
    public void Damage()
    {
        if (State == SurvivorState.Healthy)
            State = SurvivorState.Wounded;
        else if (State == SurvivorState.Wounded)
            State = SurvivorState.Сreepy;
    }

    /// <summary>
    /// Двойной урон: сразу в Сreepy.
    /// </summary>
    public void DoubleDamage()
    {
        if (State == SurvivorState.Healthy || State == SurvivorState.Wounded)
            State = SurvivorState.Сreepy;
    }

    /// <summary>
    /// Повесить выжившего на ближайшую свободную виселицу, на его клиенте.
    /// </summary>
    [PunRPC]
    internal void HangUp(int id)
    {
        if (id == PhotonNetwork.player.ID && State == SurvivorState.Сreepy && Gallows.HaveFreeGallows())
        {
            Gallows.GetNearGallowsFree(transform.position).HangUp(this);
            State = SurvivorState.Helpless;
        }
    }

    /// <summary>
    /// His player left: a hanged survivor dies on the hook, one still in play is disconnected.
    /// </summary>
    internal void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (player.ID == ID && State != SurvivorState.Dead && State != SurvivorState.Free)
            State = State == SurvivorState.Helpless ? SurvivorState.Dead : SurvivorState.Disconnect;
    }
}
