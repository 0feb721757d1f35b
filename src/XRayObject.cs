using UnityEngine;

/// <summary>
/// Объект, видимый сквозь стены, while activated.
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
