using UnityEngine;

/// <summary>
/// Класс, описывающий перк.
/// Техническое условие: Разработать класс "Способность". Способность должна имет пассивное и активные проявления. Пассивное проявление активируется автоматически при наступлении указанных в способности условий. Активное проявление активируется принудительно при вызове метода способности. Возможно существование способности втолько с пассивным или только с активным проявлением.
/// </summary>
public abstract class Perk : ScriptableObject
{
    /// <summary>
    /// Название перка.
    /// </summary>
    public string Title;

    /// <summary>
    /// Описание перка.
    /// </summary>
    public string Description;

    /// <summary>
    /// Иконки перка(доступно)
    /// </summary>
    public Sprite SpriteAvailable;
    /// <summary>
    /// Иконки перка(недоступно)
    /// </summary>
    public Sprite SpriteNotAvailable;

    /// <summary>
    /// Доступно ли перк для активации.(не обращаться извне)
    /// </summary>
    public bool CanActivateCooldown { get; private set; }
    /// <summary>
    /// Доступен ли перк для пассивного действия.(не обращаться извне)
    /// </summary>
    public bool CanPassiveCooldown { get; private set; }

    /// <summary>
    /// Активен ли перк.
    /// </summary>
    public bool IsActivate { get; private set; }
    /// <summary>
    /// Активен ли пассивный эффект перка.
    /// </summary>
    public bool IsPassive { get; private set; }

    /// <summary>
    /// Процент прошедшего времени кулдауна активных перков.
    /// </summary>
    public float ActiveCooldownPercent
    {
        get
        {
            // The elapsed share of the cooldown: 3 s of 12 gives 0.25. It reads 1 when there is no
            // cooldown, and may end slightly above 1 because the timer stops only after passing
            // the total.
            return ActiveCooldownTime > 0 ? activeCooldown / ActiveCooldownTime : 1;
        }
    }
    /// <summary>
    /// Процент прошедшего времени кулдауна пассивных перков.
    /// </summary>
    public float PassiveCooldownPercent
    {
        get
        {
            return PassiveCooldownTime > 0 ? passiveCooldown / PassiveCooldownTime : 1;
        }
    }

    /// <summary>
    /// Зарядка активного перка.
    /// </summary>
    private int activeCharge;

    /// <summary>
    /// Зарядка пассивного перка.
    /// </summary>
    private int passiveCharge;

    /// <summary>
    /// Таймер кулдауна активного перка.
    /// </summary>
    private float activeCooldown;
    /// <summary>
    /// Таймер кулдауна пассивного перка.
    /// </summary>
    private float passiveCooldown;
    /// <summary>
    /// Таймер активного перка.
    /// </summary>
    private float activing;
    /// <summary>
    /// Таймер пассивного перка.
    /// </summary>
    private float passiving;
    /// <summary>
    /// Доступен ли перк.
    /// </summary>
    public virtual bool ActivateCondition { get { return true; } }
    /// <summary>
    /// Доступен ли пассивный эффект перка.
    /// </summary>
    public virtual bool PassiveCondition { get { return true; } }

    /// <summary>
    /// Автоматически ли проверяется пассивный перк.
    /// </summary>
    public virtual bool AutoPassiveCondition { get { return true; } }

    /// <summary>
    /// Доступен ли перк.
    /// </summary>
    public bool CanActivate { get { return IsActivable && CanActivateCooldown && ActivateCondition && activeCharge != 0; } }

    /// <summary>
    /// Доступен ли пассивный эффект перка.
    /// </summary>
    public bool CanPassive { get { return passiveCharge != 0 && PassiveCondition; } }

    /// <summary>
    /// Returning false skips all active timers in Update, and CanActivate always stays false.
    /// </summary>
    public abstract bool IsActivable { get; }

    /// <summary>
    /// Зарядка активного перка.
    /// </summary>
    public virtual int ActiveCharge { get { return -1; } }
    /// <summary>
    /// Зарядка пассивного перка.
    /// </summary>
    public virtual int PassiveCharge { get { return -1; } }

    /// <summary>
    /// Время дейстивия активного перка.
    /// </summary>
    public abstract float ActiveTime { get; }
    /// <summary>
    /// Время дейстивия пассивного перка.
    /// </summary>
    public abstract float PassiveTime { get; }

    /// <summary>
    /// Время кулдауна активного перка.
    /// </summary>
    public abstract float ActiveCooldownTime { get; }
    /// <summary>
    /// Время кулдауна пассивного перка.
    /// </summary>
    public abstract float PassiveCooldownTime { get; }

    /// <summary>
    /// Проинициализировать перк.
    /// </summary>
    public void Initialization()
    {
        // A charge of -1 never reaches zero because only positive charges are decremented, so it
        // means unlimited. 0 means no uses at all.
        activeCharge = ActiveCharge;
        passiveCharge = PassiveCharge;

        activeCooldown = 0f;
        passiveCooldown = 0f;
        activing = 0f;
        passiving = 0f;

        // Timers start full, so the first use is available at once and the percent reads 1.
        if (ActiveCooldownTime > 0)
            activeCooldown = ActiveCooldownTime;

        if (PassiveCooldownTime > 0)
            passiveCooldown = PassiveCooldownTime;

        CanActivateCooldown = true;
        CanPassiveCooldown = true;

        Init();
    }

    /// <summary>
    /// Инициализация перка.
    /// </summary>
    protected abstract void Init();

    /// <summary>
    /// Обновить состояние перка.
    /// </summary>
    public void Update()
    {
        if (IsActivable)
        {
            if (IsActivate)
            {
                ActiveAction();
                // A negative ActiveTime keeps the active effect running with no end, since this is
                // the only place that clears IsActivate.
                if (ActiveTime >= 0)
                {
                    activing += Time.deltaTime;
                    // Strict comparison: the effect ends on the first frame after ActiveTime is
                    // exceeded.
                    if (activing > ActiveTime)
                    {
                        IsActivate = false;
                        EndActiveAction();
                    }
                }
            }
            else if (!CanActivateCooldown && ActiveCooldownTime > 0 || ActiveCooldownTime == 0)
            {
                // && binds tighter than ||. With a zero cooldown this timer keeps counting every
                // idle frame.
                activeCooldown += Time.deltaTime;
                if (activeCooldown > ActiveCooldownTime)
                {
                    CanActivateCooldown = true;
                }
            }
        }

        if (IsPassive)
        {
            PassiveAction();
            // A negative PassiveTime keeps the passive effect on until PassiveCondition turns
            // false.
            if (PassiveTime >= 0)
            {
                passiving += Time.deltaTime;
                if (passiving > PassiveTime)
                {
                    IsPassive = false;
                    EndPassiveAction();
                }
            }
            else if (!PassiveCondition)
            {
                IsPassive = false;
                EndPassiveAction();
            }
        }
        else if (!CanPassiveCooldown && PassiveCooldownTime > 0)
        {
            // The cooldown runs only while the passive is off.
            passiveCooldown += Time.deltaTime;
            if (passiveCooldown > PassiveCooldownTime)
            {
                CanPassiveCooldown = true;
            }
        }
        else if (passiveCharge != 0 && AutoPassiveCondition && PassiveCondition)
        {
            // Reached only when the passive is off and no cooldown is pending. With a zero
            // cooldown it can restart on the very next frame after ending.
            IsPassive = true;
            CanPassiveCooldown = false;
            passiving = 0f;
            passiveCooldown = 0f;

            // Reads the declared charge, so a negative value means unlimited passive starts.
            if (PassiveCharge >= 0)
                passiveCharge--;

            BeginPassiveAction();
        }
    }

    /// <summary>
    /// Включить перк.
    /// </summary>
    public void Activate()
    {
        // Does nothing while charges, cooldown or the condition forbid it.
        if (CanActivate)
        {
            IsActivate = true;
            CanActivateCooldown = false;
            activing = 0f;
            activeCooldown = 0f;

            if (ActiveCharge > 0)
                activeCharge--;

            BeginActiveAction();
        }
    }

    /// <summary>
    /// Метод, выполняющий активный эффект при активации.
    /// </summary>
    protected abstract void BeginActiveAction();
    /// <summary>
    /// Метод, выполняющий активный эффект каждый кадр.
    /// </summary>
    protected abstract void ActiveAction();
    /// <summary>
    /// Метод, выполняющий активный эффект при деактивации.
    /// </summary>
    protected abstract void EndActiveAction();

    /// <summary>
    /// Метод, выполняющий пассивный эффект при активации.
    /// </summary>
    protected abstract void BeginPassiveAction();
    /// <summary>
    /// Метод, выполняющий пассивный эффект каждый кадр.
    /// </summary>
    protected abstract void PassiveAction();
    /// <summary>
    /// Метод, выполняющий пассивный эффект при деактивации.
    /// </summary>
    protected abstract void EndPassiveAction();
}
