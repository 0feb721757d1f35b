using UnityEngine;

/// <summary>
/// Полезные функции для трансформов.
/// </summary>
public static class TransformUtility
{
    /// <summary>
    /// Смотрит ли from на to: to не дальше distance и отклонён от from.forward не более чем
    /// на angle/2.
    /// </summary>
    public static bool IsLooked(Transform from, Transform to, float angle, float distance)
    {
        Vector3 direction = to.position - from.position;
        return direction.magnitude <= distance && Vector3.Angle(from.forward, direction) <= angle / 2;
    }
}
