using System.Collections;
using UnityEngine;

/// <summary>
/// Окно интерфейса. Показ окна — активация его GameObject, скрытие — деактивация; наследники
/// могут анимировать и то и другое через корутины по умолчанию.
/// </summary>
public class Window : MonoBehaviour
{
    /// <summary>
    /// Найти окно типа T, даже неактивное.
    /// </summary>
    public static T GetWindow<T>() where T : Window
    {
        T[] windows = Resources.FindObjectsOfTypeAll<T>();
        return windows.Length > 0 ? windows[0] : null;
    }

    /// <summary>
    /// Показать окно типа T.
    /// </summary>
    public static void Show<T>() where T : Window
    {
        GetWindow<T>().Show();
    }

    /// <summary>
    /// Показать окно по имени его объекта.
    /// </summary>
    public static void Show(string name)
    {
        foreach (Window window in Resources.FindObjectsOfTypeAll<Window>())
        {
            if (window.name == name)
            {
                window.Show();
                return;
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        StartCoroutine(ShowDefaultCoroutine());
    }

    /// <summary>
    /// Скрыть окно, если оно не скрыто.
    /// </summary>
    public void Hide()
    {
        if (gameObject.activeSelf)
            StartCoroutine(HideCoroutine());
    }

    private IEnumerator HideCoroutine()
    {
        // Runs the hiding effect to its end, then deactivates; with no effect this happens at once.
        IEnumerator hiding = HideDefaultCoroutine();
        while (hiding.MoveNext())
            yield return hiding.Current;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Эффект при показе.
    /// </summary>
    protected virtual IEnumerator ShowDefaultCoroutine()
    {
        yield break;
    }

    /// <summary>
    /// Эффект перед скрытием.
    /// </summary>
    protected virtual IEnumerator HideDefaultCoroutine()
    {
        yield break;
    }
}
