using UnityEngine;

/// <summary>
/// След выжившего.
/// </summary>
public class Footprint : MonoBehaviour
{
    /// <summary>
    /// Показать след на time секунд, then it goes back to the pool hidden.
    /// </summary>
    public void Show(float time)
    {
        gameObject.SetActive(true);
        Invoke("Hide", time);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
