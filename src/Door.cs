using UnityEngine;

/// <summary>
/// Дверь выхода. Opening it makes the exit behind it reachable.
/// </summary>
public class Door : MonoBehaviour
{
    [SerializeField] private GameObject exit = null;

    public void Open()
    {
        exit.SetActive(true);
    }
}
