using UnityEngine;

/// <summary>
/// Выбор игрока: роль и персонаж.
/// </summary>
[CreateAssetMenu(fileName = "UserInfo", menuName = "User Info")]
public class UserInfo : ScriptableObject
{
    /// <summary>
    /// Выбранный персонаж.
    /// </summary>
    public PersonInfo Person;

    /// <summary>
    /// Играет ли игрок за маньяка.
    /// </summary>
    public bool ManiacMod;
}
