using UnityEngine;

/// <summary>
/// Объект, пока активирован, видим сквозь стены.
/// </summary>
public class XRayObject : MonoBehaviour
{
    public bool IsActivate { get; private set; }

    public void Activate()
    {
        IsActivate = true;
    }

    public void Deactivate()
    {
        IsActivate = false;
    }
}
