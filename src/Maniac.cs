using Photon;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Класс, описывающий действия маньяка.
/// </summary>
public class Maniac : User
{
    /// <summary>
    /// Совершает ли маньяк удар.
    /// </summary>
    private bool onAttack;

    /// <summary>
    /// Нанесёт ли следующий удар двойной урон.
    /// </summary>
    public bool DoubleDamage;

    /// <summary>
    /// Название звука для атаки.
    /// </summary>
    [SerializeField]
    private string attackSound;

    /// <summary>
    /// Блокирует ли атаку.(по времени)
    /// </summary>
    private bool lockDamage;

    /// <summary>
    /// Сила урона по сетям.
    /// </summary>
    public const float BreakForce = 10f;

    /// <summary>
    /// Блокирует ли взлом.(по времени)
    /// </summary>
    private bool lockGeneratorBreak;

    /// <summary>
    /// Выборчный список выживших.
    /// </summary>
    private List<Survivor> survivors = new List<Survivor>();

    /// <summary>
    /// Радиус поражения.
    /// </summary>
    private float radiusHangUp = 5f;

    /// <summary>
    /// Блокирует ли подвешивание.(по времени)
    /// </summary>
    private bool lockHangUp;

    /// <summary>
    /// Может ли маньяк взаимодействовать с объектом.
    /// </summary>
    public override bool CanAction
    {
        // Stays false from the moment a swing starts until EndAttack runs, which happens 2 s after
        // Damage resolves on the master.
        get { return !Activator.IsActivating && !onAttack; }
    }

    /// <summary>
    /// Может ли маньяк активировать объект.
    /// </summary>
    public override bool CanActivate { get { return Activator.Target != null && (survivors.Count == 0 || Activator.Target.Manager.GetComponent<Survivor>() != null); } }

    /// <summary>
    /// Действие маньяка: активация объекта или удар.
    /// </summary>
    public override void Act()
    {
        // Activation wins over attacking. CanActivate allows it only when no survivor is inside
        // the trigger, or when the target's manager carries a Survivor.
        if (CanActivate)
        {
            Activator.StartActivate();
            return;
        }

        if (!onAttack)
            Attack();
    }

    public bool OnAttack { get { return onAttack; } }

    /// <summary>
    /// Атака.
    /// </summary>
    public void Attack()
    {
        animator.SetBool("Attack", true);
        BeginSaw();

        // The sound plays locally first, then on the other clients. Outside a room only the local
        // copy plays.
        if (PhotonNetwork.inRoom)
            photonView.RPC("BeginSaw", PhotonTargets.Others);

        // onAttack is the only guard against a second swing in Act. It is cleared only by
        // EndAttack.
        onAttack = true;
    }

    /// <summary>
    /// Проигрывает звук атаки.
    /// </summary>
    [PunRPC]
    internal void BeginSaw()
    {
        if (attackSound != null && attackSound != string.Empty)
            sound.Play(attackSound);
    }

    /// <summary>
    /// Замедляет маньяка на 1 сек.
    /// </summary>
    private void Stun()
    {
        Stun(1f);
    }

    /// <summary>
    /// Замедляет маньяка на определенное время.
    /// </summary>
    /// <param name="time">Время слоу-эффекта.</param>
    private void Stun(float time)
    {
        MoveController.Mine.Slow(0.3f, time);
    }

    /// <summary>
    /// Заканчивает атаку.
    /// </summary>
    private void EndAttack()
    {
        onAttack = false;
    }

    /// <summary>
    /// Урон по выжившему.
    /// </summary>
    public void Damage()
    {
        // The hit is resolved only on the master client, or offline. lockDamage turns repeat calls
        // within 1 s into no-ops.
        if (PhotonNetwork.isMasterClient || !PhotonNetwork.inRoom)
            if (!lockDamage)
            {
                lockDamage = true;
                Invoke("UnlockDamage", 1f);

                // Survivors are visited in the order they entered the trigger. The break makes one
                // swing hit at most one survivor.
                foreach (Survivor survivor in survivors)
                {
                    // This relies on the SurvivorState declaration order: every state declared
                    // before Dead counts as hittable.
                    if (survivor.State < SurvivorState.Dead)
                    {
                        CoinSystem.AddPrizeBonus(5f, 0f);
                        if (DoubleDamage)
                            survivor.DoubleDamage();
                        else
                            survivor.Damage();
                        break;
                    }
                }
                // The double-damage flag is spent by this swing even when nobody was hit.
                DoubleDamage = false;
                animator.SetBool("Attack", false);
                // The slow starts 0.5 s after the hit and lasts 1 s at factor 0.3. The attack
                // stays locked for 2 s.
                Invoke("Stun", 0.5f);
                Invoke("EndAttack", 2f);
            }
    }

    /// <summary>
    /// Разблокирует урон по выжившему.
    /// </summary>
    private void UnlockDamage()
    {
        lockDamage = false;
    }

    /// <summary>
    /// Разлом сети.
    /// </summary>
    public void GeneratorBreak()
    {
        if (PhotonNetwork.isMasterClient)
            if (!lockGeneratorBreak)
            {
                lockGeneratorBreak = true;
                // Invoke resolves the method by its name string, so renaming unlockGeneratorBreak
                // silently leaves the lock on.
                Invoke("unlockGeneratorBreak", 0.4f);
                var generators = GameObject.FindGameObjectsWithTag("Generator");
                var nearest = UnityUtility.GetNearest(transform.position, generators);
                if (nearest != null)
                {
                    var generator = nearest.GetComponent<Generator>();

                    // Progress is clamped at zero: 25 becomes 15, 7 becomes 0.
                    if (generator.Progress > BreakForce)
                        generator.Progress -= BreakForce;
                    else
                        generator.Progress = 0;
                    // The bonus is paid only when a tagged generator was found.
                    CoinSystem.AddPrizeBonus(5f, 0f);
                }
            }
    }

    /// <summary>
    /// Разблокирует разлом сети.
    /// </summary>
    private void unlockGeneratorBreak()
    {
        lockGeneratorBreak = false;
    }

    /// <summary>
    /// Согнуть.
    /// </summary>
    public void HangUp()
    {
        if (PhotonNetwork.isMasterClient)
            if (!lockHangUp)
            {
                lockHangUp = true;
                // Also a name-based Invoke. The 0.4 s lock drops repeat calls.
                Invoke("unlockHangUp", 0.4f);

                Survivor nearUser = null;
                float distance = float.MaxValue;
                float currentDistance = -1;
                // Picks the closest survivor that passes IsLooked with 60 and radiusHangUp (5).
                // Ties keep the first one found.
                foreach (User user in All)
                {
                    if (user is Survivor)
                        if (TransformUtility.IsLooked(transform, user.transform, 60f, radiusHangUp))
                        {
                            currentDistance = Vector3.Distance(user.transform.position, transform.position);
                            if (nearUser == null || currentDistance < distance)
                            {
                                distance = currentDistance;
                                nearUser = user as Survivor;
                            }
                        }
                }

                if (nearUser != null)
                    nearUser.photonView.RPC("HangUp", PhotonTargets.OthersBuffered, nearUser.ID);
            }
    }

    /// <summary>
    /// Разблокирует согнуть.
    /// </summary>
    private void unlockHangUp()
    {
        lockHangUp = false;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        Survivor[] components = other.GetComponents<Survivor>();

        foreach (var comp in components)
        {
            // The Contains check keeps one entry per survivor when several of its colliders enter.
            if (!survivors.Contains(comp))
                survivors.Add(comp);
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        Survivor[] components = other.GetComponents<Survivor>();

        foreach (var comp in components)
        {
            // Removes the survivor as soon as any of its colliders leaves, even if another one is
            // still inside.
            if (survivors.Contains(comp))
                survivors.Remove(comp);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Kills is static and outlives the instance, so counts from an earlier match must be
        // dropped here.
        Kills.Clear();
        // Running is disabled only for the local hunter, or offline.
        if (photonView.isMine || !PhotonNetwork.inRoom)
            MoveController.Mine.CanRun = false;
    }

    /// <summary>
    /// Подсчет награды при уничтожении по убийствам.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (photonView.isMine)
        {
            // The reward is chosen by kill count: 1 kill pays (10, 0) and 4 kills pay (25, 15). 0
            // kills, or more than 4, pay nothing.
            if (Kills.Count > 0 && Kills.Count <= ManiacBonus.Length)
                CoinSystem.AddPrize(ManiacBonus[Kills.Count - 1].SS, ManiacBonus[Kills.Count - 1].SE);
            // Clearing here means the reward is paid once, whether destruction or disconnection
            // comes first.
            Kills.Clear();
        }
    }

    /// <summary>
    /// Подсчет награды при отключении от фотона по убийствам.
    /// </summary>
    internal override void OnDisconnectedFromPhoton()
    {
        base.OnDisconnectedFromPhoton();
        if (photonView.isMine)
        {
            // Same lookup as in OnDestroy. Kills is cleared afterwards so that OnDestroy pays
            // nothing again.
            if (Kills.Count > 0 && Kills.Count <= ManiacBonus.Length)
            {
                Debug.Log(ManiacBonus[Kills.Count - 1].SS + " " + ManiacBonus[Kills.Count - 1].SE);
                CoinSystem.AddPrize(ManiacBonus[Kills.Count - 1].SS, ManiacBonus[Kills.Count - 1].SE);
            }
            Kills.Clear();
        }
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Shared by every Maniac instance.
    /// </summary>
    public static List<int> Kills = new List<int>();

    private static Coin[] ManiacBonus = new[]
    {
        new Coin(10, 0),
        new Coin(15, 5),
        new Coin(20, 10),
        new Coin(25, 15)
    };
}
