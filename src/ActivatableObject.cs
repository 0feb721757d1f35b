using UnityEngine;

/// <summary>
/// Объект, который игрок активирует, удерживая действие: его прогресс растёт на ProgressRate
/// каждую секунду активации.
/// </summary>
[RequireComponent(typeof(ActivatableManager))]
public abstract class ActivatableObject : MonoBehaviour, IActivatable
{
    /// <summary>
    /// Скорость прогресса в секунду.
    /// </summary>
    public float ProgressRate = 1f;

    /// <summary>
    /// Иконка кнопки действия.
    /// </summary>
    public Sprite Icon;

    /// <summary>
    /// Seconds of activation between skill checks; 0 means none.
    /// </summary>
    public float SkillCheckPeriod;

    public ActivatableManager Manager { get { return GetComponent<ActivatableManager>(); } }

    /// <summary>
    /// Может ли игрок активировать объект.
    /// </summary>
    public abstract bool CanActivate(User user);

    public abstract float Progress { get; set; }

    public abstract float FullProgress { get; }

    public virtual void BeginActivate(User user)
    {
    }

    public virtual void EndActivate(User user)
    {
    }

    /// <summary>
    /// Применить результат проверки навыка.
    /// </summary>
    public virtual void SkillCheck(Validate result)
    {
    }
}
