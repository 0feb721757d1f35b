using System;

/// <summary>
/// Описание персонажа.
/// </summary>
[Serializable]
public class PersonInfo
{
    public string Name;
    public string Description;

    /// <summary>
    /// Открыт ли персонаж.
    /// </summary>
    public bool Open;

    /// <summary>
    /// Путь к модели в Resources.
    /// </summary>
    public string ModelPrefabPath;

    public PerkSet perks;
}
