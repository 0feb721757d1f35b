using UnityEngine;

/// <summary>
/// Дверь выхода. Её открытие делает доступным выход за ней.
/// </summary>
public class Door : MonoBehaviour
{
    [SerializeField] private GameObject exit = null;

    public void Open()
    {
        exit.SetActive(true);
    }
}
