using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Пул следов: скрытый след выдаётся снова, новый создаётся, когда свободных нет.
/// </summary>
public class PoolFootprint : MonoBehaviour, IPoolFootprint
{
    private List<Footprint> footprints = new List<Footprint>();

    public Footprint GetObject(Vector3 position)
    {
        Footprint footprint = footprints.Find(f => f != null && !f.gameObject.activeSelf);
        if (footprint == null)
        {
            footprint = new GameObject("Footprint").AddComponent<Footprint>();
            footprints.Add(footprint);
        }
        footprint.transform.position = position;
        return footprint;
    }
}
