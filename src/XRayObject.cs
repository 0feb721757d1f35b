using UnityEngine;

/// <summary>
/// Объект, видимый сквозь стены: while activated its outline is shown.
/// </summary>
public class XRayObject : MonoBehaviour
{
    [SerializeField] private GameObject outline = null;

    public bool IsActivate { get; private set; }

    public void Activate()
    {
        IsActivate = true;
        if (outline != null)
            outline.SetActive(true);
    }

    public void Deactivate()
    {
        IsActivate = false;
        if (outline != null)
            outline.SetActive(false);
    }
}
