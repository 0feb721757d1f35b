/// <summary>
/// Полезные функции для фотона.
/// </summary>
public static class PhotonUtility
{
    /// <summary>
    /// Adds the component to its view's observed components, so that it is serialized each frame.
    /// </summary>
    public static void Observe(Photon.MonoBehaviour component)
    {
        if (!component.photonView.ObservedComponents.Contains(component))
            component.photonView.ObservedComponents.Add(component);
    }
}
