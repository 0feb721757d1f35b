using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Окно прогресса активации.
/// </summary>
public class ActivableWindow : Window
{
    [SerializeField] private Image progressBar = null;

    /// <summary>
    /// Объект, прогресс которого показан.
    /// </summary>
    public IActivatable Activatable { get; set; }

    /// <summary>
    /// Показать прогресс от 0 до 1.
    /// </summary>
    public void Loading(float value)
    {
        progressBar.fillAmount = value;
    }
}
