using UnityEngine;

/// <summary>
/// След выжившего.
/// </summary>
public class Footprint : MonoBehaviour
{
    /// <summary>
    /// Показать след на time секунд, затем он скрытым возвращается в пул.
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
