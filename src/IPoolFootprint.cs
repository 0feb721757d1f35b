using UnityEngine;

/// <summary>
/// Пул следов.
/// </summary>
public interface IPoolFootprint
{
    /// <summary>
    /// Выдать след из пула, поставленный в указанную точку.
    /// </summary>
    Footprint GetObject(Vector3 position);
}
