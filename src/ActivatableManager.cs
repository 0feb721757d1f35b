using UnityEngine;

/// <summary>
/// Менеджер активируемых объектов одного предмета.
/// </summary>
public class ActivatableManager : MonoBehaviour
{
    /// <summary>
    /// Объекты, которые можно активировать.
    /// </summary>
    public ActivatableObject[] Objects { get { return GetComponents<ActivatableObject>(); } }

    /// <summary>
    /// Объект типа T или null.
    /// </summary>
    public T GetActivable<T>() where T : ActivatableObject
    {
        return GetComponent<T>();
    }

    public void SkillCheck(ActivatableObject activatable, Validate result)
    {
        activatable.SkillCheck(result);
    }
}
