using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Пул следов: a hidden footprint is handed out again, a new one is made when none is free.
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
